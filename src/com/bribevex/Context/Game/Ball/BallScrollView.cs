/*
 * Scroll list of six ball entries for BallGeXingHuaUIView. For each slot, OnInitializeElement
 * attaches the nested element view and refreshes it with the slot index. Each entry shows a lock
 * overlay when the ball is not in Model.HaveBall and a highlight when it equals Model.SelectBall.
 * Clicking an owned, unselected ball changes the 3D skin, saves the choice and asks the parent
 * view to redraw.
 */
using System;
using UnityEngine;
using com.bribevex.SDK.UI;
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.ChannelSDK;
using com.bribevex.Context.UI;
using com.bribevex.Context.Game3D.responder;
using com.bribevex.Activity;
using UnityEngine.UI;
using com.bribevex.Context;
using DG.Tweening;


namespace com.bribevex.Context.Game.Ball
{
    public class BallScrollView : UIScrollElementView
    {
        class BallGeXingHuaElementView : AutoInjectUI
        {
            [AutoUIInject(true)]
            public EventTriggerListener Ball;

            [AutoUIInject("Icon")]
            public Image BallIcon;

            [AutoUIInject("Select")]
            public GameObject Select;

            [AutoUIInject("Suo")]
            public GameObject Suo;

            private BallGeXingHuaUIView _view;
            private int _index;
            public void Refresh(BallGeXingHuaUIView view, int index)
            {
                this._view = view;
                this._index = index;

                bool isHave = view.Model.HaveBall.Contains(index);
                GameObjectHelper.SetActiveSilent(Suo, !isHave);
                GameObjectHelper.SetActiveSilent(Select, index == view.Model.SelectBall);
                // The sprite name is built from the index; for example, index 3 gives
                // "Image_QiuQiu_Ball_3".
                RSpriteLoader.SetSprite(BallIcon, "Image_QiuQiu_Ball_" + index);

                // Assigned anew on every Refresh, so a reused element always acts on its latest
                // index. Locked or already-selected balls are ignored.
                Ball.OnClickDelegate = delegate (GameObject go, UnityEngine.EventSystems.PointerEventData data) {
                    if (!_view.Model.HaveBall.Contains(index))
                        return;
                    if (_view.Model.SelectBall == index)
                        return;
                    ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                    Singleton<Game3DModelLocator>.Instance.resetBallSkin(index, false);
                    _view.Model.SaveSelectBall(index);
                    _view.RefreshBall();
                };
            }
        }
        private BallGeXingHuaUIView _view;

        public BallScrollView(Transform elementViewTransform, EventTriggerListener.PointerDelegate onClickDelegate) : base(elementViewTransform, onClickDelegate)
        {

        }

        public void Init(BallGeXingHuaUIView view)
        {
            // Stored before InitUIWrapContent so that elements initialized from then on get a view
            // to read the model from.
            this._view = view;
            this.InitUIWrapContent(null, false);
        }

        public override string GetElementPrefabResourcePath()
        {
            return PathUtils.IdiomBallGeXingHuaElementViewResourcePath;
        }

        public override int ElementCount()
        {
            // Fixed count, so data indexes run from 0 to 5.
            return 6;
        }

        public override void OnInitializeElement(GameObject go, int dataIndex)
        {
            // A missing object or out-of-range index is ignored rather than refreshed.
            if (null == go || dataIndex < 0 || dataIndex >= this.ElementCount())
            {
                return;
            }
            AutoInjectUI.TouchAutoInjectUI<BallGeXingHuaElementView>(go).Refresh(this._view, dataIndex);

        }
    }
}
