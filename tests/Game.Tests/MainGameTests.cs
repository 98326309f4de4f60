/*
 * Tests for the MainGame hub: loading the billiard table behind a loading screen, the values and
 * hidden entries on the hub, the free and video red-coin buttons and their counts, the timed video
 * red coin, and the buttons that open other screens. Each test reaches MainGame through
 * Startup.ToMainGame, taps by object path, and checks the singleton models and the UI state.
 */
using System;
using com.bribevex.Common;
using com.bribevex.Context.Game.Ball;
using com.bribevex.Context.Game.MainGame;
using com.bribevex.Context.Game.NewerRedCoin;
using com.bribevex.Context.Game3D.responder;
using com.bribevex.Context.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class MainGameTests
    {
        static bool IsOpen(UIDefine.Name name) => Singleton<UIModel>.Instance.IsUIActive(name);
        /// <summary>
        /// A prompt is matched by its exact text on a Text component whose grandparent object is
        /// named Prompt, so the same words elsewhere on screen do not count.
        /// </summary>
        internal static bool Prompted(string text) => Array.Exists(UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Text>(), t => t.text == text && t.transform.parent?.parent?.name == "Prompt");

        [Fact]
        public void BilliardEnterLoadsTheTableBehindTheLoadingScreenAndOpensBallMain()
        {
            if (Isolated.Enter(this)) return;
            Startup.ToMainGame();
            Startup.Tap("MainGame/Panel/BilliardEnter");
            // After 0.2 seconds the Game3D scene is already active but still covered by
            // SceneLoading, and BallMain is not open yet.
            PlayerLoop.Run(0.2f);
            Assert.Equal("Game3D", SceneManager.GetActiveScene().name);
            Assert.NotNull(GameObject.Find("SceneLoading"));
            Assert.False(IsOpen(UIDefine.Name.BallMain));

            // After 1.5 more seconds the loading screen is gone and BallMain has replaced
            // MainGame. The SDK's scene camera must be the new scene's main camera, and the 3D
            // model must hold level 6 and a waiting ball.
            PlayerLoop.Run(1.5f);
            Assert.True(IsOpen(UIDefine.Name.BallMain));
            Assert.False(IsOpen(UIDefine.Name.MainGame));
            Assert.Null(GameObject.Find("SceneLoading"));
            Assert.Same(Camera.main, com.bribevex.SDK.UnitySDKManager.SceneCamera);
            Assert.Equal(6, Singleton<Game3DModelLocator>.Instance.level);
            Assert.NotNull(Singleton<Game3DModelLocator>.Instance.waitBall);
        }

        [Fact]
        public void TheHubShowsGoldTurnsDrawsAndRedCoinsAndHidesTheRedPacketEntries()
        {
            if (Isolated.Enter(this)) return;
            Startup.ToMainGame();
            var view = GameObject.Find("MainGame").GetComponent<MainGameUIView>();
            // The gold text must match the ball model's value, while the other counters are
            // compared with the fixed starting values a fresh session shows.
            Assert.Equal(Singleton<BallModel>.Instance.Gold.ToString(), view.GoldValue.text);
            Assert.Equal("1", view.txt_Turn.text);
            Assert.Equal("2", view.PhoneTimes.text);
            Assert.Equal("1200", view.NewerRedCoinMoney.text);
            Assert.Equal("剩余5次", view.FreeText.text);
            Assert.Equal("x0", view.VideoText.text);

            // With this flag set, the five entries listed below are all expected to be hidden on
            // the hub.
            Assert.True(Singleton<BallModel>.Instance.IsNewHongbaonbi);
            foreach (var hidden in new[] { view.Phone.gameObject, view.Turn.gameObject, view.Plunder.gameObject, view.SignInBtn.gameObject, view.RedPacketButtonView.Transform.gameObject })
                Assert.False(hidden.activeSelf);
        }

        [Fact]
        public void FreeAndVideoOpenARedCoinWhileTheirCountsLastElseTheySayNone()
        {
            if (Isolated.Enter(this)) return;
            Startup.ToMainGame();
            // The video count starts at zero, so the video button only gives a prompt.
            Startup.Tap("MainGame/Panel/NewerRedCoin/VideoBtn");
            Assert.True(Prompted("没有红包可领取"));
            // A free count of zero must give the used-up prompt and must not open GetRedCoin.
            // Setting it back to 5 lets the same button open the screen.
            Singleton<NewerRedCoinModel>.Instance.SetFreeRecRedNum(0);
            Startup.Tap("MainGame/Panel/NewerRedCoin/FreeBtn");
            Assert.True(Prompted("今天次数已用完"));
            Assert.False(IsOpen(UIDefine.Name.GetRedCoin));

            Singleton<NewerRedCoinModel>.Instance.SetFreeRecRedNum(5);
            Startup.Tap("MainGame/Panel/NewerRedCoin/FreeBtn");
            Assert.True(PlayerLoop.RunUntil(() => IsOpen(UIDefine.Name.GetRedCoin), 2f));
        }

        [Fact]
        public void TheHubOffersAVideoRedCoinEveryFewSeconds()
        {
            if (Isolated.Enter(this)) return;
            Startup.ToMainGame();
            // Waits half a second past the delay set in the app info. The hub should then have
            // opened GetRedCoin by itself and added one video red coin, shown as x1.
            PlayerLoop.Run(ConfigManager.AppInfoConfig.GetOpenRedCoinTime() + 0.5f);
            Assert.True(IsOpen(UIDefine.Name.GetRedCoin));
            Assert.Equal(1, Singleton<NewerRedCoinModel>.Instance.GetVideoRecRedNum());
            Assert.Equal("x1", GameObject.Find("MainGame").GetComponent<MainGameUIView>().VideoText.text);
        }

        /// <summary>
        /// Shared body of the tests that tap a button under NewerRedCoin and expect the given
        /// screen to open within two seconds.
        /// </summary>
        static void Opens(string button, UIDefine.Name screen)
        {
            Startup.ToMainGame();
            Startup.Tap("MainGame/Panel/NewerRedCoin/" + button);
            Assert.True(PlayerLoop.RunUntil(() => IsOpen(screen), 2f), screen + " did not open");
        }

        [Fact]
        public void SignBtnOpensTheSevenDaySign()
        {
            if (Isolated.Enter(this)) return;
            Opens("SignBtn", UIDefine.Name.SevenDaySign);
        }

        [Fact]
        public void WalletBtnOpensTheWallet()
        {
            if (Isolated.Enter(this)) return;
            Opens("WalletBtn", UIDefine.Name.Wallet);
        }

        [Fact]
        public void CashBtnOpensTiXian()
        {
            if (Isolated.Enter(this)) return;
            Opens("CashBtn", UIDefine.Name.TiXian);
        }

        [Fact]
        public void LingHuaBtnOpensTheOfferWall()
        {
            if (Isolated.Enter(this)) return;
            Startup.ToMainGame();
            string log = "";
            // The offer wall is opened through the channel SDK, which only writes a log line, so
            // log messages are collected and the line must end with the player ID.
            Application.logMessageReceived += (message, _, _) => log += message + "\n";
            Startup.Tap("MainGame/Panel/NewerRedCoin/LingHuaBtn");
            Assert.Contains("[ChannelSDK] OpenIBX " + Singleton<NewerRedCoinModel>.Instance.GetPlayerID(), log);
        }
    }
}
