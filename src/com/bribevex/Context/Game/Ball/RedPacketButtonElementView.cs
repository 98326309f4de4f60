/*
 * Red-packet button element with two faces, a GetCash button and a GetAD icon, plus a short-lived
 * animation object. Init must run first: it hides everything, builds the looping shake tween for
 * the icon and sets both click handlers. Refresh then uses RedPacketManager's state to flash the
 * animation and, when asked, to pick which face shows and whether the shake plays.
 */
using com.bribevex.Common;
using com.bribevex.Activity;
using com.bribevex.SDK.RedPacket;
using com.bribevex.SDK.UI;
using com.bribevex.SDK;
using com.bribevex.Context.UI;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace com.bribevex.Context.Game.Ball
{
    /// <summary>
    /// Options for Refresh. IsCanPlayRedPacketAnimation allows the brief animation, and
    /// IsRefreshButton allows updating the button faces.
    /// </summary>
    public class RedPacketButtonParameter
    {
        public bool IsCanPlayRedPacketAnimation;
        public bool IsRefreshButton;
    }

    public class RedPacketButtonElementView : UIElementView
    {
        [AutoUIInject("GetCash")]
        public EventTriggerListener GetCash;

        [AutoUIInject("GetAD/Icon")]
        public EventTriggerListener GetAD;

        /// <summary>
        /// Same path as GetAD, read as an Image; Init rotates its transform.
        /// </summary>
        [AutoUIInject("GetAD/Icon")]
        public Image GetADIcon;

        [AutoUIInject("GetCash/Text")]
        public Text GetCashText;

        [AutoUIInject("RedPacketAnimation")]
        public GameObject RedPacketAnimation;

        private Sequence getADAnim;
        /// <summary>
        /// Shake angle in degrees and the length of each rotation step in seconds.
        /// </summary>
        private const float animEuler = 30f;
        private const float animTime = 0.05f;

        public RedPacketButtonElementView(Transform elementViewTransform, EventTriggerListener.PointerDelegate onClickDelegate) : base(elementViewTransform, onClickDelegate)
        {
        }

        public void Refresh(RedPacketButtonParameter parameter)
        {
            // Does nothing until RedPacketManager reports a successful init.
            if (RedPacketManager.IsInitSuccess)
            {
                // The animation is shown for 1.3 seconds, and only when the Turntable UI is not
                // active, the caller allows it and there is red cash.
                if (!Singleton<UIModel>.Instance.IsUIActive(UIDefine.Name.Turntable) && parameter.IsCanPlayRedPacketAnimation)
                {
                    if (RedPacketManager.Instance.isHaveRedCash)
                    {
                        GameObjectHelper.SetActiveSilent(RedPacketAnimation, true);
                        ManagerMediator.TaskQueueManager.DelayAction(() =>
                        {
                            GameObjectHelper.SetActiveSilent(RedPacketAnimation, false);
                        }, 1.3f);
                    }
                }

                if (!parameter.IsRefreshButton)
                {
                    return;
                }

                // GetCash shows when there is no red cash, and the GetAD group shows when there
                // is. The shake plays only while the GetAD group is visible.
                bool isGetCash = RedPacketManager.Instance.isHaveRedCash;
                GameObjectHelper.SetActiveSilent(GetCash.gameObject, !isGetCash);
                GameObjectHelper.SetActiveSilent(GetAD.transform.parent.gameObject, isGetCash);
                GetCashText.text = RedPacketManager.Instance.cashNum.text;
                if (RedPacketManager.Instance.isHaveRedCash)
                {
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

            getADAnim = DOTween.Sequence();
            // Seven absolute rotations of 0.05 s each (-30, 15, -30, 15, -30, 15, -11 degrees)
            // followed by a 1 s pause, about 1.35 s per pass.
            getADAnim.Append(GetADIcon.transform.DORotate(new Vector3(0, 0, -animEuler), animTime));
            getADAnim.Append(GetADIcon.transform.DORotate(new Vector3(0, 0, animEuler / 2f), animTime));
            getADAnim.Append(GetADIcon.transform.DORotate(new Vector3(0, 0, -animEuler), animTime));
            getADAnim.Append(GetADIcon.transform.DORotate(new Vector3(0, 0, animEuler / 2f), animTime));
            getADAnim.Append(GetADIcon.transform.DORotate(new Vector3(0, 0, -animEuler), animTime));
            getADAnim.Append(GetADIcon.transform.DORotate(new Vector3(0, 0, animEuler / 2f), animTime));
            getADAnim.Append(GetADIcon.transform.DORotate(new Vector3(0, 0, -11f), animTime));
            getADAnim.AppendInterval(1f);
            // Loops forever, reversing direction on each pass, and stays paused until Refresh
            // plays it.
            getADAnim.SetLoops(-1, LoopType.Yoyo);
            getADAnim.Pause();

            this.GetCash.OnClickDelegate = delegate (GameObject go, UnityEngine.EventSystems.PointerEventData data)
            {
                ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam() { UIName = UIDefine.Name.MoneyMain });
            };
            this.GetAD.OnClickDelegate = delegate (GameObject go, UnityEngine.EventSystems.PointerEventData data)
            {
                // Marks the request type as Other before calling GetADHandler(true).
                Singleton<ImportedActivityModel>.Instance.OpenRedPacketType = OpenRedPacketType.Other;
                RedPacketManager.Instance.GetADHandler(true);
            };
        }
    }
}
