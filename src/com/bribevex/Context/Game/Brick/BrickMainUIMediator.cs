/*
 * Connects the brick main screen view to the game's signals and maps each of its buttons to an
 * action. OnRegister subscribes view refresh methods to the brick view signals and to the newer
 * red-coin signals. It then fills ViewEventTriggerActions with one handler per button before
 * calling the base registration. OnRemove removes the same listeners and clears the map. Several
 * button handlers stop the model's red-packet check before opening another screen. The back button
 * clears the scene managers and switches to the main game scene, then closes this screen once the
 * new scene has loaded.
 */
using System;
using System.Collections.Generic;
using com.bribevex.Common;
using strange.extensions.mediation.impl;
using com.bribevex.SDK.UI;
using com.bribevex.Context.UI;
using static com.bribevex.Context.UI.OpenUICommand;
using strange.extensions.signal.impl;
using UnityEngine.SceneManagement;
using UnityEngine;
using com.bribevex.Context.Game.NewerRedCoin;
using com.bribevex.Context.Game.Ball;
using com.bribevex.SDK.RedPacket;
using com.bribevex.ChannelSDK;

namespace com.bribevex.Context.Game.Brick
{
	public class BrickMainUIMediator : BrickBaseUIMediator
	{
		[Inject]
		public BrickMainUIView View { get; set; }

		/// <summary>
		/// Each AddListener here has a matching RemoveListener in OnRemove; if a removal were left
		/// out, the signal would keep calling into a view that is gone.
		/// </summary>
		public override void OnRegister()
		{
			View.OnClickSignal.AddListener(OnClick);
			// Removal works because method-group delegates with the same target and method compare
			// equal in C#, so OnRemove can pass View.X again instead of keeping the delegates it
			// added.
			SignalManager.ViewSignalManager.BallMainUIRedPacketRefreshSignal.AddListener(View.RedPacketButtonView.Refresh);
			SignalManager.ViewSignalManager.BallSetPanelStateSignal.AddListener(View.SetPanelState);
			SignalManager.ViewSignalManager.BallSetPanelProgressSignal.AddListener(View.SetLevelProgress);
			SignalManager.ViewSignalManager.BallSetPanelScoreSignal.AddListener(View.SetScore);
			SignalManager.ViewSignalManager.BallSetPanelBallNumSignal.AddListener(View.SetBallNum);
			SignalManager.ViewSignalManager.BallSetPanelCoinSignal.AddListener(View.SetItem); 
			SignalManager.ViewSignalManager.BallSetPanelBeginnerGuidSignal.AddListener(View.SetBeginnerGuid); 
			SignalManager.ViewSignalManager.BallSetPanelShowStatusSignal.AddListener(View.SetPanelShowStatus); 
			SignalManager.ViewSignalManager.CommboGoldSignal.AddListener(View.CommboGold); 
			SignalManager.ViewSignalManager.BrickRedPackGainSignal.AddListener(View.SetMoneyNum);
			SignalManager.ViewSignalManager.TurnTableSignal.AddListener (View.SetTurnNum);
			SignalManager.ViewSignalManager.PhoneRewardSignal.AddListener (View.RefreshPhone);
			SignalManager.ViewSignalManager.BrickSetRestartButtonSignalSignal.AddListener(View.SetReStartButtonRaycast);
			Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.TowerMainRedPacketMoneySignal.AddListener(View.SetNewerRedCoinMoney); 
			Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshSignRedDotSignal.AddListener(View.RefreshSignRedDot);
			Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshWalletRedDotSignal.AddListener(View.RefreshWalletRedDot);
			Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshTiXianRedDotSignal.AddListener(View.RefreshTiXianRedDot);
			Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshFreeRedDotSignal.AddListener(View.RefreshFreeRedDot);
			Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshVideoRedDotSignal.AddListener(View.RefreshVideoRedDot);
			Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshFreeRecRedSignal.AddListener(View.RefreshFreeNum);
			Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshVideoRecRedSignal.AddListener(View.RefreshVideoNum);
			// The keys are the view's button listeners. Some entries play the button sound
			// themselves, and others leave it to the view method they call.
			ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>{
				{View.CashBtn,delegate{ View.CashBtnEvent();}},
				{View.SignBtn,delegate{ View.SignBtnEvent();}},
				{View.FreeBtn,delegate{ View.FreeBtnEvent();}},
				{View.WalletBtn,delegate{ View.WalletBtnEvent();}},
				{View.VideoBtn,delegate{ View.VideoBtnEvent();}},
				{View.LingHuaBtn,delegate{ View.LingHuaBtnEvent();}},
				{
					View.PassRedPacket,delegate()
					{
						ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
						// The two pass buttons share PassRedPacketEvent and differ only in its
						// flag: true here, false for PassRedPacketGoToSnswer.
						View.PassRedPacketEvent(true);
					}
				},
				{
					View.PassRedPacketGoToSnswer,delegate()
					{
						ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
						View.PassRedPacketEvent(false);
					}
				},
				{
					View.GetRedPacket,delegate()
					{
						ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
						// This button grants nothing; it only shows the prompt text stored under
						// TextDictType.DontPassAllLevel.
						UISignalManager.ShowPromptSignal.Dispatch(ManagerMediator.TextDict.GetString(TextDictType.DontPassAllLevel));
					}
				},
				{
					View.Menu,delegate(){View.TouchMenuList(); }
				},
				{
					View.GeXingHua,delegate()
					{
						ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
						// The red-packet check is stopped before another screen opens. Other
						// screens restart it, as the level-up view does with
						// RestartCheckRedPackageTime.
						Model.StopCheckRedPackage();
						UISignalManager.OpenUISignal.Dispatch(new CommandParam{UIName = UIDefine.Name.BrickGeXingHua});
					}
				},
				{
					View.Restart,delegate()
					{
						View.RestartEvent();
					}
				},
				{
					View.ColorBall,delegate()
					{
						ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
						View.ColorBallEvent();
					}
				},
				{
					View.Turn,delegate()
					{
						ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
						Model.StopCheckRedPackage();
						UISignalManager.OpenUISignal.Dispatch(new CommandParam{UIName = UIDefine.Name.Turntable});
					}
				},
				{
					View.Plunder,delegate()
					{
						ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                        Model.StopCheckRedPackage();
						UISignalManager.OpenUISignal.Dispatch(new CommandParam{UIName = UIDefine.Name.RedPacketPlunderMain});
					}
				},
				{
					View.SignIn,delegate()
					{
						ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
						Model.StopCheckRedPackage();
						UISignalManager.OpenUISignal.Dispatch(new CommandParam{UIName = UIDefine.Name.SignIn});
					}
				},
				{
					View.Phone,delegate()
					{
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
						Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch
							(new CommandParam{UIName = UIDefine.Name.ChipMain });
					}
				},
				{
					View.ChangeTable,delegate()
					{
						// When the model does not allow a table change, the tap is ignored
						// completely, including the click sound.
						if (!View.Model.bCanChangeTable)
						{
							return;
						}
						ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
						// The main panel is hidden before the table screen opens, matching what
						// the level-up view does through BallSetPanelShowStatusSignal.
						View.SetPanelShowStatus(false);
						Model.StopCheckRedPackage();
						UISignalManager.OpenUISignal.Dispatch(new CommandParam{UIName = UIDefine.Name.BrickTable});
					}
				},
				{
					View.Setting,delegate()
					{
						ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
						UISignalManager.OpenUISignal.Dispatch(new CommandParam{UIName = UIDefine.Name.Setting});
					}
				},
				{
					View.Boom,delegate()
					{
						ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
						View.BoomBallEvent();
					}
				},
				{
					View.GotoLevel,delegate()
					{
						View.GotoLevelEvent();
					}
				},
				{
					View.btn_Money,delegate()
					{
						ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
						UISignalManager.OpenUISignal.Dispatch(new CommandParam{UIName = UIDefine.Name.RedPacketTiXian });
					}
				},
				{
					View.BackBtn,delegate()
					{
						ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
						// Subscribed before LoadScene so the handler is in place when loading
						// completes. LoadScene finishes on a later frame, so the cleanup and the
						// MainGame open below run before HideBrickMainView fires.
						SceneManager.sceneLoaded += HideBrickMainView;
						// The actors, effects and prefab pools of the brick scene are released
						// before the scene is replaced.
						ResetForNewScene();
						SceneManager.LoadScene("MainGameScene");
						Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch
							(new CommandParam{UIName = UIDefine.Name.MainGame});
					}
				},
			};
			
			base.OnRegister();
		}

		/// <summary>
		/// Runs once for each back press: after closing BrickMain it removes itself, so later scene
		/// loads do not close the screen again.
		/// </summary>
		private void HideBrickMainView(UnityEngine.SceneManagement.Scene scene, LoadSceneMode loadSceneMode)
		{
			Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.BrickMain);
			SceneManager.sceneLoaded -= HideBrickMainView;
		}

		private void ResetForNewScene()
		{
			// UIDynamicEffectManager is skipped when it is absent; the other managers are cleared
			// or destroyed in this fixed order.
			if (ManagerMediator.UIDynamicEffectManager != null)
			{
				ManagerMediator.UIDynamicEffectManager.Clear();
			}
            						ManagerMediator.DynamicSceneManager.Clear();
			ManagerMediator.ActorObjectManager.Destroy();
			ManagerMediator.EffectManager.Clear();
			ManagerMediator.PrefabPoolManager.DeleteAllPrefabPools();
		}

		/// <summary>
		/// base.OnRemove runs before the listeners are removed, whereas OnRegister calls its base
		/// last. Setting the map to null drops the closures, which capture this mediator through
		/// View.
		/// </summary>
		public override void OnRemove()
		{
			base.OnRemove();
			View.OnClickSignal.RemoveListener(OnClick);
			SignalManager.ViewSignalManager.BallMainUIRedPacketRefreshSignal.RemoveListener(View.RedPacketButtonView.Refresh);
			SignalManager.ViewSignalManager.BallSetPanelStateSignal.RemoveListener(View.SetPanelState);
			SignalManager.ViewSignalManager.BallSetPanelProgressSignal.RemoveListener(View.SetLevelProgress);
			SignalManager.ViewSignalManager.BallSetPanelScoreSignal.RemoveListener(View.SetScore);
			SignalManager.ViewSignalManager.BallSetPanelBallNumSignal.RemoveListener(View.SetBallNum);
			SignalManager.ViewSignalManager.BallSetPanelCoinSignal.RemoveListener(View.SetItem); 
			SignalManager.ViewSignalManager.BallSetPanelBeginnerGuidSignal.RemoveListener(View.SetBeginnerGuid); 
			SignalManager.ViewSignalManager.BallSetPanelShowStatusSignal.RemoveListener(View.SetPanelShowStatus); 
			SignalManager.ViewSignalManager.BrickRedPackGainSignal.RemoveListener(View.SetMoneyNum);
			SignalManager.ViewSignalManager.TurnTableSignal.RemoveListener (View.SetTurnNum);
			SignalManager.ViewSignalManager.PhoneRewardSignal.RemoveListener(View.RefreshPhone);
			SignalManager.ViewSignalManager.CommboGoldSignal.RemoveListener(View.CommboGold); 
			SignalManager.ViewSignalManager.BrickSetRestartButtonSignalSignal.RemoveListener(View.SetReStartButtonRaycast);
			Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.TowerMainRedPacketMoneySignal.RemoveListener(View.SetNewerRedCoinMoney); 
			Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshSignRedDotSignal.RemoveListener(View.RefreshSignRedDot);
			Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshWalletRedDotSignal.RemoveListener(View.RefreshWalletRedDot);
			Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshTiXianRedDotSignal.RemoveListener(View.RefreshTiXianRedDot);
			Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshFreeRedDotSignal.RemoveListener(View.RefreshFreeRedDot);
			Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshVideoRedDotSignal.RemoveListener(View.RefreshVideoRedDot);
			Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshFreeRecRedSignal.RemoveListener(View.RefreshFreeNum);
			Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshVideoRecRedSignal.RemoveListener(View.RefreshVideoNum);
			ViewEventTriggerActions = null;
		}

		/// <summary>
		/// View is set by property injection after construction, so the constructor does nothing.
		/// </summary>
		public BrickMainUIMediator()
		{
		}
	}
}
