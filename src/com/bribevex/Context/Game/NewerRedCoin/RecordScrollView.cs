/*
 * Scroll list for the records panel; its overrides give the row prefab path, a row count equal to
 * redCoinRecrodArray.Count, and the filling of each row through RecordElement.
 */
using UnityEngine;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;

namespace com.bribevex.Context.Game.NewerRedCoin
{
	/// <summary>
	/// 红包记录滑动视图
	/// </summary>
	public class RecordScrollView : UIScrollElementView
	{
		public RecordScrollView(Transform elementViewTransform,EventTriggerListener.PointerDelegate onClickDelegate):
			base(elementViewTransform,onClickDelegate)
		{
		}

        public void Refresh()
        {
            this.InitUIWrapContent();
        }

        #region func override

        public override string GetElementPrefabResourcePath()
		{
			return PathUtils.RecordElementPath;
		}

		public override int ElementCount()
		{
			return Singleton<NewerRedCoinModel>.Instance.redCoinRecrodArray.Count;
		}

		/// <summary>
		/// dataIndex is 0-based. Adding 1 suits RecordElement.Refresh, which subtracts it again, so
		/// row 0 shows array entry 0.
		/// </summary>
		public override void OnInitializeElement(GameObject go,int dataIndex)
		{
			base.OnInitializeElement(go,dataIndex);
			var element = go.TouchAutoInjectUI<RecordElement>();
			element.Refresh(dataIndex + 1);
        }

        #endregion
    }
}
