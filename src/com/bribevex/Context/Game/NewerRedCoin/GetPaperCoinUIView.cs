/*
 * Shows a paper-coin reward with a claim button that plays a rewarded video, and a close button
 * that appears three seconds after opening. ShowParams supply the amount, a
 * NewerRedCoinModel.VideoType and a task id. The type picks the claim button's label and the
 * message RecBtnEvent sends after a successful video. It also decides whether CloseEvent sends the
 * task reward before closing.
 */
using UnityEngine;
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using com.bribevex.Context.UI;
using com.bribevex.ChannelSDK;
using com.bribevex.SDK;

namespace com.bribevex.Context.Game.NewerRedCoin
{
    public class GetPaperCoinUIView :NewerRedCoinBaseUIView
    {
        [AutoUIInject("Bg/CloseBtn")]
        public EventTriggerListener CloseBtn;
        [AutoUIInject("Bg/RecBtn")]
        public EventTriggerListener RecBtn;
        [AutoUIInject("Bg/Num")]
        public LinkImageText Num;
        [AutoUIInject("Bg/RecBtn/Text")]
        public LinkImageText RecBtnText;

        private int paperCoinNum;
        private NewerRedCoinModel.VideoType videoType;
        private int taskID;
        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            Init();
        }

        void Init()
        {
            paperCoinNum = ShowParams.GetParam<int>(0, -1);
            // A missing type defaults to NORMAL, and a missing amount or task id defaults to -1.
            videoType = ShowParams.GetParam<NewerRedCoinModel.VideoType>(1, NewerRedCoinModel.VideoType.NORMAL);
            taskID = ShowParams.GetParam<int>(2, -1);
            Num.text = string.Format("+{0}", paperCoinNum);
            // TASK labels the claim button with a fixed 1500, and PAPER_MONEY_FREE_VIDEO with
            // twenty times the amount (5 becomes 100). NORMAL and PAPER_MONEY_VIDEO keep the label
            // as laid out.
            switch (videoType)
            {
                case NewerRedCoinModel.VideoType.TASK:
                    RecBtnText.text = string.Format("领取 {0}", 1500);
                    break;
                case NewerRedCoinModel.VideoType.PAPER_MONEY_FREE_VIDEO:
                    RecBtnText.text = string.Format("领取 {0}", paperCoinNum * 20);
                    break;
                case NewerRedCoinModel.VideoType.NORMAL:
                case NewerRedCoinModel.VideoType.PAPER_MONEY_VIDEO:
                    break;
            }
            // Invoke finds ShowCloseBtn by name, so renaming that method stops the close button
            // from ever appearing.
            Invoke("ShowCloseBtn", 3);

        }

        private void  ShowCloseBtn()
        {
            GameObjectHelper.SetActiveSilent(CloseBtn.gameObject, true);
        }

        public void RecBtnEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            // Only the success callback acts: TASK sends its task id and PAPER_MONEY_FREE_VIDEO
            // sends 0. The failure callback is empty, so a failed video sends nothing and leaves
            // the panel open.
            IdiomSDKManager.ShowVideo(() => {
                switch (videoType)
                {
                    case NewerRedCoinModel.VideoType.TASK:
                        NewerRedCoinMessage.Instance.SendVideo(videoType,taskID,null);
                        break;
                    case NewerRedCoinModel.VideoType.PAPER_MONEY_FREE_VIDEO:
                        NewerRedCoinMessage.Instance.SendVideo(videoType, 0, null);
                        break;
                    case NewerRedCoinModel.VideoType.NORMAL:
                    case NewerRedCoinModel.VideoType.PAPER_MONEY_VIDEO:
                        break;
                }
            }, ()=> { }, "papercoinreward","");
        }

        public void CloseEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
            // A TASK panel sends the reward for taskID on close whether or not the video was
            // watched.
            switch (videoType)
            {
                case NewerRedCoinModel.VideoType.TASK:
                    NewerRedCoinMessage.Instance.SendWorkOrPlanReward(taskID);
                    break;
                case NewerRedCoinModel.VideoType.NORMAL:
                case NewerRedCoinModel.VideoType.PAPER_MONEY_VIDEO:
                case NewerRedCoinModel.VideoType.PAPER_MONEY_FREE_VIDEO:
                    break;
            }
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
        }
    }

}
