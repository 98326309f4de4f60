/*
 * Runs the end-of-game panel, which has four parts. A moving light effect eventually reveals the
 * Restart button. A restart path may first play an interstitial ad. A rewarded-video path
 * continues the current game instead. On hide, end-state flags and native ads are reset.
 */
using com.bribevex.ChannelSDK;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.Brick
{
	public class BrickEndUIView : BrickBaseUIView
	{
		[AutoUIInject("Panel/Restart")]
		public EventTriggerListener Restart;

		[AutoUIInject("Panel/RestartVideo")]
		public EventTriggerListener RestartVideo;

		[AutoUIInject("Panel/RestartVideo/UIFX_Restart")]
		public GameObject UIFX_Collect;

		[AutoUIInject("Panel/RestartVideo/UIFX_Restart/UIFX")]
		public Image UIFX;

		protected override void InitAfterShow()
		{
			base.InitAfterShow();

			Model.ShowNative(-300);
			var material = UIFX.material;
			var offset = material.GetTextureOffset("_FlowlightTex");
		}

		/// <summary>
		/// On each frame the effect object is active, the offset moves 0.04 left. Once the offset
		/// read that frame is -1.1 or lower (about the 29th frame when starting from 0), Restart is
		/// shown.
		/// </summary>
		void Update()
		{
			if (UIFX_Collect.activeSelf)
			{
				var material = UIFX.material;
				var offset = material.GetTextureOffset("_FlowlightTex");
				var offMove = new Vector2(offset.x - 0.04f, offset.y);
				material.SetTextureOffset("_FlowlightTex", offMove);

				if (offset.x <= -1.1f)
				{
					if (!Restart.gameObject.activeSelf)
						GameObjectHelper.SetActiveSilent(Restart.gameObject, true);
				}
			}
		}

		public void RestartEvent()
		{
			ManagerMediator.AudioManager.PlayAudio(AudioId.Button);

			// Levels up to 3, and builds where IsNextVersion is true, restart without an
			// interstitial.
			if (Model.Level <= 3 || ConfigManager.AppInfoConfig.IsNextVersion())
			{
				ShowAdEnd();
				return;
			}


			if (IdiomSDKManager.readyInterstitialAd())
			{
				ChannelSDK.AllSDKManager.FullScreenReport("show", "nextLevel");
				IdiomSDKManager.showInterstitialAd(ShowAdEnd);
			}
			else
			{
				// With no interstitial ready, the restart is not held back, and an ad load starts
				// for later.
				LogManager.Log("====dont have interstitialAd====");
				ShowAdEnd();
				IdiomSDKManager.loadInterstitialAd(null);
			}
		}

		/// <summary>
		/// Also used as the interstitial's completion callback; it closes the panel, then resets
		/// the model and restarts the level.
		/// </summary>
		private void ShowAdEnd()
		{
			Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
			Model.ResetData();
			//开始新关卡
			MonoSingleton<BrickManager>.Instance.GameRestart();
		}

		public void RestartVideoEvent()
		{
			ManagerMediator.AudioManager.PlayAudio(AudioId.Button);

			if (IdiomSDKManager.isVideoReady(true))
			{
				IdiomSDKManager.ShowVideo(ShowVideoSuccess, ShowVideoFail);
			}
			else
			{
				IdiomSDKManager.reloadVideo();
			}
		}

		public void ShowVideoSuccess()
		{
			ChannelSDK.AllSDKManager.RewardReport("rewardSuccess", "revive");
			Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
			MonoSingleton<BrickManager>.Instance.GameContinue();
		}

		public void ShowVideoFail()
		{
		}
		protected override void OnHide()
		{
			base.OnHide();
			Model.RestartCheckRedPackageTime();
			Model.IsEnd = false;
			Model.IsNeedShowNative = false;
			if (IdiomSDKManager.isShowNative)
			{
				IdiomSDKManager.cleanNative();
				IdiomSDKManager.loadNative();
			}
		}
	}
}
