/*
 * Scroll list of six table icon entries, built on the same element prefab path as the ball list.
 * Each element reads ownership and selection from the view model's HaveTableIcon and
 * SelectTableIcon. A click on an owned, unselected icon saves the choice and asks the view to
 * refresh its table icons.
 */
using UnityEngine;
using UnityEngine.UI;


using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game.Battle
{
    public class BattleTableIconScrollView : UIScrollElementView
    {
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

            private BattleGeXingHuaUIView _view;
            int _index;
            /// <summary>
            /// Called again when an element is reused, replacing the click delegate so that it
            /// captures the new index; only the Suo and Select objects are switched here.
            /// </summary>
            public void Refresh(BattleGeXingHuaUIView view, int index)
            {
                _view = view;
                _index = index;

                bool isActive = view.Model.HaveTableIcon.Contains(index);

                Suo.SetActiveSilent(!isActive);

                Select.SetActiveSilent(index == view.Model.SelectTableIcon);

                Table.OnClickDelegate = delegate (GameObject go, UnityEngine.EventSystems.PointerEventData data)
                {
                    // The sound plays before the ownership check, so taps on locked or already
                    // selected icons still play it, unlike the ball list.
                    ManagerMediator.AudioManager.PlayAudio(AudioId.Button);

                    if (_view.Model.HaveTableIcon.Contains(index) == false || _view.Model.SelectTableIcon == index)
                    {
                        return;
                    }

                    // Saves first, so the new SelectTableIcon is already stored when
                    // RefreshTableIcon is called.
                    _view.Model.SaveSelectTableIcon(index);
                    _view.RefreshTableIcon();
                };
            }


        }


        private BattleGeXingHuaUIView _view;

        public BattleTableIconScrollView(Transform elementViewTransform, EventTriggerListener.PointerDelegate onClickDelegate)
            : base(elementViewTransform, onClickDelegate)
        {
        }

        public void Init(BattleGeXingHuaUIView view)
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
            return 6;
        }

        public override void OnInitializeElement(GameObject go, int dataIndex)
        {
            // Ignores a missing object or an index outside 0 to 5.
            if (null == go || dataIndex < 0 || dataIndex >= ElementCount()) 
            {
                return;
            }

            var dailySignElement = go.TouchAutoInjectUI<BallGeXingHuaElementView>();
            dailySignElement.Refresh(_view, dataIndex);
        }
    }
}
