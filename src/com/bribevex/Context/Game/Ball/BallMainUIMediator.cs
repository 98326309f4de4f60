/*
 * Connects the ball game's main UI view to the game's signal channels and turns its button taps
 * into actions. OnRegister subscribes view methods to signals from the injected SignalManager and
 * from the NewerRedCoinSignalManager singleton. It then fills ViewEventTriggerActions, mapping
 * each button listener to a handler, before calling the base registration. OnRemove runs the base
 * removal first, then detaches the same listeners and drops the map. The back button takes the
 * longest path: it resets shared managers, leaves the game, loads the main scene and closes this
 * UI once that scene has loaded.
 */
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using com.bribevex.Context.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.injector.api;
using com.bribevex.Context.Game.NewerRedCoin;
using com.bribevex.Context.Game.RedPacketPlunder;
using com.bribevex.Context.Game3D.responder;

namespace com.bribevex.Context.Game.Ball
{
    /// <summary>
    /// Mediator for BallMainUIView that routes external signals into view setters and view button
    /// taps into UI, audio and scene actions.
    /// </summary>
    public class BallMainUIMediator : BallBaseUIMediator
    {
        /// <summary>
        /// Filled by the injector before OnRegister runs, so every registration below can
        /// dereference View directly.
        /// </summary>
        [Inject]
        public BallMainUIView View { get; set; }

        /// <summary>
        /// Subscribes all view updaters, builds the button-to-action map, and only then hands off
        /// to the base registration.
        /// </summary>
        public override void OnRegister()
        {
            // Each AddListener in this method has a matching RemoveListener in OnRemove. A
            // listener added here without its removal would keep this view subscribed after the
            // mediator is removed.
            View.OnClickSignal.AddListener(OnClick);
            SignalManager.ViewSignalManager.BallMainUIRedPacketRefreshSignal.AddListener(View.RedPacketButtonView.Refresh);
            SignalManager.ViewSignalManager.BallSetPanelStateSignal.AddListener(View.SetPanelState);
            SignalManager.ViewSignalManager.BallSetPanelProgressSignal.AddListener(View.SetLevelProgress);
            SignalManager.ViewSignalManager.BallSetPanelScoreSignal.AddListener(View.SetScore);
            SignalManager.ViewSignalManager.BallSetPanelBallNumSignal.AddListener(View.SetBallNum);
            SignalManager.ViewSignalManager.BallSetPanelCoinSignal.AddListener(View.SetItem);
            SignalManager.ViewSignalManager.BallSetPanelBeginnerGuidSignal.AddListener(View.SetBeginnerGuid);
            SignalManager.ViewSignalManager.BallSetPanelScaleSignal.AddListener(View.SetPanelScale);
            SignalManager.ViewSignalManager.BallRefreshPhoneSignal.AddListener(View.RefreshPhone);
            SignalManager.ViewSignalManager.IdiomMainRedPacketMoneySignal.AddListener(View.SetRedPacketMoney);
            SignalManager.ViewSignalManager.TurnTableSignal.AddListener(View.SetTurnNum);
            // These red-coin signals come from the NewerRedCoinSignalManager singleton's view
            // channel, not from the injected SignalManager used above.
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.TowerMainRedPacketMoneySignal.AddListener(View.SetNewerRedCoinMoney);
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshSignRedDotSignal.AddListener(View.RefreshSignRedDot);
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshWalletRedDotSignal.AddListener(View.RefreshWalletRedDot);
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshTiXianRedDotSignal.AddListener(View.RefreshTiXianRedDot);
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshFreeRedDotSignal.AddListener(View.RefreshFreeRedDot);
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshVideoRedDotSignal.AddListener(View.RefreshVideoRedDot);
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshFreeRecRedSignal.AddListener(View.RefreshFreeNum);
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshVideoRecRedSignal.AddListener(View.RefreshVideoNum);
            // Keys are the view's trigger listeners and must all be distinct and non-null. The
            // collection initializer calls Dictionary.Add, which throws on a duplicate or null
            // key, so two View fields pointing at the same listener would abort registration here.
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>()
            {
                {View.CashBtn,()=>View.CashBtnEvent() },
                {View.SignBtn,()=>View.SignBtnEvent() },
                {View.FreeBtn,()=>View.FreeBtnEvent() },
                {View.WalletBtn,()=>View.WalletBtnEvent() },
                {View.VideoBtn,()=>View.VideoBtnEvent() },
                {View.LingHuaBtn,()=>View.LingHuaBtnEvent() },
                {View.MyRed,()=>
                    {
                        // Plays the button sound first, then asks the UI layer to open the money
                        // screen.
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                        UISignalManager.OpenUISignal.Dispatch(new OpenUICommand.CommandParam() { UIName = UIDefine.Name.MoneyMain});
                    }
                },
                {
                    View.SignIn, ()=>
                    {
                        // Opens the sign-in screen through the UISignalManager singleton directly
                        // and plays no button sound, unlike most other entries.
                        Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam() { UIName = UIDefine.Name.SignIn });
                    }
                },

                {View.PassRedPacket,()=> { ManagerMediator.AudioManager.PlayAudio(AudioId.Button);  View.PassRedPacketEvent(true); }},
                {View.PassRedPacketGoToSnswer,()=> { ManagerMediator.AudioManager.PlayAudio(AudioId.Button); View.PassRedPacketEvent(false); }},
                {View.GetRedPacket,()=> { ManagerMediator.AudioManager.PlayAudio(AudioId.Button); UISignalManager.ShowPromptSignal.Dispatch(ManagerMediator.TextDict.GetString(TextDictType.DontPassAllLevel)); }},
                {View.GeXingHua,()=>
                    {
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                        // Red package checking is stopped before the personalization screen opens
                        // over this view.
                        Model.StopCheckRedPackage();
                        UISignalManager.OpenUISignal.Dispatch(new OpenUICommand.CommandParam() { UIName = UIDefine.Name.BallGeXingHua});
                    }
                },
                {View.ColorBall,()=> { ManagerMediator.AudioManager.PlayAudio(AudioId.Button); View.ColorBallEvent();} },
                {View.Turn,()=>
                    {
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                        UISignalManager.OpenUISignal.Dispatch(new OpenUICommand.CommandParam() { UIName = UIDefine.Name.Turntable});
                    }
                },
                {View.ChangeTable,()=>
                    {
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                        // The camera event payload is a one-element ArrayList holding the float
                        // 10f, passed as the argument list for the "upcamera" event.
                        ArrayList Changetableparma = new ArrayList();
                        Changetableparma.Add(10f);
                        Singleton<NResponder>.Instance.dispatchEvent("upcamera", Changetableparma);
                        // Shrinks this panel to 0.7 scale and stops red package checking before
                        // the table screen is opened on top.
                        View.SetPanelScale(0.7f);
                        Model.StopCheckRedPackage();
                        UISignalManager.OpenUISignal.Dispatch(new OpenUICommand.CommandParam() { UIName = UIDefine.Name.BallTable});
                    }
                },
                {View.Boom,()=> { ManagerMediator.AudioManager.PlayAudio(AudioId.Button);View.BoomBallEvent();} },
                {View.Setting,()=>
                    {
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                        UISignalManager.OpenUISignal.Dispatch(new OpenUICommand.CommandParam() { UIName = UIDefine.Name.Setting});
                    }
                },
                {View.Restart,()=> { View.RestartEvent();} },
                {View.Menu,()=> { View.TouchMenuList();} },
                {View.Phone, ()=>
                {
                    ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                    Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam() { UIName = UIDefine.Name.ChipMain });
                }},
                {
                    View.backBtn, ()=>
                    {
                        // Plays the button sound, then leaves the game in a fixed order.
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                        // Shared managers are cleared before the scene changes, so pooled prefabs,
                        // actors and effects from the ball game do not carry into the main scene.
                        ResetForNewScene();
                        Singleton<NResponder>.Instance.dispatchEvent("exitgame", null);
                        // A non-additive LoadScene finishes on a later frame, so the sceneLoaded
                        // handler attached right after it still catches this load.
                        UnityEngine.SceneManagement.SceneManager.LoadScene("MainGameScene");
                        UnityEngine.SceneManagement.SceneManager.sceneLoaded += HideBallMainView;
                        // The main game UI is requested immediately, before the new scene has
                        // finished loading. This view is closed later, from HideBallMainView.
                        Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam() { UIName = UIDefine.Name.MainGame });
                    }
                },
                {
                    View.Plunder, () =>
                    {
                        // Every tap plays the sound and opens the plunder screen. A red packet
                        // check runs first only in one case.
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Button);

                        // The check runs only when the pool amount is exactly 0 and the red packet
                        // manager reports no red cash. For example, an amount of 0.5 skips the
                        // check.
                        if (Singleton<RedPacketPlunderModel>.Instance.CurPoolAmount == 0f
                            && !SDK.RedPacket.RedPacketManager.Instance.isHaveRedCash)
                        {
                            SDK.RedPacket.RedPacketManager.Instance.CheckRedPacket();
                        }

                        Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam() { UIName = UIDefine.Name.RedPacketPlunderMain });
                    }
                },
            };
            // Runs after ViewEventTriggerActions has been assigned, so the map is already filled
            // when the base registration executes.
            base.OnRegister();
        }
        /// <summary>
        /// One-shot sceneLoaded handler. It closes the BallMain UI and then unsubscribes itself, so
        /// it acts only on the first scene load after the back button.
        /// </summary>
        private void HideBallMainView(UnityEngine.SceneManagement.Scene scene, UnityEngine.SceneManagement.LoadSceneMode loadSceneMode)
        {
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.BallMain);
            UnityEngine.SceneManagement.SceneManager.sceneLoaded -= HideBallMainView;
        }

        /// <summary>
        /// Tears down scene-bound managers. UIDynamicEffectManager is null-checked, while the other
        /// managers are called unconditionally and must exist at this point.
        /// </summary>
        private void ResetForNewScene()
        {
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
        /// Reverses OnRegister. The base removal runs first, then each listener is detached.
        /// </summary>
        public override void OnRemove()
        {
            base.OnRemove();
            // The removals mirror the additions in OnRegister one for one. Any new subscription
            // there needs its counterpart here.
            View.OnClickSignal.RemoveListener(OnClick);
            SignalManager.ViewSignalManager.BallMainUIRedPacketRefreshSignal.RemoveListener(View.RedPacketButtonView.Refresh);
            SignalManager.ViewSignalManager.BallSetPanelStateSignal.RemoveListener(View.SetPanelState);
            SignalManager.ViewSignalManager.BallSetPanelProgressSignal.RemoveListener(View.SetLevelProgress);
            SignalManager.ViewSignalManager.BallSetPanelScoreSignal.RemoveListener(View.SetScore);
            SignalManager.ViewSignalManager.BallSetPanelBallNumSignal.RemoveListener(View.SetBallNum);
            SignalManager.ViewSignalManager.BallSetPanelCoinSignal.RemoveListener(View.SetItem);
            SignalManager.ViewSignalManager.BallSetPanelBeginnerGuidSignal.RemoveListener(View.SetBeginnerGuid);
            SignalManager.ViewSignalManager.BallSetPanelScaleSignal.RemoveListener(View.SetPanelScale);
            SignalManager.ViewSignalManager.BallRefreshPhoneSignal.RemoveListener(View.RefreshPhone);
            SignalManager.ViewSignalManager.IdiomMainRedPacketMoneySignal.RemoveListener(View.SetRedPacketMoney);
            SignalManager.ViewSignalManager.TurnTableSignal.RemoveListener(View.SetTurnNum);
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.TowerMainRedPacketMoneySignal.RemoveListener(View.SetNewerRedCoinMoney);
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshSignRedDotSignal.RemoveListener(View.RefreshSignRedDot);
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshWalletRedDotSignal.RemoveListener(View.RefreshWalletRedDot);
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshTiXianRedDotSignal.RemoveListener(View.RefreshTiXianRedDot);
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshFreeRedDotSignal.RemoveListener(View.RefreshFreeRedDot);
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshVideoRedDotSignal.RemoveListener(View.RefreshVideoRedDot);
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshFreeRecRedSignal.RemoveListener(View.RefreshFreeNum);
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshVideoRecRedSignal.RemoveListener(View.RefreshVideoNum);
            // Dropping the map releases the closures, which capture this mediator and its View.
            ViewEventTriggerActions = null;
        }
    }
}
