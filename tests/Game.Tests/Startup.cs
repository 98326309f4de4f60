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
        /// <summary>
        /// Each start gets a new temp folder, so no save carries over from another test.
        /// </summary>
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
            // Up to 10 s for the Login screen, then another second to settle.
            Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("Login/WeiXinLogin") != null, 10f), "the Login screen did not open");
            PlayerLoop.Run(1f);
        }

        /// <summary>Types the text into the input field at the path, as the start's type line does.</summary>
        public static void Type(string path, string text) => Assert.True(Start.Boot.Type(path, text));

        /// <summary>The text shown by the Text at the path, or null when it is not shown.</summary>
        public static string TextAt(string path) => GameObject.Find(path)?.GetComponent<UnityEngine.UI.Text>()?.text;

        /// <summary>Whether a floating prompt shows the text.</summary>
        public static bool Prompted(string text) => System.Array.Exists(UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Text>(), t => t.text == text && t.transform.parent?.parent?.name == "Prompt");

        /// <summary>A returning player who has been through the new-player guide starts the game, with these saved values too: the saved player logs in to MainGame, and the boxes that come over it (the daily sign-in over the robbery notice) are closed as the player would.</summary>
        public static void AsReturningPlayer(params (string Key, string Value)[] saved)
        {
            // A new folder of saves, set before the start so the game reads this player from it.
            var saves = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            Application.persistentDataPath = saves;
            // Guide group 2 means a player who has been through the beginner guide.
            PlayerPrefs.SetString("playerID", "100777");
            PlayerPrefs.SetInt("curGroupIndex", 2);
            // Set after the defaults, so a pair named "playerID" replaces the player above.
            foreach (var (key, value) in saved) PlayerPrefs.SetString(key, value);
            Start.Boot.Run(saves);
            Assert.True(PlayerLoop.RunUntil(() => com.bribevex.Common.Singleton<com.bribevex.Context.UI.UIModel>.Instance.IsUIActive(com.bribevex.Context.UI.UIDefine.Name.MainGame), 10f));
            ManagerMediator.GameRecord.Role.HaveAgreement = true; // agreed to the privacy box on an earlier first entry to a game
            CloseBoxesOverMainGame();
        }

        /// <summary>Closes the boxes that come over MainGame when it shows (the daily sign-in over the robbery notice), as the player would.</summary>
        public static void CloseBoxesOverMainGame()
        {
            PlayerLoop.Run(0.5f);
            // The sign-in is closed first; it lies over the notice.
            if (GameObject.Find("SevenDaySign/Bg/Content/CloseBtn") != null) Tap("SevenDaySign/Bg/Content/CloseBtn");
            if (GameObject.Find("RedPacketPlunderNotice/Quit") != null) Tap("RedPacketPlunderNotice/Quit");
            PlayerLoop.Run(0.5f);
        }

        /// <summary>The errors and exceptions logged from now on (the start prints them as [Error] and [Exception] lines).</summary>
        public static System.Collections.Generic.List<string> Errors()
        {
            var errors = new System.Collections.Generic.List<string>();
            // Only errors and exceptions are kept; other log types are left out.
            Application.logMessageReceived += (message, _, type) => { if (type == LogType.Error || type == LogType.Exception) errors.Add(message); };
            return errors;
        }

        /// <summary>Taps the active object at the path and runs a frame, as the start's click line does.</summary>
        public static void Tap(string path)
        {
            var go = GameObject.Find(path);
            // A missing or hidden object fails here, with the path in the message.
            Assert.True(go != null, "no active object at " + path);
            EventSystem.Tap(go);
            // The frame lets the tap's handlers run before the test goes on.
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
            // The scene is loaded before MainGame is asked to open.
            SceneManager.LoadScene("MainGameScene");
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.Login);
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam { UIName = UIDefine.Name.MainGame });
            // Up to 5 s for the MainGame screen.
            Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("MainGame/Panel/BilliardEnter") != null, 5f), "the MainGame screen did not open");
            PlayerLoop.Run(0.5f);
            if (GameObject.Find("RedPacketPlunderNotice/Quit") != null) { Tap("RedPacketPlunderNotice/Quit"); PlayerLoop.Run(0.5f); } // the player closes the plunder notice when it shows
        }
    }
}
