/*
 * Runs the level-up panel. On show it suppresses the red coin view, closes the coin reward UI and
 * fills in level and score. At level 5 it may request a store review. Continuing may first show an
 * interstitial, then signals panel progress and, on levels listed in UnlockTable, raises the
 * camera and opens the table unlock UI. On hide it restores the red coin flag and reloads any
 * native ad that is showing.
 */
using com.bribevex.Common;
using com.bribevex.SDK.UI;


namespace com.bribevex.Context.Game.Ball
{
    using com.bribevex.Activity;
    using com.bribevex.ChannelSDK;
    using com.bribevex.Context.Game.NewerRedCoin;
    using com.bribevex.Context.Game3D.responder;
    using com.bribevex.Context.UI;
    using static com.bribevex.Context.UI.OpenUICommand;
    using com.bribevex.SDK;
    using com.bribevex.SDK.UI;

    using DG.Tweening;
    using System.Collections;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;

    public class BallLevelUpUIView : BallBaseUIView
    {
        [AutoUIInject("Bg")]
        public EventTriggerListener Quit;

        [AutoUIInject("Panel/LevelInfo/Text/Level/Value")]
        public Text Level;
        [AutoUIInject("Panel/LevelInfo/Text/Score/Value")]
        public Text Score;
        [AutoUIInject("Panel/ContinueGame")]
        public EventTriggerListener ContinueGame;

        private int[] _coinArray = new int[] { 100, 200, 400 };
        /// <summary>
        /// ShowVideoSuccess grants this amount of item 1. Its initial value is 0.
        /// </summary>
        public int CurrentCoin = 0;

        private int _initX = 0;

        #region 初始化

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            // The red coin view is suppressed while this panel is up. OnHide sets the flag back to
            // true.
            Singleton<NewerRedCoinModel>.Instance.isShowRedCoinView = false;
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.GetCoinReward);
            Level.text = Model.Level.ToString();
            Score.text = Model.CurrentScore.ToString();


            Model.ShowNative(-240);

            // The store review is requested only when exactly level 5 is reached and IsNextVersion
            // is false.
            if(Model.Level == 5 && !ConfigManager.AppInfoConfig.IsNextVersion())
            {
                com.bribevex.ChannelSDK.AllSDKManager.RequestStoreReview();
            }
        }
        #endregion

        public void ShowVideoEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            if (ConfigManager.AppInfoConfig.IsAndroidNextVersion())
            {
                ShowVideoSuccess();
                return;
            }
            if(IdiomSDKManager.isVideoReady(true))
            {
                IdiomSDKManager.ShowVideo(ShowVideoSuccess, ShowVideoFail, "", ""); 
            }
            else
            {
                IdiomSDKManager.reloadVideo();
            }
        }

        public void ShowVideoSuccess()
        {
            ImportedActivityModel.Instance.gameDetailData.TotalAdsWatched++;

            AllSDKManager.RewardReport("rewardSuccess", "refresh");

            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);

            // The panel is closed before the coins are added and the progress signal fires, as in
            // ShowAdEnd.
            Model.AddItem(1, CurrentCoin, -1);
            Singleton<BallSignalManager>.Instance.ViewSignalManager.BallSetPanelProgressSignal.Dispatch();

            ShowTableUI();

        }

        public void ShowVideoFail()
        {

        }

        public void ContinueEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            // Interstitials are skipped at level 2 or below, while the end panel skips them at
            // level 3 or below.
            if (Model.Level <= 2 || ConfigManager.AppInfoConfig.IsNextVersion())
            {
                ShowAdEnd();
                return;
            }
            if(IdiomSDKManager.readyInterstitialAd())
            {
                AllSDKManager.FullScreenReport("show", "nextLevel");
                IdiomSDKManager.showInterstitialAd(ShowAdEnd);
            }
            else
            {
                LogManager.Log("====dont have interstitialAd====");
                ShowAdEnd();
                IdiomSDKManager.loadInterstitialAd(null);
            }
        }

        private void ShowAdEnd()
        {
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);

            // Progress is signalled before ShowTableUI, so the panel updates whether or not a
            // table unlock follows.
            Singleton<BallSignalManager>.Instance.ViewSignalManager.BallSetPanelProgressSignal.Dispatch();

            ShowTableUI();
        }

        private void ShowTableUI()
        {
            // A level in UnlockTable opens the table UI. Its parameter is the level's position in
            // that list.
            if (Model.UnlockTable.Contains(Model.Level))
            {
                var tableName = ManagerMediator.TextDict.GetString(TextDictType.TableName).Split(',');
                // Uses integer division. For example, level 12 gives 2, and with three
                // comma-separated table names 2 ≤ 3 passes. If the check fails, nothing opens and
                // no timer restart happens here, but OnHide restarts it anyway.
                if (Model.Level / 5 <= tableName.Length)
                {
                    var arralist = new ArrayList();
                    arralist.Add(10f);
                    // Passes 10f in an ArrayList to the "upcamera" event, then scales the panel to
                    // 0.7 before opening BallTable.
                    Singleton<NResponder>.Instance.dispatchEvent("upcamera", arralist);
                    Singleton<BallSignalManager>.Instance.ViewSignalManager.BallSetPanelScaleSignal.Dispatch(0.7f);
                    Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new CommandParam() { UIName = UIDefine.Name.BallTable, ShowParams = new object[] { Model.UnlockTable.IndexOf(Model.Level) } });
                }
            }
            else
            {
                Model.RestartCheckRedPackageTime();
            }
        }

        protected override void OnHide()
        {
            // Runs on every hide. It restarts the red package timer, restores the red coin flag,
            // clears IsNeedShowNative and, if a native ad is showing, cleans it and loads a new
            // one.
            base.OnHide();
            Model.RestartCheckRedPackageTime();
            Singleton<NewerRedCoinModel>.Instance.isShowRedCoinView = true;
            Model.IsNeedShowNative = false;
            if (IdiomSDKManager.isShowNative)
            {
                IdiomSDKManager.cleanNative();
                IdiomSDKManager.loadNative();
            }
        }
    }
}
