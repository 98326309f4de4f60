/*
 * Fills a scroll list with six table icon slots for the personalization view. Init stores the
 * owning BrickGeXingHuaUIView and sets up the wrap content. Each element shown is bound to its
 * slot index. That slot shows a lock when its index is not in the model's HaveTableIcon, and a
 * selection mark when it matches SelectTableIcon. Tapping an unlocked, unselected slot saves it as
 * the selection and asks the view to redraw.
 */
using System;
using System.Linq;
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using com.bribevex.Context.UI;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.Brick
{
    public class TableIconScrollView : UIScrollElementView
    {
        private BrickGeXingHuaUIView _view;
        public TableIconScrollView(Transform elementViewTransform, EventTriggerListener.PointerDelegate onClickDelegate) : base(elementViewTransform, onClickDelegate)
        {
        }

        public void Init(BrickGeXingHuaUIView view)
        {
            _view = view;
            InitUIWrapContent(null, false);
        }

        public override string GetElementPrefabResourcePath()
        {
            return PathUtils.IdiomBallGeXingHuaElementViewResourcePath;
        }

        public override int ElementCount()
        {
            // Fixed slot count; indexes 0 to 5 are the icon ids checked against the model.
            return 6;
        }

        public override void OnInitializeElement(GameObject go, int dataIndex)
        {
            // Skips recycled calls with no object or with an index outside the six slots.
            if (null == go || dataIndex < 0 || dataIndex >= ElementCount())
            {
                return;
            }
            // Binds the element component for go and refreshes it with this slot's index.
            AutoInjectUI.TouchAutoInjectUI<BallGeXingHuaElementView>(go).Refresh(_view, dataIndex);
        }

        private class BallGeXingHuaElementView : AutoInjectUI
        {
#pragma warning disable 0649
            [AutoUIInject(true)]
            public EventTriggerListener Table;
            [AutoUIInject(true)]
            public Image TableIcon;
            [AutoUIInject("Select")]
            public GameObject Select;
            [AutoUIInject("Suo")]
            public GameObject Suo;
#pragma warning restore 0649
            private BrickGeXingHuaUIView _view;
            private int _index;

            public void Refresh(BrickGeXingHuaUIView view, int index)
            {
                _view = view;
                _index = index;
                // The unlocked state is read from the model each time the element is refreshed.
                var haveUnLock = view.Model.HaveTableIcon.Contains(index);
                GameObjectHelper.SetActiveSilent(Suo, !haveUnLock);
                GameObjectHelper.SetActiveSilent(Select, index == view.Model.SelectTableIcon);
                Table.OnClickDelegate = (GameObject go, UnityEngine.EventSystems.PointerEventData data) =>
                {
                    ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                    // Checks the model again at click time, so locked slots and the current choice
                    // ignore taps.
                    if (!_view.Model.HaveTableIcon.Contains(index) || _view.Model.SelectTableIcon == index) return;
                    _view.Model.SaveSelectTableIcon(index);
                    // Redrawing is left to the owning view, which is expected to refresh the
                    // selection marks.
                    _view.RefreshTableIcon();
                };
            }
        }
    }
}
