/*
 * Boots the game over several frames. Execute hands the work to a coroutine that registers shared
 * managers, starts the UI context, then starts each feature context under the context view with
 * its model singleton. It then initializes and loads each registered model, hooks per-frame ticks
 * and app focus events, uploads log files and opens the Login UI. Managers are bound before any
 * context starts, and models initialize only after all contexts have started.
 */
namespace com.bribevex.Context.Game
{
    using System.Collections;
    using Common;
    using SDK;
    using SDK.Audio;
    using com.bribevex.Context.UI;
    using UnityEngine;
    using Login;
    using Ball;
    using strange.extensions.command.impl;
    using strange.extensions.context.api;
    public class GameStartCommand : Command
    {
        [Inject(ContextKeys.CONTEXT_VIEW)]
        public GameObject ContextView { get; set; }

        public override void Execute()
        {
            // Execute returns at once; everything below runs later as a coroutine.
            ContextEntranceUtils.StaticStartCoroutine(InitContextAsync());
        }

        private IEnumerator InitContextAsync()
        {
            yield return null;
            // Bound before any context starts, so the contexts started below can inject these
            // existing instances.
            InjectionBinder.Bind<CommonManager>().ToValue(Singleton<CommonManager>.Instance).ToSingleton().CrossContext();
            InjectionBinder.Bind<UnitySDKManager>().ToValue(UnitySingletonPersistent<UnitySDKManager>.Instance).ToSingleton().CrossContext();
            // UIRoot starts with no parent or model; the others are parented under ContextView and
            // handed their model singleton.
            ContextUtils.StartContext<UIRoot>();
            ContextUtils.StartContext<GuangBo.GuangBoRoot>(ContextView.transform, Singleton<GuangBo.GuangBoModel>.Instance);
            ContextUtils.StartContext<BallRoot>(ContextView.transform, Singleton<BallModel>.Instance);
            ContextUtils.StartContext<Activity.ActivityRoot>(ContextView.transform, Singleton<Activity.ActivityModel>.Instance);
            ContextUtils.StartContext<LoginRoot>(ContextView.transform, Singleton<LoginModel>.Instance);
            ContextUtils.StartContext<Player.PlayerRoot>(ContextView.transform, Singleton<Player.PlayerModel>.Instance);
            ContextUtils.StartContext<Scene.SceneRoot>(ContextView.transform, Singleton<Scene.SceneModel>.Instance);
            ContextUtils.StartContext<MainGame.MainGameRoot>(ContextView.transform, Singleton<MainGame.MainGameModel>.Instance);
            ContextUtils.StartContext<Brick.BrickRoot>(ContextView.transform, Singleton<Brick.BrickModel>.Instance);
            ContextUtils.StartContext<Battle.BattleRoot>(ContextView.transform, Singleton<Battle.BattleModel>.Instance);
            ContextUtils.StartContext<RedPacketPlunder.RedPacketPlunderRoot>(ContextView.transform, Singleton<RedPacketPlunder.RedPacketPlunderModel>.Instance);
            ContextUtils.StartContext<NewerRedCoin.NewerRedCoinRoot>(ContextView.transform, Singleton<NewerRedCoin.NewerRedCoinModel>.Instance);
            yield return null;
            // Each model runs Init then OnLoadData. An exception is logged and the loop moves on,
            // so a failing model skips only its own remaining step and does not stop the other
            // models or login.
            foreach (IModelSingleton singleton in ContextUtils.AllModelSingletons)
            {
                try
                {
                    singleton.Init();
                    singleton.OnLoadData();
                }
                catch (System.Exception e)
                {
                    LogManager.LogException(e);
                }

            }



            // UIModel.Tick and ContextUtils.TickModel run on the game root's update event;
            // GuangBoModel stops and plays as the app turns inactive and active.
            ContextRoot<GameRoot, GameContext>.Instance.UpdateEvent += Singleton<UIModel>.Instance.Tick;
            ContextRoot<GameRoot, GameContext>.Instance.UpdateEvent += ContextUtils.TickModel;
            ContextRoot<GameRoot, GameContext>.Instance.WhenAppInactive += Singleton<GuangBo.GuangBoModel>.Instance.StopGuangBo;
            ContextRoot<GameRoot, GameContext>.Instance.WhenAppActive += Singleton<GuangBo.GuangBoModel>.Instance.PlayGuangBo;
            Singleton<CommonManager>.Instance.HttpManager.UploadLogFiles();
            // Login steps run as a nested enumerator after the log upload has been requested.
            yield return InitLoginAsync();
        }

        private IEnumerator InitLoginAsync()
        {
            LogManager.Log("InitLoginAsync");
            // A second upload happens only when the stored system record asks for it.
            if (ManagerMediator.GameRecord.System.IsUploadLogFiles)
            {
                LogManager.LogDataInfo(LogManager.DaDianDefine.InitAfterHotUpdate_1);
                Singleton<CommonManager>.Instance.HttpManager.UploadLogFiles();
            }

            LogManager.Log("InitLoginAsync::UploadLogFiles end");
            LogManager.Log("getdata success");

            // With sound effects switched off, short audio is stopped before the login screen
            // opens.
            if (!ManagerMediator.GameRecord.System.IsSoundEffectOn)
            {
                ManagerMediator.AudioManager.StopAudio(AudioManager.AudioSetType.Short, null);
            }

            yield return null;

            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam { UIName = UIDefine.Name.Login });
        }
    }
}
