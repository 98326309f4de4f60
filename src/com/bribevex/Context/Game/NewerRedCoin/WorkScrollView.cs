/*
 * Scroll list of work entries built on UIScrollElementView. Refresh rebuilds the wrap content with
 * null data. Elements load from PathUtils.WorkElementPath, and ElementCount fixes the list at
 * five.
 */
using UnityEngine;
using com.bribevex.SDK.UI;
using DG.Tweening;
using com.bribevex.Context.UI;
using com.bribevex.Common;

namespace com.bribevex.Context.Game.NewerRedCoin
{
    public class WorkScrollView : UIScrollElementView
    {
        public WorkScrollView(Transform elementViewTransform, EventTriggerListener.PointerDelegate onClickDelegate)
            : base(elementViewTransform, onClickDelegate)
        {
        }
        public void Refresh()
        {
            InitUIWrapContent(null, false);
        }

        public override string GetElementPrefabResourcePath()
        {
            return PathUtils.WorkElementPath;
        }

        public override int ElementCount()
        {
            return 5;
        }

        public override void OnInitializeElement(GameObject go, int dataIndex)
        {
            base.OnInitializeElement(go, dataIndex);
            // Refreshes the element's WorkElement with a 1-based number, so data indices 0–4
            // become 1–5; OnDestroyElement calls the same component's OnHide.
            AutoInjectUI.TouchAutoInjectUI<WorkElement>(go).Refresh(dataIndex + 1);
        }

        public override void OnDestroyElement(GameObject go, int elementIndex)
        {
            base.OnDestroyElement(go, elementIndex);
            AutoInjectUI.TouchAutoInjectUI<WorkElement>(go).OnHide();
        }



    }
}
