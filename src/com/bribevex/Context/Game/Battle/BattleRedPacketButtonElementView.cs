/*
 * Drives the red packet button in battle. Init hides both buttons and the flash, builds a paused
 * shaking tween for the GetAD icon and wires both clicks. Refresh later picks which button shows
 * from RedPacketManager.Instance.isHaveRedCash. Init must run first, because Refresh plays or
 * pauses the tween that Init creates. Refresh does nothing at all until
 * RedPacketManager.IsInitSuccess is true.
 */
using UnityEngine;
using UnityEngine.UI;
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using com.bribevex.SDK.RedPacket;
using com.bribevex.Context.UI;
using DG.Tweening;

namespace com.bribevex.Context.Game.Battle
{
    /// <summary>
    /// Options for Refresh; both default to false, so a bare instance changes nothing on screen.
    /// </summary>
    public class BattleRedPacketButtonParameter
    {
        public bool IsCanPlayRedPacketAnimation = false;
        public bool IsRefreshButton = false;
    }

    public class BattleRedPacketButtonElementView : UIElementView
    {
        /// <summary>
        /// Swing in degrees about z; the sequence alternates between -30 and +15 (animEuler / 2).
        /// </summary>
        const float animEuler = 30.0f;
        /// <summary>
        /// Seconds for each single rotation step of the shake.
        /// </summary>
        const float animTime = 0.05f;
        private Sequence getADAnim;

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

        public BattleRedPacketButtonElementView(Transform elementViewTransform, EventTriggerListener.PointerDelegate onClickDelegate) : base(elementViewTransform, onClickDelegate)
        { 
        }

        public void Refresh(BattleRedPacketButtonParameter parameter)
        {
            if (RedPacketManager.IsInitSuccess)
            {
                // The flash plays only when the caller allows it and cash is held, and it is
                // hidden again 1.3 seconds later, even when IsRefreshButton is false.
                if(parameter.IsCanPlayRedPacketAnimation == true && RedPacketManager.Instance.isHaveRedCash == true)
                {
                    RedPacketAnimation.SetActiveSilent(true);
                    ManagerMediator.TaskQueueManager.DelayAction(delegate ()
                    {
                        RedPacketAnimation.SetActiveSilent(false);
                    }, 1.3f);
                }

                if(parameter.IsRefreshButton == false)
                {
                    return;
                }


                bool ishaveCash = RedPacketManager.Instance.isHaveRedCash;

                // The two buttons are exclusive: GetCash shows when isHaveRedCash is false, and
                // the GetAD node, the parent of its icon, shows when it is true.
                GetCash.gameObject.SetActiveSilent(ishaveCash == false);
                GetAD.transform.parent.gameObject.SetActiveSilent(ishaveCash);

                GetCashText.text = RedPacketManager.Instance.cashNum.text;

                // The icon shakes only while GetAD is the visible button; pausing freezes it at
                // whatever angle it had reached.
                if (RedPacketManager.Instance.isHaveRedCash == true)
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
            // The whole element stays hidden when ConfigManager.AppInfoConfig.IsNextVersion()
            // returns true; the children start hidden until Refresh decides.
            Transform.gameObject.SetActiveSilent(ConfigManager.AppInfoConfig.IsNextVersion() == false);
            GetCash.gameObject.SetActiveSilent(false);
            GetAD.transform.parent.gameObject.SetActiveSilent(false);
            RedPacketAnimation.SetActiveSilent(false);

            // Seven 0.05 s rotations (0.35 s) plus a 1 s interval make one 1.35 s pass; with
            // infinite Yoyo loops every second pass runs backward, and the sequence stays paused
            // until Refresh plays it.
            getADAnim = DOTween.Sequence();
            getADAnim.Append(GetADIcon.transform.DORotate(new Vector3(0.0f, 0.0f, -animEuler), animTime));
            getADAnim.Append(GetADIcon.transform.DORotate(new Vector3(0.0f, 0.0f, animEuler / 2), animTime));
            getADAnim.Append(GetADIcon.transform.DORotate(new Vector3(0.0f, 0.0f, -animEuler), animTime));
            getADAnim.Append(GetADIcon.transform.DORotate(new Vector3(0.0f, 0.0f, animEuler / 2), animTime));
            getADAnim.Append(GetADIcon.transform.DORotate(new Vector3(0.0f, 0.0f, -animEuler), animTime));
            getADAnim.Append(GetADIcon.transform.DORotate(new Vector3(0.0f, 0.0f, animEuler / 2), animTime));
            getADAnim.Append(GetADIcon.transform.DORotate(new Vector3(0.0f, 0.0f, -11.0f), animTime));
            getADAnim.AppendInterval(1.0f);
            getADAnim.SetLoops(-1, LoopType.Yoyo);
            getADAnim.Pause();


            GetCash.OnClickDelegate = delegate (GameObject go, UnityEngine.EventSystems.PointerEventData data)
            {
                ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam() { UIName = UIDefine.Name.RedPacketTiXian });

            };

            GetAD.OnClickDelegate = delegate (GameObject go, UnityEngine.EventSystems.PointerEventData data)
            {
                RedPacketManager.Instance.GetADHandler(true);
            };
        }
    }
}
