/*
 * Shows the end-of-level panel with the level, the score, a row of gift slots and a continue
 * button, and sends each choice on to the rest of the game. InitAfterShow fills the labels, hides
 * one gift slot depending on whether red cash is available, and may ask for a store review.
 * Choosing gift 0 grants its reward at once, while other gifts go through a rewarded video and end
 * in OpenGift. Continue may show an interstitial ad before ShowAdEnd closes the panel. The
 * red-packet check timer on Model is restarted on several exit paths, and OnHide turns back on the
 * red-coin view that InitAfterShow switched off.
 */
using UnityEngine;
using UnityEngine.UI;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using strange.extensions.signal.impl;
using static com.bribevex.Context.UI.OpenUICommand;
using com.bribevex.Context.Game.Ball;
using com.bribevex.SDK.UI;
using com.bribevex.SDK.RedPacket;
using com.bribevex.ChannelSDK;
using com.bribevex.Context.Game.NewerRedCoin;

namespace com.bribevex.Context.Game.Brick
{
	public class BrickLevelUpUIView : BrickBaseUIView {
		[AutoUIInject("Panel/LevelInfo/Text/Level/Value")]
		public Text Level;
		[AutoUIInject("Panel/LevelInfo/Text/Score/Value")]
		public Text Score;
		[AutoUIInject("Panel/ContinueGame")]
		public EventTriggerListener ContinueGame;
		[AutoUIInject("Panel/GiftInfo/Gift0")]
		public EventTriggerListener Gift0;
		[AutoUIInject("Panel/GiftInfo/Gift1")]
		public EventTriggerListener Gift1;
		[AutoUIInject("Panel/GiftInfo/Gift2")]
		public EventTriggerListener Gift2;
		[AutoUIInject("Panel/GiftInfo/Gift3")]
		public EventTriggerListener Gift3;
		[AutoUIInject("Panel/GiftInfo")]
		public GameObject GiftInfo;
		public int CurrentCoin = 0;
		int[] _coinArray = new int[] { 100, 200, 400 };
		int _initX = 0;
		/// <summary>
		/// Holds the gift slot chosen in GiftEvent until ShowVideoSuccess reads it, carrying the
		/// choice across the asynchronous video callback.
		/// </summary>
		int giftType = 0;
		protected override void InitAfterShow()
		{
            
            base.InitAfterShow();
			
			Singleton<NewerRedCoinModel>.Instance.isShowRedCoinView = false;
			Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.GetCoinReward);

			Level.text = Model.Level.ToString();
			Score.text = Model.CurrentScore.ToString();

            if (RedPacketManager.Instance != null && RedPacketManager.Instance.isHaveRedCash)
            {
                // Unity's integer Random.Range leaves out its upper bound, so this gives 1 or 2
                // with equal odds: 2 hides Gift1 and 1 hides Gift2. Without red cash Gift3 is
                // hidden instead, so each branch hides exactly one slot.
                if (Random.Range(1, 3) > 1)
                {
                    Gift1.gameObject.SetActive(false);
                }
                else
                {
                    Gift2.gameObject.SetActive(false);
                }
            }
            else
            {
                Gift3.gameObject.SetActive(false);
            }
			Model.ShowNative(-240);
			// The review prompt is requested only on reaching exactly level 5, and never in the
			// next-version configuration.
			if (Model.Level == 5 && !ConfigManager.AppInfoConfig.IsNextVersion())
            {
                AllSDKManager.RequestStoreReview();
            }
            HideNextVersionUI();
        }


        public void HideNextVersionUI()
        {
            // Hides the whole gift panel, which overrides whichever slots InitAfterShow left
            // visible.
            if (Singleton<BallModel>.Instance.IsAllRedpcketHide || Singleton<BallModel>.Instance.IsNewHongbaonbi)
            {
                GiftInfo.gameObject.SetActive(false);
            }
        }

		public void ShowVideoEvent(){
			ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
			// When no video is ready, a reload starts and nothing else happens, so the player has
			// to tap again.
			if (IdiomSDKManager.isVideoReady())
			{
				IdiomSDKManager.ShowVideo(ShowVideoSuccess, ShowVideoFail);
			}
			else
			{
				IdiomSDKManager.reloadVideo();
			}
		}
		public void ShowVideoSuccess(){
			OpenGift (giftType);
		}


		public void ShowVideoFail(){			
		}

		/// <summary>
		/// Sets the player's balance to total, shows the amount just opened, tells the main view to
		/// refresh its money, closes this panel and restarts the red-packet timer.
		/// </summary>
		public void LevelUpGetRedPacket(float moeny = 0, float total = 0)
		{
			RedPacketManager.Instance.SetPlayerMoney(total);
			RedPacketManager.Instance.ShowHaveOpen(moeny);
			Singleton<BrickSignalManager>.Instance.ViewSignalManager.BrickRedPackGainSignal.Dispatch();
			Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
			Model.RestartCheckRedPackageTime();
		}

		public void ContinueEvent(){
			ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
			// Levels 1 and 2 and the next-version configuration skip the interstitial and return
			// before Model.DoNextAction. On the other paths DoNextAction runs right after, without
			// waiting for the ad to finish and call ShowAdEnd.
			if(Model.Level<=2 || ConfigManager.AppInfoConfig.IsNextVersion()){
				ShowAdEnd();
				return;
			}else if (IdiomSDKManager.readyInterstitialAd()) {
					AllSDKManager.FullScreenReport ("show", "nextLevel");
					IdiomSDKManager.showInterstitialAd(ShowAdEnd);
				
			} else {
                LogManager.Log("====dont have interstitialAd====");
                ShowAdEnd();
				IdiomSDKManager.loadInterstitialAd (null);
			}
			Model.DoNextAction ();
		}

		public void GiftEvent(int type){
			if (type == 0) {
				
				// Slot 0 needs no video. It grants reward type 1 with parameter 20 at once through
				// locals, so the giftType field keeps its value.
				int giftType = 1;
				float giftParam = 20;
				Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
				Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new CommandParam{ UIName = UIDefine.Name.BallGetSomethingSuccess, ShowParams = new System.Object[]{
					giftType,
					giftParam
				} });
			} else {
				giftType = type;
				ShowVideoEvent ();
			}
		}

		public void OpenGift(int type){
			int giftType = 0;
			float giftParam = 0;
			switch (type) {
			case 1://金币
				giftType = 1;
				giftParam = MathUtils.Random (150, 201);
				AllSDKManager.RewardReport ("rewardSuccess", "openLevelUpGolds");
				break;
			case 2://道具
				giftType = MathUtils.Random (3, 5);
				giftParam = MathUtils.Random (1, 3);
				AllSDKManager.RewardReport ("rewardSuccess", "openLevelUpTools");
				break;
			case 3://红包			
				if (RedPacketManager.Instance != null && RedPacketManager.Instance.isHaveRedCash) {
					Singleton<UIModel>.Instance.IsShowWaitServerResponse = true;
					Singleton<BrickModel>.Instance.IsLevelUpGetRed = true;
					RedPacketManager.Instance.OpenRedPacket ();
					AllSDKManager.RewardReport ("rewardSuccess", "openLevelUpRedPacket");
				}
					// The red-packet case opens no success popup and does not close this panel
					// here. LevelUpGetRedPacket does the closing once it gets the amounts.
					return;
			default:
				giftType = 1;
				giftParam = 20;
				break;
			}
			Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new CommandParam{ UIName = UIDefine.Name.BallGetSomethingSuccess, ShowParams = new System.Object[]{
				giftType,
				giftParam
			}});
			Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);

		}
		/// <summary>
		/// Makes the same red-packet request as OpenGift case 3, but without a video or a reward
		/// report.
		/// </summary>
		public void GiftRedPacketEvent()
		{
			if (RedPacketManager.Instance != null && RedPacketManager.Instance.isHaveRedCash)
			{
				Singleton<UIModel>.Instance.IsShowWaitServerResponse = true;
				Singleton<BrickModel>.Instance.IsLevelUpGetRed = true;
				RedPacketManager.Instance.OpenRedPacket();
			}
		}

		private void ShowAdEnd(){
			Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
			Singleton<BrickSignalManager>.Instance.ViewSignalManager.BallSetPanelProgressSignal.Dispatch();
			ShowTableUI ();
		}

		private void ShowTableUI()
		{
			// Only levels listed in UnlockTable open the table screen; on any other level the
			// red-packet timer is restarted instead.
			if(Model.UnlockTable.Contains(Model.Level))
			{
				string[] names = ManagerMediator.TextDict.GetString(TextDictType.TableName_Brick).Split(',');
				// This is integer division. With 5 names, level 10 gives 10/5 = 2, which is at
				// most 5, so the table opens. The test first fails when Level reaches names.Length
				// * (names.Length + 1), which is 30 for 5 names.
				if(Model.Level/names.Length <= names.Length)
				{
					Singleton<BrickSignalManager>.Instance.ViewSignalManager.BallSetPanelShowStatusSignal.Dispatch(false);
					// The main panel is hidden first, and the position of the level in UnlockTable
					// is passed to the table screen.
					Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new CommandParam{ UIName = UIDefine.Name.BrickTable, ShowParams = new System.Object[]{ Model.UnlockTable.IndexOf(Model.Level) } } );
				}
			}
			else
			{
				Model.RestartCheckRedPackageTime();
			}
		}
			
		protected override void OnHide(){
			base.OnHide ();
			Model.RestartCheckRedPackageTime ();
			Singleton<NewerRedCoinModel>.Instance.isShowRedCoinView = true;
			Model.IsNeedShowNative = false;
			// If a native ad is showing, it is cleared and another one is loaded.
			if(IdiomSDKManager.isShowNative){
				IdiomSDKManager.cleanNative();
				IdiomSDKManager.loadNative();
			}
		}
	}

}
