/*
 * Scroll list of ball choices with a fixed count of six elements, each bound to a
 * BrickGeXingHuaUIView. Init must run before any element is initialised, because Refresh
 * dereferences the view passed on from _view. Refresh shows a lock, the icon and a selection
 * marker from the model's HaveBall and SelectBall. A click on an owned, unselected ball changes
 * the cube skin, saves the choice and asks the view to redraw.
 */
using System;
using com.bribevex.Context.UI;
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using com.bribevex.SDK;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace com.bribevex.Context.Game.Brick
{
    public class BrickScrollView : UIScrollElementView
    {
        private BrickGeXingHuaUIView _view;

        public BrickScrollView(Transform elementViewTransform, EventTriggerListener.PointerDelegate onClickDelegate)
            : base(elementViewTransform, onClickDelegate)
        {
        }

        public void Init(BrickGeXingHuaUIView view)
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
            // Valid indices are 0 to 5. A null object or an index outside that range leaves the
            // element untouched.
            if (null == go || dataIndex < 0 || dataIndex >= ElementCount())
            {
                return;
            }
            var ballElementView = go.TouchAutoInjectUI<BallGeXingHuaElementView>();
            ballElementView.Refresh(_view, dataIndex);
        }
        
        private class BallGeXingHuaElementView : AutoInjectUI
        {
            [AutoUIInject(true)]
            public EventTriggerListener Brick;
            
            [AutoUIInject("Icon")]
            public Image BallIcon;
            
            [AutoUIInject("Select")]
            public GameObject Select;
            
            [AutoUIInject("Suo")]
            public GameObject Suo;

            private BrickGeXingHuaUIView _view;

            private int _index;

            public void Refresh(BrickGeXingHuaUIView view, int index)
            {
                _view = view;
                _index = index;
                var haveBall = view.Model.HaveBall.Contains(index);
                GameObjectHelper.SetActiveSilent(Suo, !haveBall);
                GameObjectHelper.SetActiveSilent(BallIcon.gameObject, haveBall);
                GameObjectHelper.SetActiveSilent(Select, index == view.Model.SelectBall);
                // Index 3, for example, loads Image_QiuQiu_Ball_3_Square3. The sprite is set even
                // while the icon is hidden for a locked ball.
                RSpriteLoader.SetSprite(BallIcon, string.Format("Image_QiuQiu_Ball_{0}_Square3", _index));
                // Assigned rather than added, so a reused element keeps a single handler for its
                // latest index.
                Brick.OnClickDelegate = (go, data) =>
                {
                    // Clicks on an unowned ball or on the current selection do nothing, not even
                    // the sound.
                    if (!_view.Model.HaveBall.Contains(index)||_view.Model.SelectBall == index)
                    {
                        return;
                    }
                    ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                    MonoSingleton<BrickManager>.Instance.ResetCubeSkin(index);
                    _view.Model.SaveSelectBall(index);
                    _view.RefreshBall();
                };
            }
        }
    }
}
