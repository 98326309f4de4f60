/*
 * Scroll list of six ball entries built from one element prefab. Init stores the owning
 * BattleGeXingHuaUIView, and OnInitializeElement binds each created or reused element to its
 * index. Ownership and selection are read from view.Model, and a click on an owned, unselected
 * ball changes the skin, saves the choice and asks the view to refresh.
 */
using UnityEngine;
using UnityEngine.UI;


using DG.Tweening;

using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game.Battle
{
    public class BattleScrollView : UIScrollElementView
    {
        class BallGeXingHuaElementView : AutoInjectUI
        {
            [AutoUIInject(true)]
            public EventTriggerListener Brick;
            [AutoUIInject("Icon")]
            public Image BallIcon;
            [AutoUIInject("Select")]
            public GameObject Select;
            [AutoUIInject("Suo")]
            public GameObject Suo;

            private BattleGeXingHuaUIView _view;
            int _index;
            /// <summary>
            /// Re-run for recycled elements, so the click delegate is replaced each time and
            /// captures the current index. Example: index 3 loads sprite
            /// "Battle3_Image_QiuQiu_Ball_3" and shows it only if HaveBall contains 3; otherwise
            /// the Suo object shows instead.
            /// </summary>
            public void Refresh(BattleGeXingHuaUIView view, int index)
            {
                _view = view;
                _index = index;

                bool isActive = view.Model.HaveBall.Contains(index);

                Suo.SetActiveSilent(!isActive);
                BallIcon.gameObject.SetActiveSilent(isActive);
                Select.SetActiveSilent(index == view.Model.SelectBall);

                RSpriteLoader.SetSprite(BallIcon, "Battle3_Image_QiuQiu_Ball_" + index);

                Brick.OnClickDelegate = delegate (GameObject go, UnityEngine.EventSystems.PointerEventData data)
                {
                    // Locked or already selected balls ignore the click silently, without playing
                    // the button sound.
                    if (_view.Model.HaveBall.Contains(index) == false || _view.Model.SelectBall == index)
                    {
                        return;
                    }

                    ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                    
                    // The skin changes in BattleManager first, then SaveSelectBall stores the
                    // index, and only then is RefreshBall called on the view.
                    MonoSingleton<BattleManager>.Instance.ResetCubeSkin(index);
                    _view.Model.SaveSelectBall(index);
                    _view.RefreshBall();
                };
            }


        }



        private BattleGeXingHuaUIView _view;

        public BattleScrollView(Transform elementViewTransform, EventTriggerListener.PointerDelegate onClickDelegate)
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
            // Guards against a missing object or an index outside 0 to 5.
            if (null == go || dataIndex < 0 || dataIndex >= ElementCount()) 
            {
                return;
            }

            var dailySignElement = go.TouchAutoInjectUI<BallGeXingHuaElementView>();
            dailySignElement.Refresh(_view, dataIndex);
        }
    }
}
