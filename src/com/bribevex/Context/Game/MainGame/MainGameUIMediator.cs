/*
 * Mediates the main-game UI view. OnRegister subscribes view methods to main-game and NewerRedCoin
 * signals and maps each button listener to an action; OnRemove undoes each subscription. Most
 * buttons call a view handler or dispatch OpenUISignal with a UI name, while the three game-entry
 * buttons start a scene-loading coroutine. Each loader raises the raycast block and opens
 * SceneLoading, then waits for progress 0.9. It then queues a delayed action that closes MainGame
 * and SceneLoading, drops the block and opens that game's main UI. The Brick and Battle loads also
 * hook sceneLoaded once to refresh the camera and initialise their manager.
 */
using UnityEngine;
using com.bribevex.SDK.UI;
using System;
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.Context.Game.NewerRedCoin;
using com.bribevex.Context.Game.Battle;
using com.bribevex.Context.Game.Brick;
using com.bribevex.SDK;
using com.bribevex.Context.Game3D.responder;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using System.Collections;
using com.bribevex.Context.Game.Ball;

namespace com.bribevex.Context.Game.MainGame
{

    public class MainGameUIMediator : MainGameBaseUIMediator
    {
        [Inject]
        public MainGameUIView View { get; set; }

        public override void OnRegister()
        {
            // Each AddListener here has a matching RemoveListener in OnRemove. A method group such
            // as View.SetTurnNum becomes a new delegate each time, and removal matches delegates
            // by target and method. A listener added here without a counterpart there would leave
            // the signal holding the view after removal.
            View.OnClickSignal.AddListener(OnClick);
            SignalManager.ViewSignalManager.TurnTableSignal.AddListener(View.SetTurnNum);
            SignalManager.ViewSignalManager.BallRefreshPhoneSignal.AddListener(View.RefreshPhone);
            // This delegate is bound to the RedPacketButtonView held at registration. If
            // View.RedPacketButtonView is replaced before OnRemove, the removal there will not
            // match it.
            SignalManager.ViewSignalManager.MainGameMainUIRedPacketRefreshSignal.AddListener(View.RedPacketButtonView.Refresh);

            //参数绑定
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.TowerMainRedPacketMoneySignal.AddListener(View.SetNewerRedCoinMoney);
            // Together with the line above, these eight subscriptions go through
            // NewerRedCoinSignalManager's Singleton instance, not the injected SignalManager. They
            // drive the money text, five red dots and the free and video counts.
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshSignRedDotSignal.AddListener(View.RefreshSignRedDot);
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshWalletRedDotSignal.AddListener(View.RefreshWalletRedDot);
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshTiXianRedDotSignal.AddListener(View.RefreshTiXianRedDot);
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshFreeRedDotSignal.AddListener(View.RefreshFreeRedDot);
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshVideoRedDotSignal.AddListener(View.RefreshVideoRedDot);
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshFreeRecRedSignal.AddListener(View.RefreshFreeNum);
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshVideoRecRedSignal.AddListener(View.RefreshVideoNum);

            // Maps each button listener of the view to its click action. The collection
            // initializer calls Add, so two fields holding the same EventTriggerListener would
            // throw ArgumentException. The lambdas capture View and this mediator.
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action> {
                { View.CashBtn, () => { View.CashBtnEvent(); } },
                { View.SignBtn, () => { View.SignBtnEvent(); } },
                { View.FreeBtn, () => { View.FreeBtnEvent(); } },
                { View.WalletBtn, () => { View.WalletBtnEvent(); } },
                { View.VideoBtn, () => { View.VideoBtnEvent(); } },
                { View.LingHuaBtn, () => { View.LingHuaBtnEvent(); } },
                { View.BilliardEnter, ()=> {
                    // The game-entry buttons play the button sound and then run their loader as a
                    // coroutine on this mediator, which lets the load span many frames.
                    ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                    StartCoroutine(LoadBilliardAsync());
                }},
                { View.SquareEnter, ()=> {
                    ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                    StartCoroutine(LoadBrickAsync());
                }},
                { View.BallEnter, ()=> {
                    ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                    StartCoroutine(LoadBattleAsync());
                }},
                { View.SignInBtn, ()=> {
                    // Opening a UI goes through the shared UISignalManager with only UIName set;
                    // the remaining buttons differ only in the name they send.
                    Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam(){
                        UIName = UIDefine.Name.SignIn
                    });
                }},
                { View.Phone, ()=> {
                    Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam(){
                        UIName = UIDefine.Name.ChipMain
                    });
                }},
                { View.Turn, ()=> {
                    Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam(){
                        UIName = UIDefine.Name.Turntable
                    });
                }},
                { View.Plunder, ()=>
                {
                    Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam(){
                        UIName = UIDefine.Name.RedPacketPlunderMain
                    });
                }}
            };


            base.OnRegister();
        }

        /// <summary>
        /// Loads Game3D and ends on BallMain. This loader hooks no sceneLoaded handler, so the
        /// camera refresh and the initgame event happen inside the delayed action.
        /// </summary>
        IEnumerator LoadBilliardAsync()
        {
            // LoadSceneAsync given only a name uses LoadSceneMode.Single, which unloads the scenes
            // already open, so Camera.main must be read again afterwards.
            AsyncOperation operation = SceneManager.LoadSceneAsync("Game3D");
            // The raycast block and the loading UI stay up from here until the delayed action
            // turns them off.
            Singleton<UIModel>.Instance.UIBlockRaycastShow = true;
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
            {
                UIName = UIDefine.Name.SceneLoading,
            });

            // Unity holds progress at 0.9 once the data is loaded but before activation can
            // finish, so this loop yields one frame at a time until then. The UI swap is not done
            // here; it is queued through DelayAction.
            while (operation.progress < 0.9f)
            {
                //当场景进度小于0.9的时候保持循环
                yield return null;
            }
            // Queued with a delay argument of 1.3f. In order, it refreshes SceneCamera from the
            // new Camera.main, dispatches initgame with null data, closes MainGame, clears the
            // block, closes SceneLoading and opens BallMain.
            ManagerMediator.TaskQueueManager.DelayAction(() =>
            {
                // 修正相机
                UnitySDKManager.SceneCamera = Camera.main;
                // 发送进入场景成功的事件
                Singleton<NResponder>.Instance.dispatchEvent("initgame", null);
                //显示另一边UI
                Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.MainGame);
                Singleton<UIModel>.Instance.UIBlockRaycastShow = false;
                Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.SceneLoading);
                Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
                {
                    UIName = UIDefine.Name.BallMain
                });
            }, 1.3f);
            yield return null;
        }

        /// <summary>
        /// Follows the same sequence as LoadBilliardAsync for the BrickBattle scene and ends on
        /// BrickMain.
        /// </summary>
        IEnumerator LoadBrickAsync()
        {
            // The handler is subscribed before the load starts, so it sees this load's sceneLoaded
            // event. It unsubscribes itself, which makes it fire only once.
            SceneManager.sceneLoaded += HideMainGameViewByBrick;
            //异步加载
            AsyncOperation operation = SceneManager.LoadSceneAsync("BrickBattle");
            Singleton<UIModel>.Instance.UIBlockRaycastShow = true;
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
            {
                UIName = UIDefine.Name.SceneLoading,
            });

            while (operation.progress < 0.9f)
            {
                //当场景进度小于0.9的时候保持循环
                yield return null;
            }
            // This action leaves the camera alone and dispatches no initgame;
            // HideMainGameViewByBrick refreshes the camera.
            ManagerMediator.TaskQueueManager.DelayAction(() =>{
                //隐藏另一边UI
                Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.MainGame);
                Singleton<UIModel>.Instance.UIBlockRaycastShow = false;
                Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.SceneLoading);
                Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
                {
                    UIName = UIDefine.Name.BrickMain
                });
            },1.3f);
            
            yield return null;
        }

        /// <summary>
        /// Battle counterpart of LoadBrickAsync: it loads BattleBattle, hooks
        /// HideMainGameViewByBattle and, after the delay, opens BattleMain.
        /// </summary>
        IEnumerator LoadBattleAsync()
        {
            SceneManager.sceneLoaded += HideMainGameViewByBattle;
            //异步加载
            AsyncOperation operation = SceneManager.LoadSceneAsync("BattleBattle");
            Singleton<UIModel>.Instance.UIBlockRaycastShow = true;
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
            {
                UIName = UIDefine.Name.SceneLoading,
            });

            while (operation.progress < 0.9f)
            {
                //当场景进度小于0.9的时候保持循环
                yield return null;
            }
            ManagerMediator.TaskQueueManager.DelayAction(() => {
                //隐藏另一边UI
                Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.MainGame);
                Singleton<UIModel>.Instance.UIBlockRaycastShow = false;
                Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.SceneLoading);
                Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
                {
                    UIName = UIDefine.Name.BattleMain
                });
            }, 1.3f);
            
            yield return null;
        }

        /// <summary>
        /// Runs on the first sceneLoaded after subscription, whatever the scene, and ignores both
        /// arguments. It registers LoadSceneSuccess as BrickManager's after-init callback before
        /// calling Init. It then unsubscribes so that a later scene load does not initialise
        /// BrickManager again.
        /// </summary>
        private void HideMainGameViewByBrick(UnityEngine.SceneManagement.Scene scene, LoadSceneMode loadSceneMode)
        {
            //修正相机
            UnitySDKManager.SceneCamera = Camera.main;
            MonoSingleton<BrickManager>.Instance.SetAfterInitCallback(LoadSceneSuccess);
            MonoSingleton<BrickManager>.Instance.Init();
            SceneManager.sceneLoaded -= HideMainGameViewByBrick;
        }

        private void HideMainGameViewByBattle(UnityEngine.SceneManagement.Scene scene, LoadSceneMode loadSceneMode)
        {
            //修正相机
            UnitySDKManager.SceneCamera = Camera.main;
            MonoSingleton<BattleManager>.Instance.SetAfterInitCallback(LoadSceneSuccess);
            MonoSingleton<BattleManager>.Instance.Init();
            SceneManager.sceneLoaded -= HideMainGameViewByBattle;
        }

        private void LoadSceneSuccess()
        {
        }


        /// <summary>
        /// Undoes OnRegister after the base OnRemove: the click listener, the three main-game view
        /// signals and the eight NewerRedCoin signals, in the same order.
        /// </summary>
        public override void OnRemove()
        {
            base.OnRemove();
            View.OnClickSignal.RemoveListener(OnClick);

            SignalManager.ViewSignalManager.TurnTableSignal.RemoveListener(View.SetTurnNum);
            SignalManager.ViewSignalManager.BallRefreshPhoneSignal.RemoveListener(View.RefreshPhone);
            SignalManager.ViewSignalManager.MainGameMainUIRedPacketRefreshSignal.RemoveListener(View.RedPacketButtonView.Refresh);

            //参数绑定
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.TowerMainRedPacketMoneySignal.RemoveListener(View.SetNewerRedCoinMoney);
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshSignRedDotSignal.RemoveListener(View.RefreshSignRedDot);
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshWalletRedDotSignal.RemoveListener(View.RefreshWalletRedDot);
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshTiXianRedDotSignal.RemoveListener(View.RefreshTiXianRedDot);
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshFreeRedDotSignal.RemoveListener(View.RefreshFreeRedDot);
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshVideoRedDotSignal.RemoveListener(View.RefreshVideoRedDot);
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshFreeRecRedSignal.RemoveListener(View.RefreshFreeNum);
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshVideoRecRedSignal.RemoveListener(View.RefreshVideoNum);

            // Clearing the action map releases the lambdas that captured View and this mediator.
            ViewEventTriggerActions = null;
        }
    }



}
