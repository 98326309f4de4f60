using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using com.bribevex.Common;
using com.bribevex;
using com.bribevex.Context.UI;
using com.bribevex.Context.Game.NewerRedCoin;
using Xunit;

// the engine stand-in's state is static: the tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Starts the program as the start does, with saves of its own.</summary>
    public static class Startup
    {
        public static string Run()
        {
            var saves = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            Start.Boot.Run(saves);
            return saves;
        }

        /// <summary>Starts the program and runs frames until the Login screen is up.</summary>
        public static void ToLogin()
        {
            Run();
            Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("Login/WeiXinLogin") != null, 10f), "the Login screen did not open");
            PlayerLoop.Run(1f);
        }

        /// <summary>Taps the active object at the path and runs a frame, as the start's click line does.</summary>
        public static void Tap(string path)
        {
            var go = GameObject.Find(path);
            Assert.True(go != null, "no active object at " + path);
            EventSystem.Tap(go);
            PlayerLoop.Frame();
        }

        /// <summary>Starts the program and goes on from the Login screen to the MainGame screen, as the login does (LoginModel.GotoLogin).</summary>
        public static void ToMainGame()
        {
            ToLogin();
            // what the login reply (GCBallLogin) sets before LoginModel.GotoLogin
            ManagerMediator.SystemTimeManager.ServerTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            Singleton<NewerRedCoinModel>.Instance.playerInfo = JsonUtility.FromJson<BallPlayerInfo>("{\"taskList\":[],\"intData\":{},\"intListData\":{\"paymentList\":[]},\"longData\":{\"redPackCoin\":1200},\"timeData\":{},\"data\":{}}");
            NewerRedCoinMessage.IsInitSuccess = true;
            Singleton<GuideManager>.Instance.curGroupIndex = 2; // a player who has been through the beginner guide
            SceneManager.LoadScene("MainGameScene");
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.Login);
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam { UIName = UIDefine.Name.MainGame });
            Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("MainGame/Panel/BilliardEnter") != null, 5f), "the MainGame screen did not open");
            PlayerLoop.Run(0.5f);
            if (GameObject.Find("RedPacketPlunderNotice/Quit") != null) { Tap("RedPacketPlunderNotice/Quit"); PlayerLoop.Run(0.5f); } // the player closes the plunder notice when it shows
        }
    }
}
