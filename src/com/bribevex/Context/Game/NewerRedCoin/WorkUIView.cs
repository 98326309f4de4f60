/*
 * Work popup view. On show it scales its Bg content up from zero over 0.3 and refreshes the work
 * scroll list. RewardEffect plays a rising "+money" coin animation that resets itself when done.
 * CloseEvent closes this UI by name, and OnHide removes the five work countdown timers.
 */
using UnityEngine;
using com.bribevex.SDK.UI;
using DG.Tweening;
using com.bribevex.Context.UI;
using com.bribevex.Common;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.NewerRedCoin
{
    public class WorkUIView : NewerRedCoinBaseUIView
    {

        [AutoUIInject("Bg/CloseBtn")]
        public EventTriggerListener CloseBtn;
        [AutoUIInject("Bg")]
        public Transform Content;
        [AutoUIInject("Bg/ScrollRect")]
        public WorkScrollView WorkScrollRect;
        [AutoUIInject("Bg/CoinEffect")]
        public Transform CoinEffect;


        // Use this for initialization
        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            Content.localScale = Vector3.zero;
            Content.DOScale(1f, .3f);
            Init();
        }

        void Init()
        {
            RefreshWork();
        }

        public void RefreshWork()
        {
            WorkScrollRect.Refresh();
        }

        public void RewardEffect(int _money)
        {
            CoinEffect.gameObject.SetActive(true);
            // Expects CoinEffect's first child to carry LinkImageText and that child's first child
            // to carry an Image; for example, RewardEffect(30) shows "+30".
            CoinEffect.GetChild(0).GetComponent<LinkImageText>().text = string.Format("+{0}", _money);
            CoinEffect.DOLocalMoveY(50, 1);
            CoinEffect.GetChild(0).GetComponent<LinkImageText>().DOFade(0,2);
            // The effect rises 50 over 1 second while the text and icon fade over 2. The reset
            // hangs on the icon fade: it hides the effect, returns it to local zero and restores
            // both fades with zero duration.
            CoinEffect.GetChild(0).GetChild(0).GetComponent<Image>().DOFade(0, 2).OnComplete(()=> {
                CoinEffect.gameObject.SetActive(false);
                CoinEffect.localPosition = Vector3.zero;
                CoinEffect.GetChild(0).GetComponent<LinkImageText>().DOFade(255, 0);
                CoinEffect.GetChild(0).GetChild(0).GetComponent<Image>().DOFade(255, 0);
            });

        }

        public void CloseEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
        }

        protected override void OnHide()
        {
            base.OnHide();
            // Removes keys workcountdown1 to workcountdown5, the same 1–5 numbers that
            // WorkScrollView passes to its elements.
            for (int i = 1; i <= 5; i++) Singleton<CountDownTimeManager>.Instance.RemoveFromTimeCalc("workcountdown" + i);
        }

    }

}
