/*
 * Connects the battle main view to the rest of the game. OnRegister subscribes view methods to
 * battle and newer-red-coin signals and maps each button listener to an action; OnRemove
 * unsubscribes the same handlers and clears that map. Every listener added in one method needs a
 * matching removal in the other, or the removed view goes on receiving signals from the shared
 * signal managers. Most popups opened from here call Model.StopCheckRedPackage first. The back
 * button instead tears down the scene managers and loads another scene.
 */
using com.bribevex.Common;
using com.bribevex.Context.Game.NewerRedCoin;
using com.bribevex.Context.UI;
using static com.bribevex.Context.UI.OpenUICommand;
using com.bribevex.SDK.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace com.bribevex.Context.Game.Battle
{
    public class BattleMainUIMediator : BattleBaseUIMediator
    {
        [Inject]
        public BattleMainUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            // This binds a method of the RedPacketButtonView sub-view, so OnRemove must reach the
            // same sub-view instance to unsubscribe it.
            SignalManager.ViewSignalManager.BallMainUIRedPacketRefreshSignal.AddListener(View.RedPacketButtonView.Refresh);
            SignalManager.ViewSignalManager.BallSetPanelStateSignal.AddListener(View.SetPanelState);
            // BattleLevelUpUIView.ShowAdEnd sends this signal when the level-up popup closes.
            SignalManager.ViewSignalManager.BallSetPanelProgressSignal.AddListener(View.SetLevelProgress);
            SignalManager.ViewSignalManager.BallSetPanelScoreSignal.AddListener(View.SetScore);
            SignalManager.ViewSignalManager.BallSetPanelBallNumSignal.AddListener(View.SetBallNum);
            SignalManager.ViewSignalManager.BallSetPanelCoinSignal.AddListener(View.SetItem);
            SignalManager.ViewSignalManager.BallSetPanelBeginnerGuidSignal.AddListener(View.SetBeginnerGuid);
            // BattleLevelUpUIView.ShowTableUI sends this with false before it opens the table
            // screen.
            SignalManager.ViewSignalManager.BallSetPanelShowStatusSignal.AddListener(View.SetPanelShowStatus);
            SignalManager.ViewSignalManager.CommboGoldSignal.AddListener(View.CommboGold);
            // BattleLevelUpUIView.LevelUpGetRedPacket sends this after a red packet is opened.
            SignalManager.ViewSignalManager.BrickRedPackGainSignal.AddListener(View.SetMoneyNum);
            SignalManager.ViewSignalManager.TurnTableSignal.AddListener(View.SetTurnNum);
            SignalManager.ViewSignalManager.PhoneRewardSignal.AddListener(View.RefreshPhone);
            SignalManager.ViewSignalManager.BattleSetReStartButtonRaycastSignal.AddListener(View.SetReStartButtonRaycast);
            //新人红包
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.TowerMainRedPacketMoneySignal.AddListener(View.SetNewerRedCoinMoney);
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshSignRedDotSignal.AddListener(View.RefreshSignRedDot);
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshWalletRedDotSignal.AddListener(View.RefreshWalletRedDot);
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshTiXianRedDotSignal.AddListener(View.RefreshTiXianRedDot);
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshFreeRedDotSignal.AddListener(View.RefreshFreeRedDot);
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshVideoRedDotSignal.AddListener(View.RefreshVideoRedDot);
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshFreeRecRedSignal.AddListener(View.RefreshFreeNum);
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshVideoRecRedSignal.AddListener(View.RefreshVideoNum);

            // Maps each button listener to the action run when it is tapped. The map is built
            // before base.OnRegister is called, and OnRemove sets it back to null.
            ViewEventTriggerActions = new System.Collections.Generic.Dictionary<EventTriggerListener, System.Action>
            {
                { View.CashBtn, ()=>{View.CashBtnEvent(); } },
                { View.SignBtn, ()=>{View.SignBtnEvent(); } },
                { View.FreeBtn, ()=>{View.FreeBtnEvent(); } },
                { View.WalletBtn, ()=>{View.WalletBtnEvent(); } },
                { View.VideoBtn, ()=>{View.VideoBtnEvent(); } },
                { View.LingHuaBtn, ()=>{View.LingHuaBtnEvent(); } },
                { View.PassRedPacket, ()=>{
                    ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                    // Both red-packet buttons share PassRedPacketEvent and differ only in the
                    // flag: true for PassRedPacket, false for PassRedPacketGoToSnswer.
                    View.PassRedPacketEvent(true);
                 } },
                { View.PassRedPacketGoToSnswer, ()=>{
                    ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                    View.PassRedPacketEvent(false);
                 } },
                { View.GetRedPacket, ()=>{
                    ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                    // GetRedPacket only shows the DontPassAllLevel prompt and opens nothing.
                    UISignalManager.ShowPromptSignal.Dispatch(ManagerMediator.TextDict.GetString(TextDictType.DontPassAllLevel));
                 } },
                { View.GeXingHua, ()=>{
                    ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                    // The red-packet check stops before the popup opens. BattleLevelUpUIView
                    // restarts it with RestartCheckRedPackageTime.
                    Model.StopCheckRedPackage();
                    UISignalManager.OpenUISignal.Dispatch(new CommandParam { UIName = UIDefine.Name.BattleGeXingHua});
                 } },
                { View.ColorBall, ()=>{
                    ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                    View.ColorBallEvent();
                } },
                { View.Turn, ()=>{
                    ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                    Model.StopCheckRedPackage();
                    UISignalManager.OpenUISignal.Dispatch(new CommandParam { UIName = UIDefine.Name.Turntable});
                 }},
                { View.Plunder, ()=>{
                    ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                    Model.StopCheckRedPackage();
                    UISignalManager.OpenUISignal.Dispatch(new CommandParam { UIName = UIDefine.Name.RedPacketPlunderMain});
                 }},
                { View.SignIn, ()=>{
                    ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                    Model.StopCheckRedPackage();
                    UISignalManager.OpenUISignal.Dispatch(new CommandParam { UIName = UIDefine.Name.SignIn});
                } },
                { View.Restart, ()=>{
                    View.RestartEvent();
                } },
                { View.Phone, ()=>{
                    ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                    Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new CommandParam { UIName = UIDefine.Name.ChipMain});
                } },
                { View.ChangeTable, ()=>{
                    // The guard comes before the sound, so a tap while table changing is blocked
                    // is silent.
                    if(!View.Model.bCanChangeTable)
                    {
                        return;
                    }

                    ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                    // Hides the panel directly, which matches what ShowTableUI does through
                    // BallSetPanelShowStatusSignal before opening the same BattleTable screen.
                    View.SetPanelShowStatus(false);
                    Model.StopCheckRedPackage();
                    UISignalManager.OpenUISignal.Dispatch(new CommandParam { UIName = UIDefine.Name.BattleTable});
                } },
                { View.Setting, ()=>{
                    ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                    UISignalManager.OpenUISignal.Dispatch(new CommandParam { UIName = UIDefine.Name.Setting});
                } },
                { View.Boom, ()=>{
                    ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                    View.BoomBallEvent();
                } },
                { View.Menu, ()=>{
                    View.TouchMenuList();
                } },   
                { View.GotoLevel, ()=>{
                        View.GotoLevelEvent();
                } },
                { View.btn_Money, ()=>{    
                   ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                    UISignalManager.OpenUISignal.Dispatch(new CommandParam { UIName = UIDefine.Name.RedPacketTiXian});
                 }},
                { View.backBtn, ()=>
                {
                    ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                    // The handler is added before LoadScene so it is in place when sceneLoaded
                    // fires. HideBrickMainView removes itself, so it runs for only one load.
                    SceneManager.sceneLoaded += HideBrickMainView;
                    ResetForNewScene();
                    SceneManager.LoadScene("MainGameScene");
                    // Unity's LoadScene finishes loading in the next frame, so MainGame is opened
                    // before the sceneLoaded handler closes BattleMain.
                    Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new CommandParam { UIName = UIDefine.Name.MainGame});
                }},
            };

            base.OnRegister();
        }

        /// <summary>
        /// Closes the battle main UI once the new scene has loaded, then unsubscribes so later
        /// scene loads do not run it again.
        /// </summary>
        private void HideBrickMainView(UnityEngine.SceneManagement.Scene scene, LoadSceneMode loadSceneMode)
        {
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.BattleMain);
            SceneManager.sceneLoaded -= HideBrickMainView;
        }

        /// <summary>
        /// Clears effects, the dynamic scene, actors and pooled prefabs before the scene switch. Of
        /// these managers, only UIDynamicEffectManager is null-checked.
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

            // Prefab pools are deleted last, after the objects that may come from them have been
            // cleared or destroyed.
            ManagerMediator.PrefabPoolManager.DeleteAllPrefabPools();
        }

        public override void OnRemove()
        {
            // base.OnRemove runs first. The removals below mirror the subscriptions in OnRegister,
            // one for one.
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
            SignalManager.ViewSignalManager.TurnTableSignal.RemoveListener(View.SetTurnNum);
            SignalManager.ViewSignalManager.PhoneRewardSignal.RemoveListener(View.RefreshPhone);
            SignalManager.ViewSignalManager.CommboGoldSignal.RemoveListener(View.CommboGold);
            SignalManager.ViewSignalManager.BattleSetReStartButtonRaycastSignal.RemoveListener(View.SetReStartButtonRaycast);
            //新人红包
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
    }
}
