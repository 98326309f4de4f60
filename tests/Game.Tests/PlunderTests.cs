/*
 * Tests of the red-packet plunder feature: the main screen with its five enemies and its tabs, the
 * battle with its moving slider and result panel, revenge on a robbery, the notice of new
 * robberies, and the daily reset done by RedPacketPlunderModel.LoadData. Helpers log in, open the
 * main screen, capture Unity log lines and stop a battle under a fixed UnityEngine.Random seed so
 * the outcome repeats. Tests read state from the model singleton, from the live role in
 * ManagerMediator.GameRecord, and from a new GameRecord with RoleId 1 to see what was stored.
 * Screen content is checked through GameObject paths built from the Main, Battle and Notice
 * prefixes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.bribevex;
using com.bribevex.Common;
using com.bribevex.Context.Game.RedPacketPlunder;
using com.bribevex.Context.UI;
using com.bribevex.SDK.RedPacket;
using UnityEngine;
using Xunit;
using static com.bribevex.Common.RoleSetting;

namespace Game.Tests
{
    public class PlunderTests
    {
        /// <summary>
        /// Enemy and Robbed point at a row of the enemy list (Panel1) and of the robbed list
        /// (Panel2); GameObject.Find returns the first active match, so these paths reach the first
        /// row whose target is active.
        /// </summary>
        const string Main = "RedPacketPlunderMain/", Battle = "RedPacketPlunderBattle/", Notice = "RedPacketPlunderNotice/",
            Enemy = Main + "Menu/Panel/Panel1/ScrollView/Content/RedPacketPlunderEnemyElementView/",
            Robbed = Main + "Menu/Panel/Panel2/ScrollView/Content/RedPacketPlunderRobbedElementView/";

        static RedPacketPlunderModel Model => Singleton<RedPacketPlunderModel>.Instance;
        /// <summary>
        /// Role is the live in-memory role; tests that need the stored copy build a new GameRecord
        /// with RoleId 1 instead.
        /// </summary>
        static RoleSetting Role => ManagerMediator.GameRecord.Role;
        static bool IsOpen(UIDefine.Name name) => Singleton<UIModel>.Instance.IsUIActive(name);
        /// <summary>
        /// GameObject.Find skips inactive objects, so Shown is true only for objects that are
        /// active in the hierarchy.
        /// </summary>
        static bool Shown(string path) => GameObject.Find(path) != null;
        /// <summary>
        /// Tests treat 3600000 of this timestamp as one hour, as in Now - 3600000.
        /// </summary>
        static long Now => ManagerMediator.SystemTimeManager.GetTimeStamp();
        /// <summary>
        /// Only messages logged after this call are caught, each stored as its log type, a space
        /// and the message, for example "Log [ChannelSDK] ShowVideo...". Where the call sits
        /// decides what a test sees: before OpenMain it catches the banner, and after OpenMain only
        /// what the Change tap logs. The handler stays subscribed for the rest of the run.
        /// </summary>
        static List<string> Log()
        {
            var log = new List<string>();
            Application.logMessageReceived += (message, stack, type) => log.Add(type + " " + message);
            return log;
        }

        /// <summary>A player logs in, MainGame shows, and the player closes the notice of robberies if there were any.</summary>
        static void LogIn()
        {
            Startup.AsReturningPlayer();
        }

        /// <summary>A new player logs in and opens the plunder screen (MainGame hides its button: the code's own switch, BallModel.IsNewHongbaonbi).</summary>
        static void OpenMain()
        {
            LogIn();
            // The screen is opened by signal rather than by a tap, then given 0.5 seconds before
            // IsOpen is checked.
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam { UIName = UIDefine.Name.RedPacketPlunderMain });
            PlayerLoop.Run(0.5f);
            Assert.True(IsOpen(UIDefine.Name.RedPacketPlunderMain));
        }

        /// <summary>Taps Stop on the battle screen with the odds' seed given, and waits for the result.</summary>
        static void Stop(int seed)
        {
            // The seed is set right before Stop so that the battle's random draw repeats; in these
            // tests seed 1 wins and seed 0 loses.
            UnityEngine.Random.InitState(seed);
            Startup.Tap(Battle + "Panel/Stop");
            // Right after the tap the result panel is not up yet; it appears only within the 0.4
            // seconds run next.
            Assert.False(Shown(Battle + "PanelResult"));
            PlayerLoop.Run(0.4f);
        }

        [Fact]
        public void TheMainScreenShowsTheBannerTheFiveEnemiesAndItsTabsAndQuits()
        {
            if (Isolated.Enter(this)) return;
            var log = Log();
            OpenMain();
            Assert.Contains("Log [ChannelSDK] showBannerAdRect", log);
            // A fresh day starts with 3 attempts, which the later tests count down from.
            Assert.Equal("3", Startup.TextAt(Main + "UpPanel/Times/Value"));
            Assert.Equal(5, GameObject.Find(Main + "Menu/Panel/Panel1/ScrollView/Content").transform.childCount);
            // Each enemy row's name is "玩家" followed by that enemy's PlayerID, here the enemy
            // under key 0 in the first row.
            Assert.Equal("玩家" + Model.RedPacketPlunderEnemyDictionary[0].PlayerID, Startup.TextAt(Enemy + "Name"));

            Startup.Tap(Main + "Menu/Toggle/Toggle3");
            // The third tab shows its Select mark and hides Panel1; the success count starts at 0,
            // and neither Btn_Add nor Change is shown on this tab.
            Assert.True(Shown(Main + "Menu/Toggle/Toggle3/Select") && !Shown(Main + "Menu/Panel/Panel1"));
            Assert.Equal("0", Startup.TextAt(Main + "UpPanel/Times_Success/Value"));
            Assert.False(Shown(Main + "UpPanel/Btn_Add") || Shown(Main + "UpPanel/Change"));

            Startup.Tap(Main + "Quit");
            PlayerLoop.Run(0.5f);
            Assert.False(IsOpen(UIDefine.Name.RedPacketPlunderMain));
        }

        [Fact]
        public void ChangeRerollsTheFiveEnemiesAfterAVideo()
        {
            if (Isolated.Enter(this)) return;
            OpenMain();
            var log = Log();
            // The first enemy's ID is kept so that the reroll after the video can be seen as a
            // change.
            var before = Model.RedPacketPlunderEnemyDictionary[0].PlayerID;
            Startup.Tap(Main + "UpPanel/Change");
            PlayerLoop.Run(0.2f);
            Assert.Contains(log, l => l.StartsWith("Log [ChannelSDK] ShowVideo"));
            Assert.NotEqual(before, Model.RedPacketPlunderEnemyDictionary[0].PlayerID);
            Assert.Equal("玩家" + Model.RedPacketPlunderEnemyDictionary[0].PlayerID, Startup.TextAt(Enemy + "Name"));
        }

        [Fact]
        public void AddGivesAnAttemptAfterAVideoAndCountsTheCooldownDown()
        {
            if (Isolated.Enter(this)) return;
            OpenMain();
            Startup.Tap(Main + "UpPanel/Btn_Add");
            // 1.5 seconds are run so that the cooldown text is live; it must read between 00:04:50
            // and 00:04:59, and the add button is hidden while it runs.
            PlayerLoop.Run(1.5f);
            Assert.Equal("4", Startup.TextAt(Main + "UpPanel/Times/Value"));
            Assert.Matches("^00:04:5[0-9]$", Startup.TextAt(Main + "UpPanel/TimeCD/value"));
            Assert.False(Shown(Main + "UpPanel/Btn_Add"));
            // The stored role has the fourth attempt too, not just the label.
            Assert.Equal(4, new GameRecord { RoleId = 1 }.Role.RemainTimesRedPacketPlunder);
        }

        [Fact]
        public void AWonBattleMarksTheEnemySpendsAnAttemptAddsARecordAndRefreshesTheMainScreen()
        {
            if (Isolated.Enter(this)) return;
            OpenMain();
            // The pool and the player's money are set before the battle starts, so the win does
            // not depend on values left over from login.
            Model.CurPoolAmount = 100;
            RedPacketManager.Instance.SetPlayerMoney(0.5f);
            var enemy = Model.RedPacketPlunderEnemyDictionary[0];
            Startup.Tap(Enemy + "Btn_QiangDuo");
            PlayerLoop.Run(0.1f);
            Assert.Equal("玩家" + enemy.PlayerID, Startup.TextAt(Battle + "Panel/PlayOther/value"));
            // The player's own name is "玩家" followed by digit, letter, digit, letter and two
            // digits.
            Assert.Matches("^玩家[0-9][a-z][0-9][a-z][0-9]{2}$", Startup.TextAt(Battle + "Panel/PlayMine/value"));
            var slider = GameObject.Find(Battle + "Panel/Battle/Move").transform;
            var x = slider.localPosition.x;
            // One frame must move the slider, which shows the battle is running before Stop.
            PlayerLoop.Frame();
            Assert.NotEqual(x, slider.localPosition.x);

            Stop(1);
            Assert.True(Shown(Battle + "PanelResult/Title_Success") && !Shown(Battle + "PanelResult/Title_Fail"));
            Assert.True(enemy.IsPlunder && enemy.IsSuccess);
            // The win spends one attempt, taking it from 3 to 2 in the model and in the stored
            // role.
            Assert.Equal(2, Model.RemainTimesRedPacketPlunder);
            var saved = new GameRecord { RoleId = 1 }.Role;
            Assert.Equal(2, saved.RemainTimesRedPacketPlunder);
            Assert.Equal(enemy.PlayerID, saved.RedPacketPlunderRecordDictionary[0].PlayerID);
            // The money label divides ChangeMoneyNum by 100, so 50 shows as "+0.5元".
            Assert.Equal("+" + saved.RedPacketPlunderRecordDictionary[0].ChangeMoneyNum / 100f + "元", Startup.TextAt(Battle + "PanelResult/Moey_Success/Value"));
            Assert.Equal("2", Startup.TextAt(Main + "UpPanel/Times/Value"));
            var row = GameObject.Find(Enemy + "Name").transform.parent;
            // activeSelf is read through the row found from its Name child, because
            // GameObject.Find cannot reach the hidden button.
            Assert.True(row.Find("Success").gameObject.activeSelf && !row.Find("Btn_QiangDuo").gameObject.activeSelf);

            Startup.Tap(Battle + "PanelResult/Close");
            PlayerLoop.Run(0.5f);
            Assert.False(IsOpen(UIDefine.Name.RedPacketPlunderBattle));
            Startup.Tap(Main + "Menu/Toggle/Toggle3");
            // Once the battle screen is closed, the record tab counts the one success and lists
            // this enemy first.
            Assert.Equal("1", Startup.TextAt(Main + "UpPanel/Times_Success/Value"));
            Assert.Equal("玩家" + enemy.PlayerID, Startup.TextAt(Main + "Menu/Panel/Panel3/ScrollView/Content/RedPacketPlunderRecordElementView/Name"));
        }

        [Fact]
        public void AWonBattleWithAnEmptyPoolGainsNothing()
        {
            if (Isolated.Enter(this)) return;
            OpenMain();
            Model.CurPoolAmount = 100;
            RedPacketManager.Instance.SetPlayerMoney(0.5f);
            Startup.Tap(Enemy + "Btn_QiangDuo");
            PlayerLoop.Run(0.1f);
            Stop(1);
            // The first win with a full pool must gain something, which sets apart the empty-pool
            // case that follows.
            Assert.NotEqual("+0元", Startup.TextAt(Battle + "PanelResult/Moey_Success/Value"));
            Startup.Tap(Battle + "PanelResult/Close");
            PlayerLoop.Run(0.5f);

            // The second battle runs with an empty pool, RedPacketPlunderSuccessAfterNum at 0 and
            // isHaveRedCash on.
            Model.CurPoolAmount = 0;
            Model.RedPacketPlunderSuccessAfterNum = 0;
            RedPacketManager.Instance.isHaveRedCash = true;
            // Row 0's button is hidden after the first win, so the Enemy path's Find reaches the
            // button of row 1, which is the enemy under key 1.
            var enemy = Model.RedPacketPlunderEnemyDictionary[1];
            var money = enemy.MoneyNum;
            Startup.Tap(Enemy + "Btn_QiangDuo");
            PlayerLoop.Run(0.1f);
            Stop(1);
            Assert.True(enemy.IsPlunder && enemy.IsSuccess);
            Assert.Equal(0f, Model.CurPoolAmount);
            Assert.Equal("+0元", Startup.TextAt(Battle + "PanelResult/Moey_Success/Value"));
            // An empty pool gives "+0元", leaves the pool at 0 and takes nothing from the enemy's
            // MoneyNum.
            Assert.Equal(money, enemy.MoneyNum);
        }

        [Fact]
        public void WithNoAttemptsLeftARowOnlyPrompts()
        {
            if (Isolated.Enter(this)) return;
            OpenMain();
            Model.RemainTimesRedPacketPlunder = 0;
            Startup.Tap(Enemy + "Btn_QiangDuo");
            // With 0 attempts the tap only prompts that today's attempts are used up, and no
            // battle screen opens.
            Assert.True(PlayerLoop.RunUntil(() => Startup.Prompted("今日抢夺次数已用完"), 2f));
            Assert.False(IsOpen(UIDefine.Name.RedPacketPlunderBattle));
        }

        [Fact]
        public void ARobbedRowOpensARevengeBattleThatMarksTheRobbery()
        {
            if (Isolated.Enter(this)) return;
            OpenMain();
            Model.RedPacketPlunderRobbedDictionary.Clear();
            // A robbery by player "123456" an hour ago for 500; the robbed row shows it as "-5元",
            // that is 500 / 100.
            var robbery = new RedPacketPlunderData("123456", 0, false, false, Now - 3600000, 500);
            Model.RedPacketPlunderRobbedDictionary.Add(0, robbery);
            Startup.Tap(Main + "Menu/Toggle/Toggle2");
            Assert.Equal("-5元", Startup.TextAt(Robbed + "Money"));
            Startup.Tap(Robbed + "Btn_QiangDuo");
            PlayerLoop.Run(0.1f);
            Assert.Equal("玩家123456", Startup.TextAt(Battle + "Panel/PlayOther/value"));

            Stop(0);
            Assert.True(Shown(Battle + "PanelResult/Title_Fail") && Shown(Battle + "PanelResult/Moey_Fail"));
            Assert.True(robbery.IsPlunder && !robbery.IsSuccess);
            // A lost revenge battle still spends an attempt (3 to 2), marks the robbery as
            // plundered but not successful, and adds no record.
            Assert.Equal(2, Model.RemainTimesRedPacketPlunder);
            Assert.Equal(0, Model.RedPacketPlunderRecordDictionary.Count);
            // The row swaps its button for the Fild mark.
            Assert.True(Shown(Robbed + "Fild") && !Shown(Robbed + "Btn_QiangDuo"));
        }

        [Fact]
        public void NewRobberiesOpenTheNoticeOnMainGameAndGoToOpensTheRobbedTab()
        {
            if (Isolated.Enter(this)) return;
            LogIn();
            // MainGame is closed so that opening it again, after the robberies are set up, is what
            // brings up the notice.
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.MainGame);
            PlayerLoop.Run(0.5f);
            Model.RedPacketPlunderRobbedDictionary.Clear();
            // LastRobbedListNum is zeroed together with the cleared list, so both robberies added
            // next are counted from nothing.
            Role.LastRobbedListNum = 0;
            Model.RedPacketPlunderRobbedDictionary.Add(0, new RedPacketPlunderData("111111", 0, false, false, Now - 7200000, 100));
            Model.RedPacketPlunderRobbedDictionary.Add(1, new RedPacketPlunderData("222222", 0, false, false, Now - 3600000, 300));

            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam { UIName = UIDefine.Name.MainGame });
            Assert.True(PlayerLoop.RunUntil(() => IsOpen(UIDefine.Name.RedPacketPlunderNotice), 2f));
            PlayerLoop.Run(0.5f);
            // The notice names the newer robbery, made an hour ago by 222222 for 300 (3元), and not
            // the one two hours ago.
            Assert.Equal("玩家222222抢走了你3元", Startup.TextAt(Notice + "Panel/Info"));

            if (IsOpen(UIDefine.Name.SevenDaySign)) Startup.Tap("SevenDaySign/Bg/Content/CloseBtn"); // MainGame's daily sign-in box comes over the notice
            Startup.Tap(Notice + "Panel/GoTo");
            PlayerLoop.Run(0.5f);
            Assert.False(IsOpen(UIDefine.Name.RedPacketPlunderNotice));
            // GoTo closes the notice and opens the main screen on the second tab, whose first row
            // is the newest robbery.
            Assert.True(Shown(Main + "Menu/Toggle/Toggle2/Select"));
            Assert.Equal("玩家222222", Startup.TextAt(Robbed + "Name"));
        }

        [Fact]
        public void TheNoticeWithNoRobberiesOpensEmpty()
        {
            if (Isolated.Enter(this)) return;
            LogIn();
            Model.RedPacketPlunderRobbedDictionary.Clear();
            var log = Log();
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam { UIName = UIDefine.Name.RedPacketPlunderNotice });
            Assert.True(PlayerLoop.RunUntil(() => IsOpen(UIDefine.Name.RedPacketPlunderNotice), 2f));
            PlayerLoop.Run(0.5f);
            // An empty robbed list must open the notice without any log line starting with
            // "Exception".
            Assert.DoesNotContain(log, l => l.StartsWith("Exception"));
        }

        [Fact]
        public void ANewDayResetsTheAttemptsAndEnemiesAndAddsTheRobberiesSinceTheLastLogin()
        {
            if (Isolated.Enter(this)) return;
            LogIn();
            // (3 * 24 + 1) hours = 73 hours back, so the last plunder day and the last login both
            // lie three days and one hour before now.
            long last = Now - (3 * 24 + 1) * 3600000L;
            Role.LastTimeRedPacketPlunder = Role.LastLoginTime = Role.LastLoginServerTime = last;
            Role.RemainTimesRedPacketPlunder = 0;
            Role.RedPacketPlunderEnemyDictionary[0].IsPlunder = true;
            // The role is emptied of robberies and the pool is zeroed, so that whatever LoadData
            // adds can be summed on its own.
            Role.LastTimeRobbedTimesList = new List<string> { "1|2" };
            Role.TodayRobbedTimesList = new List<string>();
            Role.RedPacketPlunderRobbedDictionary = new RedPacketPlunderCollectionSerializableDictionary();
            Role.CurPoolAmount = 0;

            // Because the last day is in the past, LoadData resets to 3 attempts and five enemies
            // none of which is plundered, and adds robberies for the days since the last login.
            Model.LoadData();
            Assert.Equal(3, Model.RemainTimesRedPacketPlunder);
            Assert.Equal(5, Model.RedPacketPlunderEnemyDictionary.Count);
            Assert.DoesNotContain(Model.RedPacketPlunderEnemyDictionary, e => e.Value.IsPlunder);
            var robbed = Model.RedPacketPlunderRobbedDictionary.Select(e => e.Value).ToList();
            var days = robbed.Select(r => ManagerMediator.SystemTimeManager.ConvertIntDateTime(r.Time).Date).ToList();
            // Among the dates of the added robberies are the day of the last login and yesterday.
            Assert.Contains(ManagerMediator.SystemTimeManager.ConvertIntDateTime(last).Date, days);
            Assert.Contains(DateTime.Today.AddDays(-1), days);
            // With the pool zeroed first, it must equal the sum of the added robberies'
            // ChangeMoneyNum.
            Assert.Equal(robbed.Sum(r => r.ChangeMoneyNum), Model.CurPoolAmount);
            var saved = new GameRecord { RoleId = 1 }.Role;
            Assert.Equal(robbed.Count, saved.RedPacketPlunderRobbedDictionary.Count);
            // The reset is stored too: a later login time and 3 attempts.
            Assert.True(saved.LastLoginTime > last && saved.RemainTimesRedPacketPlunder == 3);
        }

        [Fact]
        public void OnTheSameDayTheAttemptsEnemiesAndRobberiesStay()
        {
            if (Isolated.Enter(this)) return;
            LogIn();
            Assert.NotEqual(0, Role.LastLoginTime); // a fresh save's first day ran through, before the login
            Assert.True(ManagerMediator.SystemTimeManager.IsToday(new GameRecord { RoleId = 1 }.Role.LastTimeRedPacketPlunder));
            // The attempts are lowered to 1 on the live role, so a LoadData that reset them would
            // be seen.
            Role.RemainTimesRedPacketPlunder = 1;
            var enemy = Model.RedPacketPlunderEnemyDictionary[0].PlayerID;
            var robbed = Model.RedPacketPlunderRobbedDictionary.Count;
            Model.LoadData();
            Assert.Equal(1, Model.RemainTimesRedPacketPlunder);
            Assert.Equal(enemy, Model.RedPacketPlunderEnemyDictionary[0].PlayerID);
            Assert.Equal(robbed, Model.RedPacketPlunderRobbedDictionary.Count);
        }
    }
}
