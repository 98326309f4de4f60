/*
 * Tests for signing in: a new player's real-name box and WeChat login, a start with a saved player
 * ID, the text of server errors, the reconnect box shown when the server cannot be reached, and
 * the download prompt for a newer version. Startup and PlayerLoop drive taps and simulated time,
 * and the fake server's Received list shows which requests went out and in what order.
 */
using System.IO;
using System.Linq;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class LoginTests
    {
        /// <summary>
        /// Two identity numbers typed into the real-name box. The second constant is not used by
        /// any test in this file.
        /// </summary>
        public const string AdultId = "110101199003074514", MinorId = "110101201501011233";

        static bool IsOpen(UIDefine.Name name) => Singleton<UIModel>.Instance.IsUIActive(name);

        /// <summary>A new player's first start: the real-name box, then WeChat login.</summary>
        internal static void LogInAsNewPlayer()
        {
            Startup.ToLogin();
            Startup.Type("RealNameAuthentication/Panel/NameInputField", "张三");
            Startup.Type("RealNameAuthentication/Panel/IDNumberInputField", AdultId);
            Startup.Tap("RealNameAuthentication/Panel/Sure");
            PlayerLoop.Run(0.5f);
            Startup.Tap("Login/WeiXinLogin");
            Assert.True(PlayerLoop.RunUntil(() => IsOpen(UIDefine.Name.MainGame), 5f), "MainGame did not open");
        }

        /// <summary>Starts a new player whose saved app info has the text replaced.</summary>
        static void StartWithAppInfo(string text, string replacement)
        {
            var saves = Path.Combine(Path.GetTempPath(), "game-tests", System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(saves, "archive"));
            var appInfo = File.ReadAllText(Path.Combine(Application.dataPath, "StreamingAssets", "archive", "appinfo.json"));
            File.WriteAllText(Path.Combine(saves, "archive", "appinfo.json"), appInfo.Replace(text, replacement));
            Start.Boot.Run(saves);
        }

        [Fact]
        public void ANewPlayerLogsInThroughWeChatAndReachesMainGame()
        {
            if (Isolated.Enter(this)) return;
            LogInAsNewPlayer();
            Assert.False(IsOpen(UIDefine.Name.Login));
            // Only requests whose type is made only of letters are kept, so types such as
            // RED_PACK_COIN drop out, and log uploads and red-packet requests are skipped as well.
            // The first two remaining requests must be the WeChat login followed by LOGIN.
            Assert.Equal(new[] { "juniorWeixinLogin", "LOGIN" }, Start.Boot.Server.Received.Select(r => r.Type).Where(t => t.All(char.IsLetter) && t != "uploadLog" && !t.StartsWith("redPack")).Take(2));
            Assert.NotEqual("", Singleton<com.bribevex.Context.Game.NewerRedCoin.NewerRedCoinModel>.Instance.GetPlayerID());
        }

        [Fact]
        public void AStartWithASavedPlayerLogsInAtOnce()
        {
            if (Isolated.Enter(this)) return;
            var saves = Path.Combine(Path.GetTempPath(), "game-tests", System.Guid.NewGuid().ToString("N"));
            // The persistent data path is pointed at the same new folder that Boot.Run gets before
            // the player ID is stored, so that this start sees the saved ID.
            Application.persistentDataPath = saves;
            PlayerPrefs.SetString("playerID", "100777");
            Start.Boot.Run(saves);
            Assert.True(PlayerLoop.RunUntil(() => IsOpen(UIDefine.Name.MainGame), 10f));
            // No real-name box and no tap are needed here; the LOGIN request itself carries the
            // saved ID.
            Assert.Contains(Start.Boot.Server.Received, r => r.Type == "LOGIN" && r.Body.Contains("100777"));
        }

        [Fact]
        public void AServerErrorShowsItsText()
        {
            if (Isolated.Enter(this)) return;
            LogInAsNewPlayer();
            // The seven-day sign is sent twice. The second request is answered with a server
            // error, and its text must show up as a prompt.
            NewerRedCoinMessage.Instance.SendSevenDaySign();
            PlayerLoop.Run(0.5f);
            NewerRedCoinMessage.Instance.SendSevenDaySign();
            Assert.True(PlayerLoop.RunUntil(() => Startup.Prompted("今日次数已用完"), 2f));
        }

        [Fact]
        public void AnUnreachableServerAsksToLogInAgain()
        {
            if (Isolated.Enter(this)) return;
            // the saved app info points at a closed port: the red-packet and the login requests fail from the start
            StartWithAppInfo("\"ServerBaseURL\": \"http://127.0.0.1:18080/\"", "\"ServerBaseURL\": \"http://127.0.0.1:9/\"");
            Assert.True(PlayerLoop.RunUntil(() => IsOpen(UIDefine.Name.MessageBox1), 10f), "no reconnect box");
            PlayerLoop.Run(0.5f);
            Startup.Type("RealNameAuthentication/Panel/NameInputField", "张三"); // a new player's real-name box comes over it
            Startup.Type("RealNameAuthentication/Panel/IDNumberInputField", AdultId);
            Startup.Tap("RealNameAuthentication/Panel/Sure");
            // Only one MessageBox1 may be active even though both failing requests could raise
            // one.
            Assert.Single(Object.FindObjectsOfType<MessageBox1UIView>(), b => b.gameObject.activeInHierarchy);
            Assert.Equal(new[] { "提示", "网络连接失败，请检查网络后重试", "重新连接", "取消" },
                new[] { "Title/Text", "Content", "Confirm/Text", "Cancel/Text" }.Select(p => Startup.TextAt("MessageBox1/Panel/" + p)));
            var log = new System.Collections.Generic.List<string>();
            // Log messages are collected from here on, so the check that follows sees only what
            // the tap on Confirm logs.
            Application.logMessageReceived += (message, stack, type) => log.Add(message);
            Startup.Tap("MessageBox1/Panel/Confirm");
            Assert.Contains("[ChannelSDK] weixinLogin", log);
            Assert.True(PlayerLoop.RunUntil(() => log.Exists(l => l.Contains("juniorWeixinLogin 请求失败")), 5f));
            PlayerLoop.Run(0.5f);
            // Cancel closes the box without retrying again.
            Assert.Single(Object.FindObjectsOfType<MessageBox1UIView>(), b => b.gameObject.activeInHierarchy); // the failed retry asks again
            Startup.Tap("MessageBox1/Panel/Cancel");
            PlayerLoop.Run(0.5f);
            Assert.False(IsOpen(UIDefine.Name.MessageBox1));
        }

        [Fact]
        public void ANewerVersionAsksToDownloadIt()
        {
            if (Isolated.Enter(this)) return;
            // The saved app info now claims version 1.0.1, which makes the start offer a download
            // through MessageBox3.
            StartWithAppInfo("\"Version\": \"1.0.0\"", "\"Version\": \"1.0.1\"");
            Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("MessageBox3/Panel/Confirm") != null, 10f));
            PlayerLoop.Run(0.5f);
            var output = new StringWriter();
            var console = System.Console.Out;
            // The stubbed URL opener writes to the console, so console output is captured around
            // the tap and restored in finally.
            System.Console.SetOut(output);
            try { Startup.Tap("MessageBox3/Panel/Confirm"); }
            finally { System.Console.SetOut(console); }
            Assert.Contains("[OpenURL] http://127.0.0.1:18080/download", output.ToString());
        }
    }
}
