/*
 * Drives the main ball-game screen: it fills injected UI references from the ball model and
 * several singletons, and turns button presses into item use, rewarded videos or requests to open
 * other screens. InitAfterShow runs once per show and sets up every display, starts the red-packet
 * check and a looping light animation, and resets the newer-red-coin timers. Update then advances
 * those timers each frame, stored in the NewerRedCoinModel singleton, which can add video claims
 * and open the claim popup. OnHide stops the red-packet check and the light loop that
 * InitAfterShow started. Item buttons first spend stock from the model, then fall back to a direct
 * grant or a rewarded video, and broadcast the result through NResponder events.
 */
using com.bribevex.Activity;
using com.bribevex.ChannelSDK;
using com.bribevex.Common;
using com.bribevex.Context.Game.Activity;
using com.bribevex.Context.Game.NewerRedCoin;
using com.bribevex.Context.Game3D.responder;
using com.bribevex.Context.UI;
using static com.bribevex.Context.UI.OpenUICommand;
using com.bribevex.SDK;
using com.bribevex.SDK.RedPacket;
using com.bribevex.SDK.UI;
using com.bribevex.UI;
using com.bribevex.nativecode;
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Tween = com.bribevex.SDK.Tween;

namespace com.bribevex.Context.Game.Ball
{
	/// <summary>
	/// Every public field is filled from the path given in its AutoUIInject attribute, so renaming
	/// a node in the prefab needs the matching path changed here.
	/// </summary>
	public class BallMainUIView : BallBaseUIView
	{
		[AutoUIInject("Panel/NoScale/MenuList/Setting")] public EventTriggerListener Setting;
		[AutoUIInject("Panel/NoScale/Gold/Value")] public Text Gold;
		[AutoUIInject("Panel/NoScale/MyRed")] public EventTriggerListener MyRed;
		[AutoUIInject("Panel/NoScale/MyRed/Value")] public Text RedPacketMoney;

		[AutoUIInject("Panel")] public GameObject Panel;
		[AutoUIInject("Panel")] public Tween PanelTween;
		[AutoUIInject("Panel/NoScale")] public GameObject NoScale;

		[AutoUIInject("Panel/NoScale/LevelScore/Level")] public UITextSlider LevelProgress;
		[AutoUIInject("Panel/NoScale/LevelScore/Level/CurrentLevel/Value")] public Text CurrentLevel;
		[AutoUIInject("Panel/NoScale/LevelScore/Level/NextLevel/Value")] public Text NextLevel;
		[AutoUIInject("Panel/NoScale/CurrentScore/Value")] public Text CurrentScore;
		[AutoUIInject("Panel/NoScale/HighScore/Value")] public Text HighScore;
		[AutoUIInject("Panel/NoScale/LevelScore/Level/Fill")] public Image Fill;

		[AutoUIInject("Panel/NoScale/Boom")] public EventTriggerListener Boom;
		[AutoUIInject("Panel/NoScale/Boom/LuXiang")] public GameObject BoomVideo;
		[AutoUIInject("Panel/NoScale/Boom/Num")] public GameObject BoomNum;
		[AutoUIInject("Panel/NoScale/Boom/Num/Value")] public Text BoomNumValue;

		[AutoUIInject("Panel/NoScale/ColorBall")] public EventTriggerListener ColorBall;
		[AutoUIInject("Panel/NoScale/ColorBall/LuXiang")] public GameObject ColorBallVideo;
		[AutoUIInject("Panel/NoScale/ColorBall/Num")] public GameObject ColorBallNum;
		[AutoUIInject("Panel/NoScale/ColorBall/Num/Value")] public Text ColorBallNumValue;

		[AutoUIInject("Panel/NoScale/Turn")] public EventTriggerListener Turn;
		[AutoUIInject("Panel/NoScale/Turn/Light")] public Transform Light;
		[AutoUIInject("Panel/NoScale/Turn/RedPoint")] public GameObject RedPoint;
		[AutoUIInject("Panel/NoScale/Turn/RedPoint/Value")] public Text txt_Turn;

		[AutoUIInject("Panel/NoScale/BallNum")] public TextMeshProUGUI BallNum;
		[AutoUIInject("Panel/NoScale/RedPacketButtonElementView")] public RedPacketButtonElementView RedPacketButtonView;
		[AutoUIInject("Panel/NoScale/PassRedPacket")] public EventTriggerListener PassRedPacket;
		[AutoUIInject("Panel/NoScale/PassRedPacketView")] public GameObject PassRedPacketView;
		[AutoUIInject("Panel/NoScale/PassRedPacketView/GetRedPacket")] public EventTriggerListener GetRedPacket;
		[AutoUIInject("Panel/NoScale/PassRedPacketView/GoToAnswer")] public EventTriggerListener PassRedPacketGoToSnswer;

		[AutoUIInject("Panel/NoScale/StartBeginnerGuid")] public GameObject StartBeginnerGuid;

		[AutoUIInject("Panel/NoScale/MenuList/Menu")] public EventTriggerListener Menu;
		[AutoUIInject("Panel/NoScale/MenuList/GeXingHua")] public EventTriggerListener GeXingHua;
		[AutoUIInject("Panel/NoScale/MenuList/ChangeTable")] public EventTriggerListener ChangeTable;
		[AutoUIInject("Panel/NoScale/MenuList/Restart")] public EventTriggerListener Restart;
		[AutoUIInject("Panel/NoScale/MenuList/BG")] public GameObject BG;

		[AutoUIInject("Panel/NoScale/Phone")] public EventTriggerListener Phone;
		[AutoUIInject("Panel/NoScale/Phone/RedDot")] public GameObject PhoneRedDot;
		[AutoUIInject("Panel/NoScale/Phone/RedDot/Times")] public Text PhoneTimes;
		[AutoUIInject("Panel/NoScale/Back")] public EventTriggerListener backBtn;

		[AutoUIInject("Panel/NoScale/Plunder")] public EventTriggerListener Plunder;
		[AutoUIInject("Panel/NoScale/SignIn")] public EventTriggerListener SignIn;
		[AutoUIInject("Panel/NoScale/LevelRedPacket")] public GameObject LevelRedPacket;
		
		[AutoUIInject("Panel/NoScale/NewerRedCoin/FreeBtn")] public EventTriggerListener FreeBtn;
		[AutoUIInject("Panel/NoScale/NewerRedCoin/SignBtn")] public EventTriggerListener SignBtn;
		[AutoUIInject("Panel/NoScale/NewerRedCoin/WalletBtn")] public EventTriggerListener WalletBtn;
		[AutoUIInject("Panel/NoScale/NewerRedCoin/VideoBtn")] public EventTriggerListener VideoBtn;
		[AutoUIInject("Panel/NoScale/NewerRedCoin/LingHuaBtn")] public EventTriggerListener LingHuaBtn;

		[AutoUIInject("Panel/NoScale/NewerRedCoin/CashBtn")] public EventTriggerListener CashBtn;

		[AutoUIInject("Panel/NoScale/NewerRedCoin/FreeBtn/RemainNum/Text")] public LinkImageText FreeText;
		[AutoUIInject("Panel/NoScale/NewerRedCoin/VideoBtn/Text")] public LinkImageText VideoText;
		[AutoUIInject("Panel/NoScale/NewerRedCoin/Money/Value")] public LinkImageText NewerRedCoinMoney;

		[AutoUIInject("Panel/NoScale/NewerRedCoin/HeadBg/HeadMask/HeadIcon")] public Image HeadIcon;

		[AutoUIInject("Panel/NoScale/NewerRedCoin/Money/Value")] public LinkImageText MoneyValue;
		
		[AutoUIInject("Panel/NoScale/NewerRedCoin/FreeBtn/RedDot")] public GameObject FreeRedDot;
		[AutoUIInject("Panel/NoScale/NewerRedCoin/SignBtn/RedDot")] public GameObject SignRedDot;
		[AutoUIInject("Panel/NoScale/NewerRedCoin/WalletBtn/RedDot")] public GameObject WalletRedDot;
		[AutoUIInject("Panel/NoScale/NewerRedCoin/VideoBtn/RedDot")] public GameObject VideoRedDot;
		[AutoUIInject("Panel/NoScale/NewerRedCoin/LingHuaBtn/RedDot")] public GameObject LingHuaRedDot;
		[AutoUIInject("Panel/NoScale/NewerRedCoin/CashBtn/RedDot")] public GameObject CashRedDot;

		/// <summary>
		/// Step index of the rotating light, kept between 0 and 23; each step is 15 degrees.
		/// </summary>
		private int isShineRotate = 0;

		/// <summary>
		/// Starts false so the first TouchMenuList call opens the menu and the close sprite
		/// appears.
		/// </summary>
		private bool isMenuOpen = false;

		protected override void InitAfterShow()
		{
			base.InitAfterShow();
			
			// Set on every show, before the rest of the setup runs.
			ContextEntranceUtils.CanShellDestory = true;
		
			RedPacketButtonView.Init();
			// The button is drawn without its animation on show and only has its state refreshed.
			RedPacketButtonView.Refresh(new RedPacketButtonParameter()
			{
				IsCanPlayRedPacketAnimation = false,
				IsRefreshButton = true,
			});
			
			// The red-packet money label is left untouched when the manager singleton does not
			// exist yet.
			if (RedPacketManager.Instance != null)
			{
				SetRedPacketMoney(RedPacketManager.Instance.playerMoney);
			}
			RefreshPhone();
			SetLevelProgress();
			SetScore();
			SetBallNum();
			SetItem();
			SetTurnNum();
			SetBeginnerGuid(false);
			// A view hidden while SetPanelScale had shrunk it would otherwise come back at the
			// shrunk size, and NoScale is shown again to match full scale.
			Panel.transform.localScale = Vector2.one;
			GameObjectHelper.SetActiveSilent(NoScale, true);
			// Paired with StopCheckRedPackage in OnHide and RestartEvent, so the check runs only
			// while this screen is shown.
			Model.RestartCheckRedPackageTime();

			AllSDKManager.InitSDK();
			LightAni();
			// Runs after all the display setup above, so the elements it hides stay hidden even
			// though earlier calls refreshed them.
			HideNextVersionUI();
			// 新人红币
			InitNewerRedCoin();
			SetPrivateAgreement();
		}


		private void Update()
		{
			// 新人红币
			NewerRedCoinUpdate();
		}

		/// <summary>
		/// 需要隐藏的ui
		/// </summary>
		public void HideNextVersionUI()
		{
			// Either model flag alone is enough to hide the listed elements; this method never
			// reactivates them.
			bool isHide = Singleton<BallModel>.Instance.IsAllRedpcketHide || Singleton<BallModel>.Instance.IsNewHongbaonbi;
			if (isHide)
			{
				Phone.gameObject.SetActive(false);
				Turn.gameObject.SetActive(false);
				PassRedPacket.gameObject.SetActive(false);
				Plunder.gameObject.SetActive(false);
				SignIn.gameObject.SetActive(false);
				LevelRedPacket.gameObject.SetActive(false);

				RedPacketButtonView.Transform.gameObject.SetActive(false);
				MyRed.gameObject.SetActive(false);
			}
		}

		public void SetRedPacketMoney(float money)
		{
			RedPacketMoney.text = ManagerMediator.TextDict.GetString(TextDictType.Yuan, money);
		}

		/// <summary>
		/// 菜单列表
		/// </summary>
		public void TouchMenuList()
		{
			// Toggles the open state and then swaps the menu icon and shows or hides all five menu
			// entries with the same flag, so they always stay in step.
			isMenuOpen = !isMenuOpen;
			RSpriteLoader.SetSprite(Menu.GetComponent<Image>(), isMenuOpen ? SpriteId.MenuClose : SpriteId.Menu, false);
			
			GameObjectHelper.SetActiveSilent(Restart.gameObject, isMenuOpen);
			GameObjectHelper.SetActiveSilent(ChangeTable.gameObject, isMenuOpen);
			GameObjectHelper.SetActiveSilent(GeXingHua.gameObject, isMenuOpen);
            GameObjectHelper.SetActiveSilent(Setting.gameObject, isMenuOpen);
            GameObjectHelper.SetActiveSilent(BG, isMenuOpen);
        }

		public void RefreshPhone()
		{
			// The phone counter and its animation are updated only when the app is not the next
			// version; otherwise they keep their last state.
			if (ConfigManager.AppInfoConfig.IsNextVersion() == false)
			{
				bool isTodaySign = ManagerMediator.SystemTimeManager.IsToday(Singleton<ActivityModel>.Instance.phoneSignMs);
				// The day's sign-in counts as one extra chance; for example HaveChouJiangTimes 2
				// with no sign-in today shows "3", and after signing in it shows "2".
				PhoneTimes.text = (Singleton<ActivityModel>.Instance.HaveChouJiangTimes + (isTodaySign ? 0 : 1)).ToString();
				if (Singleton<ActivityModel>.Instance.HaveChouJiangTimes > 0 || isTodaySign == false)
				{
					Phone.GetComponent<Animation>().Play();
					GameObjectHelper.SetActiveSilent(PhoneRedDot, true);
				}
				else
				{
					Phone.GetComponent<Animation>().Stop();
					// Stopping the animation leaves the icon at whatever angle it had reached, so
					// the rotation is reset to zero by hand.
					Phone.transform.localRotation = Quaternion.Euler(0, 0, 0);
					GameObjectHelper.SetActiveSilent(PhoneRedDot, false);
				}
			}
		}
	
		private void SetPrivateAgreement()
		{
			// The agreement screen opens only for one exact package name and only until the role
			// record's HaveAgreement is true.
			if (NativeCodeGlobalInterface.GetPackageName().Equals("com.kx.ball2048.tx") && ManagerMediator.GameRecord.Role.HaveAgreement == false)
			{
				Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new CommandParam()
				{
					UIName = UIDefine.Name.PrivateAgreement
				});
			}
		}
		
		//主界面转动光线
		void LightAni()
		{
			// Runs every 0.1 seconds under the group name "LightMainAni", which OnHide uses to
			// stop it; 24 steps of 15 degrees give a full turn every 2.4 seconds.
			ManagerMediator.TaskQueueManager.LoopAction(() =>
			{
				RotateLight(isShineRotate * 15);
				isShineRotate++;
				// Wrapping at 24 keeps the angle in 0 to 345 degrees instead of letting it grow
				// without bound.
				if (isShineRotate >= 24)
				{//360度
					isShineRotate = 0;
				}
			}, 0.1f, false, "LightMainAni");
		}

		void RotateLight(float angle)
		{
			Light.localEulerAngles = new Vector3(0, 0, angle);
		}

		void ShowBanner()
		{
			LogManager.LogWarning("show banner");
			// A banner that is already loaded is shown again; otherwise a load is requested and
			// nothing is shown on this call.
			if (IdiomSDKManager.readyBannerAd())
			{
				IdiomSDKManager.reshowBannerAd();
			}else
			{
				LoadBanner();
			}
		}

		/// <summary>
		/// scale为1时界面从0.7放大到1，否则从1缩放到scale
		/// </summary>
		/// <param name="scale"></param>
		public void SetPanelScale(float scale = 1)
		{
			// The start size depends on the target: for example SetPanelScale() tweens from 0.7 to
			// 1, and SetPanelScale(0.8f) tweens from 1 down to 0.8.
			float scaleValue = scale == 1 ? 0.7f : 1;
			PanelTween.ActingType = ActingType.Scale;
			PanelTween.TweenData.Time = 0.5f;
			PanelTween.TweenData.From = new Vector2(scaleValue, scaleValue);
			PanelTween.TweenData.To = new Vector2(scale, scale);
			PanelTween.TweenData.LoopType = LoopType.Yoyo;
			PanelTween.TweenData.DoTweenType = Ease.OutSine;
			PanelTween.PerformActing();
			// NoScale is shown only at full scale, so its contents are hidden whenever the panel
			// is shrunk.
			GameObjectHelper.SetActiveSilent(NoScale, scale == 1);
		}

		public void SetBeginnerGuid(bool isShow)
		{
			GameObjectHelper.SetActiveSilent(StartBeginnerGuid, isShow);
		}

		public void SetBallNum()
		{
			// Shows the free ball slots; for example a limit of 50 with 12 balls in BallDatas
			// shows 38 in the Multiply text format.
			BallNum.text = ManagerMediator.TextDict.GetString(TextDictType.Multiply, Model.BallNumsLimit - Model.BallDatas.Count);
		}

		public void SetItem()
		{
			Gold.text = Model.Gold.ToString();
			// For each item either the video icon or the count is visible, never both: the count
			// shows above zero and the video icon at zero or below.
			GameObjectHelper.SetActiveSilent(BoomVideo, Model.Boom <= 0);
			GameObjectHelper.SetActiveSilent(BoomNum, Model.Boom > 0);
			BoomNumValue.text = Model.Boom.ToString();

			GameObjectHelper.SetActiveSilent(ColorBallVideo, Model.ColorBall <= 0);
			GameObjectHelper.SetActiveSilent(ColorBallNum, Model.ColorBall > 0);
			ColorBallNumValue.text = Model.ColorBall.ToString();
		}

		public void SetLevelProgress()
		{
			// The fill is the fraction of the level's experience gained; for example Progress 30
			// of GetLevelBallExp 120 gives 0.25.
			float p = Model.Progress / (float)Model.GetLevelBallExp();
			Fill.fillAmount = p;
			int level = Model.Level;
			CurrentLevel.text = level.ToString();
			// The next level is always shown as the current level plus one.
			NextLevel.text = ( level + 1 ).ToString();
		}

		public void SetScore()
		{
			CurrentScore.text = Model.CurrentScore.ToString();
			HighScore.text = Model.HighScore.ToString();
		}

		public void SetPanelState(bool isShow){
			GameObjectHelper.SetActiveSilent(Panel, isShow);
		}

		protected override void OnHide()
		{
			// Both tasks started in InitAfterShow are stopped here; the light loop is stopped by
			// its group name.
			Model.StopCheckRedPackage();
			ManagerMediator.TaskQueueManager.StopGroup("LightMainAni");
		}


		void LoadBanner()
		{
			IdiomSDKManager.loadBannerAd();
		}

		public void PassRedPacketEvent(bool isShow)
		{
			GameObjectHelper.SetActiveSilent(PassRedPacketView, isShow);
		}

		public void MyRedPacketEvent()
		{
			Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new CommandParam()
			{
				UIName = UIDefine.Name.RedPacketTiXian
			});
		}

		/// <summary>
		/// 炸弹事件
		/// </summary>
		public void BoomBallEvent()
		{
			// Stock is spent first: AddItem updates the model, SetItem redraws the counts and the
			// bomb is used with no video.
			if(Model.Boom > 0)
			{
				Model.AddItem(4, -1, -1);
				SetItem();
				UseBoom();
				return;
			}

			// On the Android next version the reward is granted at once without a video.
			if (ConfigManager.AppInfoConfig.IsAndroidNextVersion())
			{
				BoomBallShowVideoSuccess();
				return;
			}

			// With no video ready, the handler only asks for a reload, and the player has to press
			// again once it is loaded.
			if (IdiomSDKManager.isVideoReady(true))
			{
				IdiomSDKManager.ShowVideo(BoomBallShowVideoSuccess, ShowVideoFail, "", "");
			}
			else
			{
				IdiomSDKManager.reloadVideo();
			}
		}

		/// <summary>
		/// Called directly or as the video success callback; it reports the reward before using the
		/// bomb.
		/// </summary>
		public void BoomBallShowVideoSuccess()
		{
			AllSDKManager.RewardReport("rewardSuccess", "useBomb");

			UseBoom();
		}

		private void UseBoom()
		{
			// The game side listens for "usebombball" through NResponder; the event name must
			// match that listener.
			Singleton<NResponder>.Instance.dispatchEvent("usebombball", null);

			NewerRedCoinMessage.Instance.SendUseBomb();
        }

		/// <summary>
		/// 变色球事件
		/// </summary>
		public void ColorBallEvent()
		{
			// Same order as BoomBallEvent: spend stock, then grant directly on the Android next
			// version, then try a rewarded video.
			if (Model.ColorBall > 0)
			{
				Model.AddItem(3, -1, -1);
				SetItem();
				UseColorBall();
			}
			else
			{
				if (ConfigManager.AppInfoConfig.IsAndroidNextVersion())
				{
					ColorBallShowVideoSuccess();
					return;
				}

				if (IdiomSDKManager.isVideoReady(true))
				{
					IdiomSDKManager.ShowVideo(ColorBallShowVideoSuccess, ShowVideoFail, "", "");
				}else
				{
					IdiomSDKManager.reloadVideo();
				}
			}
		}
		
		/// <summary> 看完视频获得变色球反馈事件 </summary>
		public void ColorBallShowVideoSuccess()
		{
			// Only the video path increments TotalAdsWatched; the direct Android grant also comes
			// through here.
			Singleton<com.bribevex.Activity.ImportedActivityModel>.Instance.gameDetailData.TotalAdsWatched++;

			AllSDKManager.RewardReport("rewardSuccess", "useColorBall");

			UseColorBall();
		}

		private void UseColorBall()
		{
			// The game side listens for "usecolorball" through NResponder.
			Singleton<NResponder>.Instance.dispatchEvent("usecolorball", null);

			NewerRedCoinMessage.Instance.SendUseBomb();
		}

		public void ShowVideoFail()
		{

		}
		
		/// <summary> 重玩事件 </summary>
		public void RestartEvent()
		{
			// The red-packet check is stopped before the restart screen opens, and InitAfterShow
			// restarts it on the next show.
			Model.StopCheckRedPackage();
			ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
			Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new CommandParam()
			{
				UIName = UIDefine.Name.BallRestart
			});
		}

		public void SetTurnNum()
		{
			// At zero only the red point is hidden; the count text keeps its old value but is not
			// visible.
			if (Model.RemainTimesTurntable > 0)
			{
				txt_Turn.text = Model.RemainTimesTurntable.ToString();
				RedPoint.SetActive(true);
			}
			else
			{
				RedPoint.SetActive(false);
			}
		}
		
		public void GotoLevelEvent()
		{
		}

		/// <summary>
		/// 新人红币
		/// </summary>
		
		// 初始化
		public void InitNewerRedCoin() {
			// Both timers restart from zero each time the screen is shown, so time spent on other
			// screens does not count towards the next popup.
			Singleton<NewerRedCoinModel>.Instance.curTime = 0;
			Singleton<NewerRedCoinModel>.Instance.curOnlineTime = 0;
			// 关闭领取红币界面
			Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.GetRedCoin);
			// 更新红币数值
			SetNewerRedCoinMoney(Singleton<NewerRedCoinModel>.Instance.playerInfo.longData.redPackCoin);
			// 更新可领取视频领取次数
			RefreshVideoNum(Singleton<NewerRedCoinModel>.Instance.GetVideoRecRedNum());
			// 更新可领取免费领次数
			RefreshFreeNum(Singleton<NewerRedCoinModel>.Instance.GetFreeRecRedNum());

			// 更新免费领取红点状态
			RefreshFreeRedDot();
			// 更新视频领取红点状态
			RefreshVideoRedDot();
			// 更新提现红点
			RefreshTiXianRedDot();
			// 更新钱包红点
			RefreshWalletRedDot();
			// 更新签到红点
			RefreshSignRedDot();
		}

		// 每帧更新检查
		public void NewerRedCoinUpdate()
		{
			// Both timers grow by the frame time, so their periods are in seconds of real play
			// time on this screen.
			Singleton<NewerRedCoinModel>.Instance.curTime += Time.deltaTime;
			Singleton<NewerRedCoinModel>.Instance.curOnlineTime += Time.deltaTime;
			// 可领取视频领取倒计时
			if (Singleton<NewerRedCoinModel>.Instance.curTime >= ConfigManager.AppInfoConfig.GetOpenRedCoinTime()) 
			{
				// The timer is reset whether or not the popup opens, and any time beyond the
				// threshold is dropped; for example with a 60-second threshold a frame that
				// reaches 60.02 restarts at 0.
				Singleton<NewerRedCoinModel>.Instance.curTime = 0;
				// A claim is added only when the red-coin view is enabled,
				// IdiomSDKManager.IsAllNotHave is false and the main UI is on top.
				if (Singleton<NewerRedCoinModel>.Instance.isShowRedCoinView && !IdiomSDKManager.IsAllNotHave() && Singleton<NewerRedCoinModel>.Instance.IsTopUIMain())
				{
					Singleton<NewerRedCoinModel>.Instance.AddVideoRecRedNum(1);
                    RefreshVideoNum(Singleton<NewerRedCoinModel>.Instance.GetVideoRecRedNum());
                    // 弹出红币领取
                    Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new CommandParam
					{
						UIName = UIDefine.Name.GetRedCoin,
						ShowParams = new object[] { Singleton<NewerRedCoinModel>.Instance.videoRecRedMoneyList[UnityEngine.Random.Range(0, Singleton<NewerRedCoinModel>.Instance.videoRecRedMoneyList.Count)], 3 },
                    });
				}
				// Saved at every threshold crossing, including when no claim was added.
				Singleton<NewerRedCoinModel>.Instance.SaveBaseInfo();
			}
			// 在线时长条计时
			if (Singleton<NewerRedCoinModel>.Instance.curOnlineTime >= 1f 
				&& Singleton<NewerRedCoinModel>.Instance.isWorkTimeCountDown)
			{
				Singleton<NewerRedCoinModel>.Instance.curOnlineTime = 0;
				Singleton<NewerRedCoinModel>.Instance.AddOnlineTime();
			} 
		}

		/// <summary>
		/// 提现按钮事件
		/// </summary>
		public void CashBtnEvent()
		{
			ManagerMediator.AudioManager.PlayAudio(AudioId.Button);

			// The message is sent before the withdrawal screen opens.
			NewerRedCoinMessage.Instance.SendLegalMoney();

			Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new CommandParam()
			{
				UIName = UIDefine.Name.TiXian
			});
		}
		/// <summary>
		/// 签到按钮事件
		/// </summary>
		public void SignBtnEvent()
		{
			ManagerMediator.AudioManager.PlayAudio(AudioId.Button);

			Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new CommandParam()
			{
				UIName = UIDefine.Name.SevenDaySign
			});
		}
		/// <summary>
		/// 钱包按钮事件
		/// </summary>
		public void WalletBtnEvent()
		{
			ManagerMediator.AudioManager.PlayAudio(AudioId.Button);

			Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new CommandParam()
			{
				UIName = UIDefine.Name.Wallet
			});
		}
		/// <summary>
		/// 看视频按钮事件
		/// </summary>
		public void VideoBtnEvent()
		{
			ManagerMediator.AudioManager.PlayAudio(AudioId.Button);

			// With no video claims left, only a prompt is shown and no popup opens.
			if (Singleton<NewerRedCoinModel>.Instance.GetVideoRecRedNum() <= 0)
			{
				Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("没有红包可领取");
				return;
			}
			Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new CommandParam
			{
				UIName = UIDefine.Name.GetRedCoin,
				ShowParams = new object[] { Singleton<NewerRedCoinModel>.Instance.videoRecRedMoneyList[UnityEngine.Random.Range(0, Singleton<NewerRedCoinModel>.Instance.videoRecRedMoneyList.Count)], 3 },
			});
		}
		/// <summary>
		/// 灵换按钮事件
		/// </summary>
		public void LingHuaBtnEvent()
		{
			ManagerMediator.AudioManager.PlayAudio(AudioId.Button);

			// The player ID from NewerRedCoinModel is passed to the external wall, and the open is
			// reported with "mainview" as its source.
			AllSDKManager.OpenIBX(Singleton<NewerRedCoinModel>.Instance.GetPlayerID());
			AllSDKManager.OpenTaskWallReport("mainview");
		}
		/// <summary>
		/// 免费领取按钮事件
		/// </summary>
		public void FreeBtnEvent()
		{
			ManagerMediator.AudioManager.PlayAudio(AudioId.Button);

            // With no free claims left, only a prompt is shown.
            if (Singleton<NewerRedCoinModel>.Instance.GetFreeRecRedNum() <= 0)
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("今天次数已用完");
                return;
            }
			Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new CommandParam
			{
				UIName = UIDefine.Name.GetRedCoin,
				ShowParams = new object[] { Singleton<NewerRedCoinModel>.Instance.freeRecRedMoneyList[UnityEngine.Random.Range(0, Singleton<NewerRedCoinModel>.Instance.freeRecRedMoneyList.Count)], 2 },
			});
		}

		/// <summary>
		/// 刷新红币数值
		/// </summary>
		/// <param name="_num"></param>
		public void SetNewerRedCoinMoney(long _num) {
			NewerRedCoinMoney.text = _num.ToString();
		}
        
        /// <summary>
        /// 刷新免费领取次数
        /// </summary>
        /// <param name="_num"></param>
        public void RefreshFreeNum(int _num)
        {
            // The count is placed into a fixed template string, so a value of 0 is shown too.
            FreeText.text = string.Format("剩余{0}次", _num);
        }
        
        /// <summary>
        /// 刷新视频领取次数
        /// </summary>
        /// <param name="_num"></param>
        public void RefreshVideoNum(int _num)
        {
            VideoText.text = string.Format("x{0}", _num);
        }
        // 刷新签到按钮红点
        public void RefreshSignRedDot(){
			// Like the wallet and withdrawal dots below, the visibility comes straight from a
			// state getter on NewerRedCoinModel.
			GameObjectHelper.SetActiveSilent(SignRedDot, Singleton<NewerRedCoinModel>.Instance.GetSignRedDotState());
		}
		// 刷新钱包按钮红点
		public void RefreshWalletRedDot()
        {
			GameObjectHelper.SetActiveSilent(WalletRedDot, Singleton<NewerRedCoinModel>.Instance.GetWalletRedDotState());
		}

		// 刷新提现按钮红点
		public void RefreshTiXianRedDot()
        {
			GameObjectHelper.SetActiveSilent(CashRedDot, Singleton<NewerRedCoinModel>.Instance.GetTiXianRedDotState());
		}
		// 刷新免费领取红点
		public void RefreshFreeRedDot()
        {
			// The free and video dots depend only on the remaining claim counts, so they must be
			// refreshed whenever those counts change.
			GameObjectHelper.SetActiveSilent(FreeRedDot, Singleton<NewerRedCoinModel>.Instance.GetFreeRecRedNum() > 0);
		}

		// 刷新视频领取红点
		public void RefreshVideoRedDot()
        {
			GameObjectHelper.SetActiveSilent(VideoRedDot, Singleton<NewerRedCoinModel>.Instance.GetVideoRecRedNum() > 0);
		}

	}
}
