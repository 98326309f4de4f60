/*
 * Drives the activity screens through the running game and checks their texts, the requests the
 * server received and the models behind them. Each test starts from login or from MainGame through
 * the helpers below. It opens screens by dispatching OpenUISignal and advances frames with
 * PlayerLoop.Run or RunUntil before asserting, because screens are built and refreshed only as
 * frames run. Request totals from Sent let a test show that a repeated tap sent nothing new. The
 * gold-coin widgets are instantiated from their prefabs rather than found on a screen.
 */
using System.IO;
using System.Linq;
using com.bribevex;
using com.bribevex.Activity;
using com.bribevex.Common;
using com.bribevex.Context.Game.Activity;
using com.bribevex.Context.Game.Ball;
using com.bribevex.Context.Game3D.responder;
using com.bribevex.Context.UI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The activities: the phone-fragment draw, the new-player award and server gift screens, the dividend and the gold-coin widgets.</summary>
    public class ActivityTests
    {
        static ActivityModel Model => Singleton<ActivityModel>.Instance;
        static bool IsOpen(UIDefine.Name name) => Singleton<UIModel>.Instance.IsUIActive(name);
        static bool Active(string path) => GameObject.Find(path) != null;
        /// <summary>
        /// Counts the server's received requests of one type. Comparing totals before and after a
        /// tap shows whether that tap made a request.
        /// </summary>
        static int Sent(string type) => Start.Boot.Server.Received.Count(r => r.Type == type);
        static void Open(UIDefine.Name name)
        {
            // Opens the screen the way the game's commands do, then runs half a second of frames
            // so the screen exists before the caller looks for it.
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam { UIName = name });
            PlayerLoop.Run(0.5f);
        }
        /// <summary>A new player on MainGame, its screen started (the new-player guide is up).</summary>
        static void ToMainGame()
        {
            LoginTests.LogInAsNewPlayer();
            PlayerLoop.Run(0.5f);
        }
        /// <summary>A gold-coin widget as the editor places it on a screen.</summary>
        static string Widget(string name)
        {
            // Renaming drops the "(Clone)" suffix that Unity's Instantiate adds, so the returned
            // path finds the widget. The frame after the rename lets the widget's start code run
            // before the caller reads it.
            Object.Instantiate(Resources.Load<GameObject>("Prefabs/GoldCoins/" + name), GameObject.Find("UIRoot/Default").transform).name = name;
            PlayerLoop.Frame();
            return "UIRoot/Default/" + name;
        }

        [Fact]
        public void ThePhoneDrawSignsSpinsToTheServersCellAndAVideoGivesAnotherDraw()
        {
            if (Isolated.Enter(this)) return;
            ToMainGame();
            // Reaching MainGame alone has already sent exactly one PHONE_INIT.
            Assert.Equal(1, Sent("PHONE_INIT"));
            // Kept from MainGame and read again after the draw, where it must fall to "0".
            var badge = Singleton<UIModel>.Instance.GetActiveUI(UIDefine.Name.MainGame).transform.Find("Panel/Phone/RedDot/Times").GetComponent<UnityEngine.UI.Text>();
            Assert.Equal("2", badge.text); // the free draw and the day's sign
            // Asserted empty at the very end, so nothing may be gathered by Startup.Errors
            // anywhere in the sign, draw and video flow.
            var errors = Startup.Errors();
            Open(UIDefine.Name.ChipMain);
            // ChipMain's Times shows the single draw, while the badge's 2 also counted the
            // unsigned day.
            Assert.Equal("1", Startup.TextAt("ChipMain/Panel/Times/Value"));
            Assert.Equal("红包碎片", Startup.TextAt("ChipMain/Panel/Matters/MatterIconView2/Name"));
            Assert.Equal("第7天", Startup.TextAt("ChipMain/Panel/DailySign/Days/Day7/Day"));

            // Signing sends PHONE_SIGN, marks Day1 but not Day2 and credits one phone chip. The
            // second tap only prompts, so the PHONE_SIGN count stays at 1.
            Startup.Tap("ChipMain/Panel/DailySign/QianDao");
            PlayerLoop.Run(0.5f);
            Assert.Equal(1, Sent("PHONE_SIGN"));
            Assert.Equal("已签到", Startup.TextAt("ChipMain/Panel/DailySign/QianDao/Text"));
            Assert.True(Active("ChipMain/Panel/DailySign/Days/Day1/Signed") && !Active("ChipMain/Panel/DailySign/Days/Day2/Signed"));
            Assert.Equal("1", Startup.TextAt("ChipMain/Panel/PhoneChip/Value"));
            Startup.Tap("ChipMain/Panel/DailySign/QianDao");
            Assert.True(Startup.Prompted("今日已签到"));
            Assert.Equal(1, Sent("PHONE_SIGN"));

            GCPhoneDraw drawn = null;
            // Captures the server's draw so that the expected chip counts can follow whichever
            // cell was drawn.
            Singleton<ActivitySignalManager>.Instance.ViewSignalManager.StartChipTurnSignal.AddListener(d => drawn = d);
            Startup.Tap("ChipMain/Panel/StartTurn");
            // The draw must arrive within two seconds of frames. Taking it spends the only draw,
            // and the MainGame badge drops to 0 along with the screen's count.
            Assert.True(PlayerLoop.RunUntil(() => drawn != null, 2f));
            Assert.Equal("0", Startup.TextAt("ChipMain/Panel/Times/Value"));
            Assert.Equal("0", badge.text);
            Assert.True(PlayerLoop.RunUntil(() => IsOpen(UIDefine.Name.BallGetSomethingSuccess), 5f));
            PlayerLoop.Run(0.5f);
            // Only a PHONE_CHIP cell adds to the phone chips, on top of the 1 from signing, and
            // only a RED_PACK_CHIP cell fills the red chips. For example, a PHONE_CHIP cell with
            // num 3 expects "4" and "0".
            var type = ManagerMediator.DataManager.GetTableData<TableTemplatePhoneDrawShow>(drawn.id).ItemType;
            Assert.Equal((1 + (type == ItemType.PHONE_CHIP ? drawn.num : 0)).ToString(), Startup.TextAt("ChipMain/Panel/PhoneChip/Value"));
            Assert.Equal((type == ItemType.RED_PACK_CHIP ? drawn.num : 0).ToString(), Startup.TextAt("ChipMain/Panel/RedChip/Value"));
            Assert.Equal("×1", Startup.TextAt("BallGetSomethingSuccess/Panel/Value"));
            Assert.All(Enumerable.Range(1, 8), cell => Assert.NotNull(ManagerMediator.DataManager.GetTableData<TableTemplateItem>((int)ManagerMediator.DataManager.GetTableData<TableTemplatePhoneDrawShow>(cell).ItemType))); // every cell's prize box has its item
            Startup.Tap("BallGetSomethingSuccess/Panel/Ok");
            PlayerLoop.Run(0.5f);
            // With no draw left, StartTurn only prompts and sends no second PHONE_DRAW.
            Startup.Tap("ChipMain/Panel/StartTurn");
            Assert.True(Startup.Prompted("今日次数已用完"));
            Assert.Equal(1, Sent("PHONE_DRAW"));

            // The video grants a draw at once, shown as "1", and counts one ShowVideoCount on the
            // role record.
            Startup.Tap("ChipMain/Panel/ShiPinVideo");
            Assert.Equal("1", Startup.TextAt("ChipMain/Panel/Times/Value"));
            Assert.Equal(1, ManagerMediator.GameRecord.Role.ShowVideoCount);
            Assert.Empty(errors);
        }

        [Fact]
        public void ThePhoneDrawsRulesPanelPromptsAndQuit()
        {
            if (Isolated.Enter(this)) return;
            ToMainGame();
            Open(UIDefine.Name.ChipMain);
            // GuiZe shows the GongLue panel inside ChipMain, and GongLue's own Close hides it
            // without closing ChipMain.
            Startup.Tap("ChipMain/Panel/GuiZe");
            Assert.True(Active("ChipMain/GongLue"));
            Startup.Tap("ChipMain/GongLue/Close");
            Assert.False(Active("ChipMain/GongLue"));
            // None of the exchange and Address buttons changes a screen; each is checked only by
            // the exact prompt it shows.
            Startup.Tap("ChipMain/Panel/PhoneChip/DuiHuan");
            Assert.True(Startup.Prompted("手机碎片已集齐，请联系客服兑换"));
            Startup.Tap("ChipMain/Panel/PhoneChip/Address");
            Assert.True(Startup.Prompted("碎片不足"));
            Startup.Tap("ChipMain/Panel/RedChip/DuiHuan");
            Assert.True(Startup.Prompted("红包碎片已集齐，请联系客服兑换"));
            // ChipMain counts as closed only after the half second of frames that follows its
            // Close.
            Startup.Tap("ChipMain/Panel/Close");
            PlayerLoop.Run(0.5f);
            Assert.False(IsOpen(UIDefine.Name.ChipMain));
        }

        [Fact]
        public void TheDailyDrawsCountFreeVideosAndOpenedPacketsUpToTheirCapsAndStartAfreshOnANewDay()
        {
            if (Isolated.Enter(this)) return;
            Startup.ToLogin();
            // With 7 videos, 10 opened packets and 2 draws used, the expected 5 + 3 + 1 - 2 is 7.
            // The 7 videos count as no more than 5.
            Model.ShowVideoCount = 7;
            Model.OpenRedPacketCount = 10;
            Model.phoneDrawCount = 2;
            Model.SetChouJiangNums();
            Assert.Equal(5 + 3 + 1 - 2, Model.HaveChouJiangTimes);
            // With 7 videos the model reports that no video left can earn a draw.
            Assert.False(Model.IsHaveVideoCount());

            var role = ManagerMediator.GameRecord.Role;
            role.ShowVideoCount = 2;
            role.OpenRedPacketCount = 6;
            // A last draw time one day back makes LoadData start a new day. The role's counts are
            // dropped, leaving 0 videos and only the single free draw.
            role.LastGetChouJiangTime = System.DateTimeOffset.Now.AddDays(-1).ToUnixTimeMilliseconds();
            Model.LoadData();
            Assert.Equal((0, 1), (Model.ShowVideoCount, Model.HaveChouJiangTimes));
            // A last draw time of now keeps the role's counts, so the 2 videos and 6 packets are
            // read in. The expected 2 + 2 + 1 - 2 gives 3 draws.
            role.LastGetChouJiangTime = System.DateTimeOffset.Now.ToUnixTimeMilliseconds();
            Model.LoadData();
            Assert.Equal((2, 2 + 2 + 1 - 2), (Model.ShowVideoCount, Model.HaveChouJiangTimes));
        }

        [Fact]
        public void TheNewPlayerAwardAndServerGiftScreensOpenAndTheGiftStateReadsTheServersTasks()
        {
            if (Isolated.Enter(this)) return;
            Startup.ToLogin();
            // Each screen must be both registered open in UIModel and found in the scene as a root
            // object under its own name.
            foreach (var name in new[] { UIDefine.Name.NewerAwardMain, UIDefine.Name.NewerAwardRecord, UIDefine.Name.ServerGift })
            {
                Open(name);
                Assert.True(IsOpen(name) && Active(name.ToString()), name + " is not shown");
            }

            // A createTime two days back must give playerEnteredDay 3, so the day of creation
            // counts as day 1.
            var created = System.DateTimeOffset.Now.AddDays(-2).ToUnixTimeMilliseconds();
            var json = "{\"rewardNum\":2,\"createTime\":" + created + ",\"receivedIds\":[1],\"progress\":[{\"taskType\":\"GARAGE_LEVEL\",\"curNumber\":12},"
                + "{\"taskType\":\"INVITE_FRIEND\",\"curNumber\":1},{\"taskType\":\"VIDEO_VIEW\",\"curNumber\":5},{\"taskType\":\"YU_LE_CHENG\",\"curNumber\":4}]}";
            // The init message and the later gift message are parsed from the same JSON and must
            // produce the same state.
            foreach (var state in new[] { new ServerGiftState(JsonUtility.FromJson<GCServerGiftInit>(json)), new ServerGiftState(JsonUtility.FromJson<GCServerGift>(json)) })
            {
                // completedProgress is rewardNum (2). The four counts are matched to their
                // taskType, and taskCompleteInfo keeps the JSON order, so YU_LE_CHENG sits at
                // index 3.
                Assert.Equal((3, 2, 12, 1, 5, 4), (state.playerEnteredDay, state.completedProgress, state.gameLevel, state.inviteTimes, state.adsWatched, state.yuLeCheng));
                Assert.Equal(DailyTaskType.YU_LE_CHENG, state.taskCompleteInfo[3].dailyTaskType);
                Assert.Equal(new[] { 1 }, state.receivedTaskIDs);
            }
        }

        [Fact]
        public void TheDividendShowsTheDaysBonusAndItsQuestionsOpenTheirExplanations()
        {
            if (Isolated.Enter(this)) return;
            Startup.ToLogin();
            Open(UIDefine.Name.Dividend);
            // Opening registers Dividend in UIModel, but it is not yet found in the scene. The
            // texts are read only after the bonus is dispatched below.
            Assert.True(IsOpen(UIDefine.Name.Dividend) && !Active("Dividend"));
            Singleton<ActivitySignalManager>.Instance.ViewSignalManager.DividSetItemSignal.Dispatch(new GCDailyBonus
            {
                yesterdayBonus = 1.5f, historyBonus = 12.25f, bonus = 300, bonusPerson = 120, newPerson = 8, waitPerson = 30, bonusProgress = 62.5f,
                newRankList = new[] { new GCDailyBonus.NewRank { id = 1 }, new GCDailyBonus.NewRank { id = 2 } },
            });
            // Money values get two decimals and the 元 suffix, the bonus gets two decimals with no
            // suffix, head counts stay plain integers, and progress gets two decimals with a
            // percent sign. For example, 62.5f shows "62.50%".
            Assert.Equal(new[] { "1.50元", "12.25元", "300.00", "120", "8", "30", "62.50%" }, new[] { "AdIncome/YDayIc/txYDayIc", "AdIncome/HstyIc/txHstyIc",
                "XinDividend/DividendIc/txDividendIc", "XinDividend/txTotalNum", "XinDividend/txTodayIcNum", "XinDividend/txTodayDIcNum", "Process/txProcess" }.Select(p => Startup.TextAt("Dividend/" + p)));
            // With a two-entry rank list, the GetXingElementView (2) row is filled and no (3) row
            // is found.
            Assert.Equal(("玩家100002", "10:20", "成功招募5人"), (Startup.TextAt("Dividend/GetXingElementView (2)/txName"), Startup.TextAt("Dividend/GetXingElementView (2)/txTime"), Startup.TextAt("Dividend/GetXingElementView (2)/txTip")));
            Assert.False(Active("Dividend/GetXingElementView (3)"));

            // Each question button opens its explanation screen, and that screen's own button
            // (Close or btnKnow) must close it again.
            foreach (var (button, popUp, close) in new[] { ("XinDividend/QuestionDiv", UIDefine.Name.DividendScrp, "Close"), ("AdIncome/QuestionAd", UIDefine.Name.AdScrp, "btnKnow"), ("Process/Bg", UIDefine.Name.GetXingScrp, "Close") })
            {
                Startup.Tap("Dividend/" + button);
                PlayerLoop.Run(0.5f);
                Assert.True(IsOpen(popUp), popUp + " did not open");
                Startup.Tap(popUp + "/Panel/" + close);
                PlayerLoop.Run(0.5f);
                Assert.False(IsOpen(popUp));
            }
            Startup.Tap("Dividend/Close");
            PlayerLoop.Run(0.5f);
            Assert.False(IsOpen(UIDefine.Name.Dividend));
        }

        [Fact]
        public void TheTimingGoldCountsDownItsCooldownAndTheDailyGoldVibrates()
        {
            if (Isolated.Enter(this)) return;
            ToMainGame();
            var data = Singleton<ImportedActivityModel>.Instance.localActivityData.timingGoldData;
            // The last claim is one minute (60000 ms) before server time, and the tip shows 9
            // minutes left, so the cooldown is 10 minutes.
            data.lastReceiveTime = ManagerMediator.SystemTimeManager.ServerTime - 60000;
            var timing = Widget("TimingGold");
            Assert.Equal("00:09:00后可领取", Startup.TextAt(timing + "/Tip"));
            Startup.Tap(timing);
            Assert.True(Startup.Prompted("未到领取时间"));
            // With lastReceiveTime 0 the cooldown is long over, and after the tap the tip no
            // longer counts down.
            data.lastReceiveTime = 0;
            Startup.Tap(timing);
            Assert.Equal("可领取", Startup.TextAt(timing + "/Tip"));
            // A dailyCount at the day's cap makes the next tap prompt instead of granting coins.
            data.dailyCount = ImportedActivityModel.EVERYDAY_GET_GOLD_COINS_NUM;
            Startup.Tap(timing);
            Assert.True(Startup.Prompted("今日次数已用完"));

            var daily = Widget("DailyGold");
            // The vibration is visible only as a ChannelSDK line on the console, so console output
            // is captured for the tap alone. The finally block restores the console even if the
            // tap throws.
            var output = new StringWriter();
            var console = System.Console.Out;
            System.Console.SetOut(output);
            try { Startup.Tap(daily); }
            finally { System.Console.SetOut(console); }
            Assert.Contains("[ChannelSDK] Vibrate", output.ToString());
        }

        [Fact]
        public void TheLevelRedPacketWaitsForItsLevelThenOpensTheRedPacket()
        {
            if (Isolated.Enter(this)) return;
            ToMainGame();
            var widget = Widget("LevelRedPacket");
            // Below level 5 the widget shows its level tip and no red dot, and a tap only prompts.
            Assert.Equal("第5关可领取", Startup.TextAt(widget + "/Tip"));
            Assert.False(Active(widget + "/RedDot"));
            Startup.Tap(widget);
            Assert.True(Startup.Prompted("未达到领取关卡"));

            // After the level is set, the widget rereads it when BilliardLevelRedPackRefresh is
            // dispatched. A real level-up raises that same event, as BallTests checks.
            Singleton<BallModel>.Instance.Level = 5;
            Singleton<NResponder>.Instance.dispatchEvent("BilliardLevelRedPackRefresh");
            Assert.Equal("可领取", Startup.TextAt(widget + "/Tip"));
            Assert.True(Active(widget + "/RedDot") && Active(widget + "/Spine"));
            // At level 5 the tap records BilliardLevelRedPacket as the type of red packet being
            // opened.
            Startup.Tap(widget);
            Assert.Equal(OpenRedPacketType.BilliardLevelRedPacket, Singleton<ImportedActivityModel>.Instance.OpenRedPacketType);
        }
    }
}
