/*
 * Checks the debug gesture. Eleven two-finger taps turn on DebugSetting and ShowLog when a client
 * config enables debugging, and leave them off with the shipped config. The first test then
 * presses the panel's GUI buttons by their text and reads the log folder to see that the commands
 * ran.
 */
using System.IO;
using System.Linq;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class DebugTests
    {
        /// <summary>Ten two-finger taps and one more, within four seconds: ClientDebug's gesture.</summary>
        static void TwoFingerTaps()
        {
            // Eleven taps, each one frame with fingers 0 and 1 in Began and then one frame with
            // both in Ended.
            for (int i = 0; i < 11; i++)
                foreach (var phase in new[] { TouchPhase.Began, TouchPhase.Ended })
                {
                    Input.SetTouches(new Touch { fingerId = 0, phase = phase }, new Touch { fingerId = 1, phase = phase });
                    PlayerLoop.Frame();
                }
        }

        static void TapGUI(string text)
        {
            GUI.Tap(text);
            PlayerLoop.Frame();
        }

        /// <summary>
        /// The text of every file in the log folder, joined together.
        /// </summary>
        static string Logged() => string.Concat(Directory.GetFiles(Path.Combine(Application.persistentDataPath, "log")).Select(File.ReadAllText));

        [Fact]
        public void TwoFingerTapsOpenTheDebugPanelWhoseCommandsRun()
        {
            if (Isolated.Enter(this)) return;
            Startup.Run();
            // a client config that enables debugging, where the game reads the updated configs
            Directory.CreateDirectory(Path.GetDirectoryName(PathUtils.UpdateConfigPath));
            // The config is written after start, then the test waits for the login screen, by
            // which time the game has read it.
            File.WriteAllText(PathUtils.UpdateConfigPath, "#client\n{\"Channel\":\"Default\",\"IsEnableDebug\":true,\"DebugLogInReleaseBuild\":true,\"DatumResolution\":{\"x\":1080,\"y\":1920}}\n");
            Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("Login/WeiXinLogin") != null, 10f));
            var root = GameObject.Find("GameRoot");
            Assert.False(root.GetComponent<DebugSetting>().enabled);
            TwoFingerTaps();
            Assert.True(root.GetComponent<DebugSetting>().enabled && root.GetComponent<ShowLog>().enabled);
            PlayerLoop.Run(1f);
            // After one simulated second the measured frame rate is about 30.
            Assert.InRange(root.GetComponent<WFPS>().FPS, 29f, 31f);

            TapGUI("OpenSetting");
            TapGUI("显示UI"); // a toggle's text tells its state: UI shown
            Assert.False(Singleton<UIModel>.Instance.GetCanvas(SortingLayerType.Default).gameObject.activeSelf);
            // The toggle now shows its other text; tapping it shows the UI canvas again.
            TapGUI("隐藏UI");
            Assert.True(Singleton<UIModel>.Instance.GetCanvas(SortingLayerType.Default).gameObject.activeSelf);
            TapGUI("系统信息");
            TapGUI("切场景");
            TapGUI("Send");
            new GameObject("Main Camera", typeof(Camera)) { tag = "MainCamera" }; // the scene's camera, which the check moves
            TapGUI("UI性能");
            PlayerLoop.Run(0.5f);
            var logged = Logged();
            Assert.Contains("==SystemInfo==", logged);
            Assert.Contains("send release", logged);
            // Each command's result is read back from the log files.
            Assert.Contains("一个预设都没找到", logged);

            TapGUI("OpenLog");
            // The log view counts entries; Clear brings the count to zero.
            Assert.NotEqual(0, root.GetComponent<ShowLog>().LogCount);
            TapGUI("Clear");
            Assert.Equal(0, root.GetComponent<ShowLog>().LogCount);
        }

        [Fact]
        public void TheShippedClientConfigKeepsThePanelOff()
        {
            if (Isolated.Enter(this)) return;
            Startup.ToLogin();
            TwoFingerTaps();
            // With the shipped config, the same gesture leaves DebugSetting off.
            Assert.False(GameObject.Find("GameRoot").GetComponent<DebugSetting>().enabled);
        }
    }
}
