/*
 * Runs the red packet button on the game screen. It shows a cash button when the RedPacketManager
 * has no red cash, or an ad icon that shakes in a loop when it does. It can also flash a packet
 * animation for 1.3 s. Init must run before Refresh, since it builds the shake sequence and the
 * click handlers that Refresh depends on. Init also hides the whole element when AppInfoConfig
 * reports the next version.
 */
using com.bribevex.SDK;
using com.bribevex.SDK.RedPacket;
using com.bribevex.Context.UI;
using UnityEngine;
using UnityEngine.UI;
using com.bribevex.SDK.UI;
using com.bribevex.Common;
using DG.Tweening;

namespace com.bribevex.Context.Game.Brick
{
    /// <summary>
    /// Refresh options: whether the flash animation may play, and whether the buttons should be
    /// updated.
    /// </summary>
    public class RedPacketButtonParameter
    {
        public bool IsCanPlayRedPacketAnimation;
        public bool IsRefreshButton;
    }

    public class RedPacketButtonElementView : UIElementView
    {
        /// <summary>
        /// Shake sequence created in Init and paused until Refresh plays it.
        /// </summary>
        private Sequence getADAnim;
        private const float animEuler = 30;
        private const float animTime = 0.05f;

#pragma warning disable 0649
        [AutoUIInject("GetCash")]
        public EventTriggerListener GetCash;

        [AutoUIInject("GetAD/Icon")]
        public EventTriggerListener GetAD;
        [AutoUIInject("GetAD/Icon")]
        public Image GetADIcon;

        [AutoUIInject("GetCash/Text")]
        public Text GetCashText;

        [AutoUIInject("RedPacketAnimation")]
        public GameObject RedPacketAnimation;
#pragma warning restore 0649


        public RedPacketButtonElementView(Transform elementViewTransform, EventTriggerListener.PointerDelegate onClickDelegate) : base(elementViewTransform, onClickDelegate)
        {
        }

        public void Refresh(RedPacketButtonParameter parameter)
        {
            // Does nothing until the red packet manager reports a successful init.
            if (RedPacketManager.IsInitSuccess)
            {
                if (parameter.IsCanPlayRedPacketAnimation)
                {
                    if (RedPacketManager.Instance.isHaveRedCash)
                    {
                        GameObjectHelper.SetActiveSilent(RedPacketAnimation, true);
                        ManagerMediator.TaskQueueManager.DelayAction(() => { GameObjectHelper.SetActiveSilent(RedPacketAnimation, false); }, 1.3f);
                    }
                }

                // When only the animation was requested, the buttons are left as they are.
                if (!parameter.IsRefreshButton) return;

                var value = RedPacketManager.Instance.isHaveRedCash;
                // Exactly one of the two buttons is shown: the cash button without red cash, the
                // ad icon's parent with it.
                GameObjectHelper.SetActiveSilent(GetCash.gameObject, !value);
                GameObjectHelper.SetActiveSilent(GetAD.transform.parent.gameObject, value);

                GetCashText.text = RedPacketManager.Instance.cashNum.text;
                if (RedPacketManager.Instance.isHaveRedCash)
                {
                    // Plays the looping shake only while red cash is available, and pauses it
                    // otherwise.
                    getADAnim.Play();
                }
                else
                {
                    getADAnim.Pause();
                }
            }
        }

        public void Init()
        {
            GameObjectHelper.SetActiveSilent(Transform.gameObject, !ConfigManager.AppInfoConfig.IsNextVersion());
            GameObjectHelper.SetActiveSilent(GetCash.gameObject, false);
            GameObjectHelper.SetActiveSilent(GetAD.transform.parent.gameObject, false);
            GameObjectHelper.SetActiveSilent(RedPacketAnimation, false);

            // Seven 0.05 s rotations, swinging between -30 and +15 degrees and ending at -11, then
            // a 1 s pause. That makes 1.35 s per pass, and the yoyo loop plays it forward and
            // backward without end.
            getADAnim = DOTween.Sequence();
            getADAnim.Append(GetADIcon.transform.DORotate(new Vector3(0, 0, -animEuler), animTime));
            getADAnim.Append(GetADIcon.transform.DORotate(new Vector3(0, 0, animEuler / 2), animTime));
            getADAnim.Append(GetADIcon.transform.DORotate(new Vector3(0, 0, -animEuler), animTime));
            getADAnim.Append(GetADIcon.transform.DORotate(new Vector3(0, 0, animEuler / 2), animTime));
            getADAnim.Append(GetADIcon.transform.DORotate(new Vector3(0, 0, -animEuler), animTime));
            getADAnim.Append(GetADIcon.transform.DORotate(new Vector3(0, 0, animEuler / 2), animTime));
            getADAnim.Append(GetADIcon.transform.DORotate(new Vector3(0, 0, -11), animTime));
            getADAnim.AppendInterval(1);
            getADAnim.SetLoops(-1, LoopType.Yoyo);
            // Stays paused until Refresh finds red cash.
            getADAnim.Pause();

            GetCash.OnClickDelegate = (GameObject go, UnityEngine.EventSystems.PointerEventData data) =>
            {
                ManagerMediator.AudioManager.PlayAudio(AudioId.Button);

                UISignalManager.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam() { UIName = UIDefine.Name.RedPacketTiXian });
            };
            // The ad icon passes true to the red packet manager's GetADHandler.
            GetAD.OnClickDelegate = (GameObject go, UnityEngine.EventSystems.PointerEventData data) =>
            {
                RedPacketManager.Instance.GetADHandler(true);
            };
        }
    }
}
