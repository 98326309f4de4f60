/*
 * Scrolling list of six table icons for the customisation panel. Init stores the owning panel and
 * builds the wrap content. As elements are initialised, OnInitializeElement binds each prefab
 * instance to a nested view and refreshes it for its data index. Each element shows a lock when
 * the icon is not owned and a highlight when it is the selected one. Clicking an owned, unselected
 * icon saves it as the selection and asks the panel to redraw.
 */
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using com.bribevex.Context.UI;

using strange.extensions.context.api;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.Ball
{
    public class TableIconScrollView : UIScrollElementView
    {
        private BallGeXingHuaUIView _view;

        public TableIconScrollView(Transform elementViewTransform, EventTriggerListener.PointerDelegate
          onClickDelegate) : base(elementViewTransform, onClickDelegate)
        {
        }

        /// <summary>
        /// _view is set before InitUIWrapContent so that elements initialised from it can read the
        /// panel's model.
        /// </summary>
        public void Init(BallGeXingHuaUIView view)
        {
            _view = view;
            InitUIWrapContent();
        }

        public override string GetElementPrefabResourcePath()
        {
            return PathUtils.IdiomBallGeXingHuaElementViewResourcePath;
        }

        public override int ElementCount()
        {
            return 6;
        }

        public override void OnInitializeElement(GameObject go, int dataIndex)
        {
            // Ignores a missing object or any index outside 0 to 5.
            if (null == go || dataIndex < 0 || dataIndex >= ElementCount())
            {
                return;
            }

            // TouchAutoInjectUI gives the element view for this object, and Refresh rebinds it, so
            // an object that is used again picks up its new index.
            AutoInjectUI.TouchAutoInjectUI<BallGeXingHuaElementView>(go).Refresh(_view,dataIndex);
        }

        class BallGeXingHuaElementView : AutoInjectUI
        {
            [AutoUIInject(true)]
            public EventTriggerListener Table;

            [AutoUIInject(true)]
            public Image TableIcon;

            [AutoUIInject("Select")]
            public GameObject Select;

            [AutoUIInject("Suo")]
            public GameObject Suo;

            private BallGeXingHuaUIView _view;

            private int _index;
            public void Refresh(BallGeXingHuaUIView view, int index)
            {
                _view = view;
                _index = index;
                // Icon i counts as owned when HaveTableIcon contains i. The lock shows only for
                // icons that are not owned.
                var isHave = view.Model.HaveTableIcon.Contains(index);
                GameObjectHelper.SetActiveSilent(Suo, !isHave);
                GameObjectHelper.SetActiveSilent(Select, index == view.Model.SelectTableIcon);

                // The handler is assigned, not added, so a refreshed element replaces its old
                // handler instead of stacking one handler per refresh.
                Table.OnClickDelegate = (go, data) =>
                {
                    ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                    // A locked icon, or the one already selected, does nothing beyond playing the
                    // click sound.
                    if (!_view.Model.HaveTableIcon.Contains(index) ||
                        _view.Model.SelectTableIcon == index)
                    {
                        return;
                    }

                    _view.Model.SaveSelectTableIcon(index);
                    _view.RefreshTableIcon();
                };
            }
        }
    }
}
