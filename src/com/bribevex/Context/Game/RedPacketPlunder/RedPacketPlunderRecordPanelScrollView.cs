/*
 * Scroll list of plunder records. It hands the UIScrollElementView base the element prefab path,
 * the row count and per-row setup. For each row, OnInitializeElement gets a
 * RedPacketPlunderRecordElementView from the row object through TouchAutoInjectUI and refreshes it
 * with the row index.
 */
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK.UI;
using UnityEngine;

namespace com.bribevex.Context.Game.RedPacketPlunder
{
    public class RedPacketPlunderRecordPanelScrollView : UIScrollElementView
    {
        private int count;

        public RedPacketPlunderRecordPanelScrollView(Transform elementViewTransform,
                                                     EventTriggerListener.PointerDelegate onClickDelegate)
            :
                base(elementViewTransform, onClickDelegate)
        {
        }

        public void Init()
        {
            InitUIWrapContent(null, false);
        }

        public override string GetElementPrefabResourcePath()
        {
            return PathUtils.RedPacketPlunderRecordElementViewResourcePath;
        }

        /// <summary>
        /// 获取元素数量
        /// </summary>
        public override int ElementCount()
        {
            // The row count is capped at 200. With 250 records, rows 0 to 199 exist, and because
            // the element view reads from the end they show entries 249 down to 50.
            if (Singleton<RedPacketPlunderModel>.Instance.RedPacketPlunderRecordDictionary.Count <= 200)
                return Singleton<RedPacketPlunderModel>.Instance.RedPacketPlunderRecordDictionary.Count;
            else
                return 200;
        }

        /// <summary>
        /// 某个元素显示时触发的初始化接口
        /// </summary>
        public override void OnInitializeElement(GameObject go, int elementIndex)
        {
            // Null rows and indices outside 0 to ElementCount()-1 are skipped, so Refresh never
            // gets an index past the 200 cap.
            if (null == go || elementIndex < 0 || elementIndex >= ElementCount()) return;
            RedPacketPlunderRecordElementView elementView =
                go.TouchAutoInjectUI<RedPacketPlunderRecordElementView>();

            elementView.Refresh(elementIndex);
        }
    }
}
