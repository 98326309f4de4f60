/*
 * Describes the scrolling list on the enemy tab: it names the row prefab, reports a fixed row
 * count and has each row refresh itself from the model entry at its index.
 */
namespace com.bribevex.Context.Game.RedPacketPlunder
{
    using com.bribevex.Common;
    using com.bribevex.Context.UI;
    using com.bribevex.SDK.UI;
    using UnityEngine;

    public class RedPacketPlunderEnemyPanelScrollView : UIScrollElementView
    {
        private int count;

        public RedPacketPlunderEnemyPanelScrollView(Transform elementViewTransform, EventTriggerListener.PointerDelegate onClickDelegate) : base(elementViewTransform, onClickDelegate)
        {
        }

        public void Init()
        {
            base.InitUIWrapContent(null, false);
        }

        public override string GetElementPrefabResourcePath()
        {
            return PathUtils.RedPacketPlunderEnemyElementViewResourcePath;
        }

        public override int ElementCount()
        {
            // The count is fixed at five, and each row indexes RedPacketPlunderEnemyDictionary by
            // its position, so that dictionary must hold entries at keys 0 to 4.
            return 5;
        }

        public override void OnInitializeElement(GameObject go, int elementIndex)
        {
            // Rows with no object or an index outside 0 to 4 are left untouched.
            if ((null != go) && ((elementIndex >= 0) && (elementIndex < this.ElementCount())))
            {
                AutoInjectUI.TouchAutoInjectUI<RedPacketPlunderEnemyElementView>(go).Refresh(elementIndex);
            }
        }
    }
}
