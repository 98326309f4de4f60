/*
 * Plan window view and the scroll list it holds. InitAfterShow grows the panel in from zero scale
 * and fills the list. RefreshPlan rebuilds the list, and RewardEffect plays a floating coin
 * animation showing the amount earned. PlanScrollView always builds four elements, and each one
 * gets a one-based number.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game.NewerRedCoin
{
    public class PlanUIView : NewerRedCoinBaseUIView
    {
        [AutoUIInject(new[] { "Bg/CloseBtn" })]
        public EventTriggerListener CloseBtn;

        [AutoUIInject(new[] { "Bg" })]
        public Transform Content;

        [AutoUIInject(new[] { "Bg/ScrollRect" })]
        public PlanScrollView PlanScrollRect;

        [AutoUIInject(new[] { "Bg/CoinEffect" })]
        public Transform CoinEffect;

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            // The panel starts at zero scale and grows to full size over 0.3 seconds, giving a
            // pop-in on each show.
            Content.localScale = Vector3.zero;
            Content.DOScale(1, 0.3f);
            Init();
        }

        void Init()
        {
            RefreshPlan();
        }

        public void RefreshPlan()
        {
            PlanScrollRect.Refresh();
        }

        /// <summary>
        /// The CoinEffect child shows "+amount". It rises 50 units over one second while its text
        /// and icon fade over two seconds. When the icon fade ends, the effect is hidden and put
        /// back at its start position so the next call starts from the same place.
        /// </summary>
        public void RewardEffect(int _money)
        {
            CoinEffect.gameObject.SetActive(true);
            CoinEffect.GetChild(0).GetComponent<LinkImageText>().text = $"+{_money}";
            CoinEffect.DOLocalMoveY(50, 1);
            CoinEffect.GetChild(0).GetComponent<LinkImageText>().DOFade(0, 2);
            CoinEffect.GetChild(0).GetChild(0).GetComponent<Image>().DOFade(0, 2).OnComplete(() =>
            {
                CoinEffect.gameObject.SetActive(false);
                CoinEffect.localPosition = Vector3.zero;
                CoinEffect.GetChild(0).GetComponent<LinkImageText>().DOFade(255, 0);
                CoinEffect.GetChild(0).GetChild(0).GetComponent<Image>().DOFade(255, 0);
            });
        }

        public void CloseEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
            // The window closes itself by sending its own UIName on the shared close signal.
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
        }
    }

    public class PlanScrollView : UIScrollElementView
    {
        public PlanScrollView(Transform elementViewTransform, EventTriggerListener.PointerDelegate onClickDelegate) : base(elementViewTransform, onClickDelegate)
        {

        }

        public void Refresh()
        {
            InitUIWrapContent(null, false);
        }

        public override string GetElementPrefabResourcePath()
        {
            return PathUtils.PlanElementPath;
        }

        /// <summary>
        /// The list size is fixed and does not depend on model data.
        /// </summary>
        public override int ElementCount()
        {
            return 4;
        }

        public override void OnInitializeElement(GameObject go, int dataIndex)
        {
            base.OnInitializeElement(go, dataIndex);
            // dataIndex starts at zero, but PlanElement.Refresh gets a one-based number. For
            // example, the first row gets 1.
            AutoInjectUI.TouchAutoInjectUI<PlanElement>(go).Refresh(dataIndex + 1);
        }
    }
}
