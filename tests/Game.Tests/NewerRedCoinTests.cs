/*
 * Tests for the red-coin money system. The player collects red coins from sign-ins, free and video
 * offers and level-ups, paper money from the wallet, work and plan tasks, and then withdraws on
 * the TiXian screen. Most tests start as a returning player past the guide, tap by object path,
 * wait with PlayerLoop, and check three things: the UI text, the NewerRedCoinModel player data and
 * the request bodies the fake server received. Some tests first set the model's counters directly
 * so that a limit is reached without playing up to it. The last test walks the new-player guide
 * step by step.
 */
using System;
using System.IO;
using System.Linq;
using com.bribevex.Common;
using com.bribevex.Context.Game.NewerRedCoin;
using com.bribevex.Context.UI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The red-coin money system: sign-in, red coins, wallet, plan, work, withdraw, records and the new-player guide.</summary>
    public class NewerRedCoinTests
    {
        static bool IsOpen(UIDefine.Name name) => Singleton<UIModel>.Instance.IsUIActive(name);
        static NewerRedCoinModel Model => Singleton<NewerRedCoinModel>.Instance;
        /// <summary>
        /// Returns the bodies of all received requests of one type, in the order they arrived.
        /// </summary>
        static string[] Sent(string type) => Start.Boot.Server.Received.Where(r => r.Type == type).Select(r => r.Body).ToArray();
        /// <summary>
        /// Waits up to three seconds for the screen to open, then runs another half second before
        /// the caller reads or taps anything on it.
        /// </summary>
        static void Open(UIDefine.Name name)
        {
            Assert.True(PlayerLoop.RunUntil(() => IsOpen(name), 3f), name + " did not open");
            PlayerLoop.Run(0.5f);
        }
        static bool Active(string path) => GameObject.Find(path) != null;
        /// <summary>
        /// Finds the child at the given index of a scrolling list's content and then a path inside
        /// that child. It throws if either part is missing.
        /// </summary>
        static Transform Element(string list, int index, string path) => GameObject.Find(list).transform.GetChild(index).Find(path);
        static string TextIn(string list, int index, string path) => Element(list, index, path).GetComponent<UnityEngine.UI.Text>().text;
        /// <summary>
        /// Taps the list element and runs one frame, so the handler's immediate effects are visible
        /// to the assertions that follow.
        /// </summary>
        static void TapIn(string list, int index, string path) { UnityEngine.EventSystems.EventSystem.Tap(Element(list, index, path).gameObject); PlayerLoop.Frame(); }

        static void StartPastTheGuide()
        {
            Startup.AsReturningPlayer();
            Open(UIDefine.Name.MainGame);
        }

        [Fact]
        public void TheSevenDaySignGivesRedCoinsAndTheTenDaySignCountsTheDay()
        {
            if (Isolated.Enter(this)) return;
            StartPastTheGuide();
            Startup.Tap("MainGame/Panel/NewerRedCoin/SignBtn");
            Open(UIDefine.Name.SevenDaySign);
            // The seven-day sign on day one pays 100 red coins. The reward screen, the SIGN_REWARD
            // request, the tick on Day1 and the hub money value of 100 all have to agree.
            Startup.Tap("SevenDaySign/Bg/Content/SevenSign/SignBtn");
            Open(UIDefine.Name.GetCoinReward);
            Assert.Contains("SIGN_REWARD", Start.Boot.Server.Received.Select(r => r.Type));
            PlayerLoop.Run(0.5f);
            Assert.Equal("获取<color=#FB4445>100</color>", Startup.TextAt("GetCoinReward/Bg/Text1"));
            Assert.Equal("已签到", Startup.TextAt("SevenDaySign/Bg/Content/SevenSign/SignBtn/Text"));
            Assert.True(Active("SevenDaySign/Bg/Content/SevenSign/Day1/Gou"));
            Assert.Equal("100", Startup.TextAt("MainGame/Panel/NewerRedCoin/Money/Value"));
            Startup.Tap("GetCoinReward/Bg/RecBtn");
            PlayerLoop.Run(0.5f);

            // The ten-day sign sends SIGN with signType 1 and counts day 1 of 10. A second tap on
            // the same day only gives the already-signed prompt.
            Startup.Tap("SevenDaySign/Bg/Content/TenSign/SignBtn");
            Assert.True(PlayerLoop.RunUntil(() => Startup.Prompted("签到成功"), 2f));
            Assert.Contains(Sent("SIGN"), b => b.Contains("\"signType\":1"));
            Assert.Equal("已连续签到1/10天", Startup.TextAt("SevenDaySign/Bg/Content/TenSign/DesBg/Text3"));
            Startup.Tap("SevenDaySign/Bg/Content/TenSign/SignBtn");
            Assert.True(Startup.Prompted("今日已签到"));
        }

        [Fact]
        public void SignsRefuseWhenDoneAndTheTenthDayOnlyQueues()
        {
            if (Isolated.Enter(this)) return;
            StartPastTheGuide();
            // Seven days means the seven-day rewards are all taken. Ten days on the other sign
            // gives only the queue prompt, and no SIGN request is sent at all.
            Model.playerInfo.intData.redPackCoinSignDays = 7;
            Model.playerInfo.intData.cashSignDays = 10;
            Startup.Tap("MainGame/Panel/NewerRedCoin/SignBtn");
            Open(UIDefine.Name.SevenDaySign);
            Assert.True(Active("SevenDaySign/Bg/Content/SevenSign/Day7/Gou"));
            Startup.Tap("SevenDaySign/Bg/Content/SevenSign/SignBtn");
            Assert.True(Startup.Prompted("奖励已领取完毕"));
            Startup.Tap("SevenDaySign/Bg/Content/TenSign/SignBtn");
            Assert.True(Startup.Prompted("提现人数较多，排队申请中"));
            PlayerLoop.Run(0.5f);
            Assert.DoesNotContain("SIGN", Start.Boot.Server.Received.Select(r => r.Type));
        }

        [Fact]
        public void AFreeRedCoinIsCreditedAndShownInYuan()
        {
            if (Isolated.Enter(this)) return;
            StartPastTheGuide();
            Startup.Tap("MainGame/Panel/NewerRedCoin/FreeBtn");
            Open(UIDefine.Name.GetRedCoin);
            var coins = long.Parse(Startup.TextAt("GetRedCoin/Bg/Reward/Num"));
            // The yuan value is the coin count divided by 10000 with two decimals. For example,
            // 1200 coins show as 0.12.
            Assert.Equal($"领取后可获得：{coins / 10000f:f2}元", Startup.TextAt("GetRedCoin/Bg/RecText"));
            // The close button is hidden when GetRedCoin first opens.
            Assert.False(Active("GetRedCoin/Bg/CloseBtn"));
            Startup.Tap("GetRedCoin/Bg/RecBtn");
            Open(UIDefine.Name.GetCoinReward);
            // The trailing comma after the coin value stops a count such as 1200 from matching a
            // body that holds 12000.
            Assert.Contains(Sent("RED_PACK_COIN"), b => b.Contains($"\"coin\":{coins},") && b.Contains("免费领红包"));
            Assert.Equal($"点击领取后得<color=#FB4445>{coins / 10000f:f2}</color>元", Startup.TextAt("GetCoinReward/Bg/Text2"));
            Assert.Equal(coins.ToString(), Startup.TextAt("MainGame/Panel/NewerRedCoin/Money/Value"));
            // Receiving one free red coin lowers the remaining count from 5 to 4.
            Assert.Equal("剩余4次", Startup.TextAt("MainGame/Panel/NewerRedCoin/FreeBtn/RemainNum/Text"));
            Startup.Tap("GetCoinReward/Bg/RecBtn");
            PlayerLoop.Run(0.5f);
            Assert.False(IsOpen(UIDefine.Name.GetCoinReward));
            // Closing the reward screen sends CLIENT_DATA.
            Assert.Contains("CLIENT_DATA", Start.Boot.Server.Received.Select(r => r.Type));
        }

        [Fact]
        public void AVideoTriplesTheRedCoinAndTheCloseButtonComesAfterThreeSeconds()
        {
            if (Isolated.Enter(this)) return;
            StartPastTheGuide();
            Startup.Tap("MainGame/Panel/NewerRedCoin/FreeBtn");
            Open(UIDefine.Name.GetRedCoin);
            var coins = long.Parse(Startup.TextAt("GetRedCoin/Bg/Reward/Num"));
            // The triple button sends VIDEO with type 3, and the credit is three times the offered
            // count.
            Startup.Tap("GetRedCoin/Bg/ThreeRecBtn");
            Open(UIDefine.Name.GetCoinReward);
            Assert.Contains(Sent("VIDEO"), b => b.Contains("\"type\":3"));
            Assert.Contains(Sent("RED_PACK_COIN"), b => b.Contains($"\"coin\":{coins * 3},"));
            Startup.Tap("GetCoinReward/Bg/RecBtn");
            PlayerLoop.Run(0.5f);

            Startup.Tap("MainGame/Panel/NewerRedCoin/FreeBtn");
            Open(UIDefine.Name.GetRedCoin);
            // At two seconds the close button is still absent. One second later it can be tapped.
            PlayerLoop.Run(2f);
            Assert.False(Active("GetRedCoin/Bg/CloseBtn"));
            PlayerLoop.Run(1f);
            Startup.Tap("GetRedCoin/Bg/CloseBtn");
            PlayerLoop.Run(0.5f);
            Assert.False(IsOpen(UIDefine.Name.GetRedCoin));
            // Closing without receiving leaves the count at 4, so only the first red coin, the one
            // that was received, used up a free turn.
            Assert.Equal("剩余4次", Startup.TextAt("MainGame/Panel/NewerRedCoin/FreeBtn/RemainNum/Text"));
        }

        [Fact]
        public void TheVideoRedCoinComesOnMainGameAndSpendsAVideoCount()
        {
            if (Isolated.Enter(this)) return;
            StartPastTheGuide();
            Startup.Tap("MainGame/Panel/NewerRedCoin/VideoBtn");
            Assert.True(Startup.Prompted("没有红包可领取"));
            // The offer is waited for for up to 16 seconds, which covers the delay set in the app
            // info.
            Assert.True(PlayerLoop.RunUntil(() => IsOpen(UIDefine.Name.GetRedCoin), 16f), "no red coin after the app info's time");
            Assert.Equal("x1", Startup.TextAt("MainGame/Panel/NewerRedCoin/VideoBtn/Text"));
            PlayerLoop.Run(0.5f);
            Startup.Tap("GetRedCoin/Bg/RecBtn");
            Open(UIDefine.Name.GetCoinReward);
            Assert.Contains(Sent("RED_PACK_COIN"), b => b.Contains("看视频领红包"));
            // Receiving the offered video red coin spends the one video count, so x1 goes back to
            // x0.
            Assert.Equal("x0", Startup.TextAt("MainGame/Panel/NewerRedCoin/VideoBtn/Text"));
        }

        [Fact]
        public void ALevelUpGivesARedCoinAndTheGamesReportProgress()
        {
            if (Isolated.Enter(this)) return;
            StartPastTheGuide();
            // A level-up raises the grade to 2, offers 1000 red coins, and counts one on
            // taskList[2]. Using a bomb then counts one on taskList[3].
            NewerRedCoinMessage.Instance.SendLevelUp();
            Open(UIDefine.Name.GetRedCoin);
            Assert.Equal(2, Model.playerInfo.intData.grade);
            Assert.Equal("1000", Startup.TextAt("GetRedCoin/Bg/Reward/Num"));
            Startup.Tap("GetRedCoin/Bg/RecBtn");
            Open(UIDefine.Name.GetCoinReward);
            Assert.Contains(Sent("RED_PACK_COIN"), b => b.Contains("\"coin\":1000,") && b.Contains("升级奖励"));
            Assert.Equal(1, Model.playerInfo.taskList[2].count);

            NewerRedCoinMessage.Instance.SendUseBomb();
            Assert.True(PlayerLoop.RunUntil(() => Model.playerInfo.taskList[3].count == 1, 2f));
        }
    
        /// <summary>
        /// Paths to the list content objects whose children TapIn, TextIn and Element index into.
        /// </summary>
        const string WalletTiers = "Wallet/Bg/BottomContent/ScrollRect/Content", Works = "Work/Bg/ScrollRect/Content", Plans = "Plan/Bg/ScrollRect/Content";

        static void OpenWallet()
        {
            Startup.Tap("MainGame/Panel/NewerRedCoin/WalletBtn");
            Open(UIDefine.Name.Wallet);
        }

        [Fact]
        public void TheWalletGivesFreeAndVideoPaperMoneyAndItsFirstTierWithdraws()
        {
            if (Isolated.Enter(this)) return;
            StartPastTheGuide();
            OpenWallet();
            // The wealth bar starts at 0 of a 300 target. Tapping the first tier's cash button
            // before that target is reached is refused.
            Assert.Equal("财富：0/300", Startup.TextAt("Wallet/Bg/TopContent/Progress/Money"));
            Assert.Equal("今日剩余3次", Startup.TextAt("Wallet/Bottom/FreeBtn/Bg/Num"));
            TapIn(WalletTiers, 0, "CashBtn");
            Assert.True(Startup.Prompted("未达到提现条件"));

            // The free wallet reward gives +100 paper money, lowers the free count by one, and
            // starts a two-minute cooldown, so a second tap is refused.
            Startup.Tap("Wallet/Bottom/FreeBtn");
            Open(UIDefine.Name.GetPaperCoin);
            Assert.Equal("+100", Startup.TextAt("GetPaperCoin/Bg/Num"));
            Assert.Equal("今日剩余2次", Startup.TextAt("Wallet/Bottom/FreeBtn/Bg/Num"));
            Assert.Equal("00:02:00", Startup.TextAt("Wallet/Bottom/FreeBtn/Text"));
            PlayerLoop.Run(3f);
            Startup.Tap("GetPaperCoin/Bg/CloseBtn");
            PlayerLoop.Run(0.5f);
            Assert.False(IsOpen(UIDefine.Name.GetPaperCoin));
            Startup.Tap("Wallet/Bottom/FreeBtn");
            Assert.True(Startup.Prompted("CD冷却中"));

            Startup.Tap("Wallet/Bottom/VideoBtn");
            // The free 100 and this video together bring wealth to 400. That passes the first
            // target of 300, so the level shows 1 and the next target shows 3000.
            Assert.True(PlayerLoop.RunUntil(() => Startup.TextAt("Wallet/Bg/TopContent/Progress/Money") == "财富：400/3000", 2f));
            Assert.Contains(Sent("VIDEO"), b => b.Contains("\"type\":1"));
            Assert.Equal("1级", Startup.TextAt("Wallet/Bg/TopContent/Progress/Icon/Level"));
            Assert.Equal("今日剩余9次", Startup.TextAt("Wallet/Bottom/VideoBtn/Bg/Num"));
            Startup.Tap("Wallet/Bottom/VideoBtn");
            Assert.True(Startup.Prompted("CD冷却中"));

            // With level 1 reached, the first tier sends a WeChat cash request with chargeId 1.
            // After that the button reads as already withdrawn and refuses again.
            TapIn(WalletTiers, 0, "CashBtn");
            Assert.True(PlayerLoop.RunUntil(() => Startup.Prompted("提现成功"), 2f));
            Assert.Contains(Sent("juniorWeixinCash"), b => b.Contains("\"chargeId\":1,"));
            Assert.Equal("已提现", TextIn(WalletTiers, 0, "CashBtn/Text"));
            TapIn(WalletTiers, 0, "CashBtn");
            Assert.True(Startup.Prompted("已提现"));
        }

        [Fact]
        public void TheWalletsHigherTiersQueueOnceTheirLevelIsReached()
        {
            if (Isolated.Enter(this)) return;
            StartPastTheGuide();
            // At paper-money level 2 the second tier can be tapped but only queues, the third is
            // still locked, and no cash request is sent.
            Model.playerInfo.intData.paperMoneyLevel = 2;
            OpenWallet();
            Assert.Equal("提现1元", TextIn(WalletTiers, 1, "CashBtn/Text"));
            TapIn(WalletTiers, 1, "CashBtn");
            Assert.True(Startup.Prompted("提现人数较多，排队申请中"));
            TapIn(WalletTiers, 2, "CashBtn");
            Assert.True(Startup.Prompted("未达到提现条件"));
            Assert.DoesNotContain("juniorWeixinCash", Start.Boot.Server.Received.Select(r => r.Type));
        }

        [Fact]
        public void AWorkRunsItsCountdownAndIsClaimedThroughGetPaperCoin()
        {
            if (Isolated.Enter(this)) return;
            StartPastTheGuide();
            OpenWallet();
            Startup.Tap("Wallet/Bg/TopContent/WorkBtn");
            Open(UIDefine.Name.Work);
            // The work list holds five jobs. Starting the first sends TASK_WORK for taskId 5,
            // hides its button and shows a one-minute countdown.
            Assert.Equal(5, GameObject.Find(Works).transform.childCount);
            Assert.Equal("送外卖", TextIn(Works, 0, "Con"));
            TapIn(Works, 0, "WorkBtn");
            Assert.True(PlayerLoop.RunUntil(() => TextIn(Works, 0, "Con") == "送外卖 (00:01:00)", 2f));
            Assert.Contains(Sent("TASK_WORK"), b => b.Contains("\"taskId\":5,"));
            Assert.False(Element(Works, 0, "WorkBtn").gameObject.activeSelf);
            // While one job is running, another cannot be started.
            TapIn(Works, 1, "WorkBtn");
            Assert.True(Startup.Prompted("正在打工中"));

            // After 61 seconds the first job is done. Claiming it opens GetPaperCoin with +200,
            // and closing that screen sends TASK_REWARD, credits 200 and resets the button.
            PlayerLoop.Run(61f);
            Assert.Equal("领取", TextIn(Works, 0, "WorkBtn/Text"));
            TapIn(Works, 0, "WorkBtn");
            Open(UIDefine.Name.GetPaperCoin);
            Assert.Equal("+200", Startup.TextAt("GetPaperCoin/Bg/Num"));
            PlayerLoop.Run(3f);
            Startup.Tap("GetPaperCoin/Bg/CloseBtn");
            Assert.True(PlayerLoop.RunUntil(() => Model.playerInfo.longData.paperMoney == 200, 2f));
            Assert.Contains(Sent("TASK_REWARD"), b => b.Contains("\"taskId\":5,"));
            Assert.Equal("打工", TextIn(Works, 0, "WorkBtn/Text"));
            Assert.Equal("+200", Startup.TextAt("Work/Bg/CoinEffect/Text"));
        }

        [Fact]
        public void APlanTaskNavigatesUntilDoneThenPaysByVideo()
        {
            if (Isolated.Enter(this)) return;
            StartPastTheGuide();
            OpenWallet();
            Startup.Tap("Wallet/Bg/TopContent/PlanBtn");
            Open(UIDefine.Name.Plan);
            // The plan list holds four tasks. Task 1 at 0/1 does not pay yet; it jumps to the Work
            // screen and closes Plan.
            Assert.Equal(4, GameObject.Find(Plans).transform.childCount);
            Assert.Equal("0/1", TextIn(Plans, 1, "WorkBtn/Text"));
            TapIn(Plans, 1, "WorkBtn");
            Open(UIDefine.Name.Work);
            Assert.False(IsOpen(UIDefine.Name.Plan));
            // Starting a job is enough for task 1 to be counted as done, so its red dot is lit
            // when the plan is reopened.
            TapIn(Works, 0, "WorkBtn");
            PlayerLoop.Run(0.5f);
            Startup.Tap("Work/Bg/CloseBtn");
            PlayerLoop.Run(0.5f);

            Startup.Tap("Wallet/Bg/TopContent/PlanBtn");
            Open(UIDefine.Name.Plan);
            Assert.True(Element(Plans, 1, "WorkBtn/RedDot").gameObject.activeSelf);
            TapIn(Plans, 1, "WorkBtn");
            Open(UIDefine.Name.GetPaperCoin);
            Assert.Equal("+200", Startup.TextAt("GetPaperCoin/Bg/Num"));
            // The screen shows +200 but its button offers 1500. Claiming by video sends VIDEO with
            // type 0 for taskId 2 and credits 1500 rather than 200.
            Assert.Equal("领取 1500", Startup.TextAt("GetPaperCoin/Bg/RecBtn/Text"));
            Startup.Tap("GetPaperCoin/Bg/RecBtn");
            Assert.True(PlayerLoop.RunUntil(() => !IsOpen(UIDefine.Name.GetPaperCoin), 2f));
            Assert.Contains(Sent("VIDEO"), b => b.Contains("\"type\":0,\"taskId\":2"));
            Assert.Equal(1500, Model.playerInfo.longData.paperMoney);
            Assert.Equal("已领取", TextIn(Plans, 1, "WorkBtn/Text"));
            TapIn(Plans, 1, "WorkBtn");
            Assert.True(Startup.Prompted("奖励已领取"));
        }

        static void OpenTiXian()
        {
            Startup.Tap("MainGame/Panel/NewerRedCoin/CashBtn");
            Open(UIDefine.Name.TiXian);
        }

        /// <summary>
        /// Collects one free red coin from the hub, either normally or with the tripling button,
        /// and closes the reward screen.
        /// </summary>
        static void ReceiveFreeRedCoin(string button = "RecBtn")
        {
            Startup.Tap("MainGame/Panel/NewerRedCoin/FreeBtn");
            Open(UIDefine.Name.GetRedCoin);
            Startup.Tap("GetRedCoin/Bg/" + button);
            Open(UIDefine.Name.GetCoinReward);
            Startup.Tap("GetCoinReward/Bg/RecBtn");
            PlayerLoop.Run(0.5f);
        }

        [Fact]
        public void TheFirstRedCoinTierWithdrawsThenTheNextAsksForClockInDays()
        {
            if (Isolated.Enter(this)) return;
            StartPastTheGuide();
            OpenTiXian();
            // Opening TiXian asks the server for LEGAL_MONEY. With no red coins the cash button
            // only says the balance is too low.
            Assert.Contains("LEGAL_MONEY", Start.Boot.Server.Received.Select(r => r.Type));
            Assert.Equal("0", Startup.TextAt("TiXian/Bg/TopCon/RedCoin/Num"));
            Assert.Equal("剩余5次", Startup.TextAt("TiXian/Bg/CenterCon/Cash1/Count/Text"));
            Startup.Tap("TiXian/Bg/CashBtn");
            Assert.True(Startup.Prompted("余额不足"));
            Startup.Tap("TiXian/Bg/CloseBtn");
            PlayerLoop.Run(0.5f);

            // Two tripled free red coins are collected so that the balance covers the 3000 that
            // the first tier takes off.
            ReceiveFreeRedCoin("ThreeRecBtn");
            ReceiveFreeRedCoin("ThreeRecBtn");
            var coins = Model.playerInfo.longData.redPackCoin;
            OpenTiXian();
            Assert.Equal(coins.ToString(), Startup.TextAt("TiXian/Bg/TopCon/RedCoin/Num"));
            Startup.Tap("TiXian/Bg/CashBtn");
            Assert.True(PlayerLoop.RunUntil(() => Startup.Prompted("提现成功"), 2f));
            Assert.Contains(Sent("juniorWeixinCash"), b => b.Contains("\"chargeId\":101,"));
            // After the chargeId 101 withdrawal the balance drops by 3000 and that tier's count
            // goes from 5 to 4. The next tier now needs one clock-in day.
            Assert.Equal((coins - 3000).ToString(), Startup.TextAt("TiXian/Bg/TopCon/RedCoin/Num"));
            Assert.Equal("剩余4次", Startup.TextAt("TiXian/Bg/CenterCon/Cash1/Count/Text"));
            Assert.Equal("累计打卡<color=#DB4721>0/1</color>天", Startup.TextAt("TiXian/Bg/BottomCon/Con1"));
            Startup.Tap("TiXian/Bg/CashBtn");
            Assert.True(Startup.Prompted("打卡天数不足"));

            // Clocking in sends CLOCK_IN, marks the button as selected and makes the count 1/1. A
            // second clock-in is refused, and the cash button then asks for more videos.
            Startup.Tap("TiXian/Bg/BottomCon/ClockBtn");
            Assert.True(PlayerLoop.RunUntil(() => Active("TiXian/Bg/BottomCon/ClockBtn/Selected"), 2f));
            Assert.Contains("CLOCK_IN", Start.Boot.Server.Received.Select(r => r.Type));
            Assert.Equal("累计打卡<color=#DB4721>1/1</color>天", Startup.TextAt("TiXian/Bg/BottomCon/Con1"));
            Startup.Tap("TiXian/Bg/BottomCon/ClockBtn");
            Assert.True(Startup.Prompted("已打卡"));
            Startup.Tap("TiXian/Bg/CashBtn");
            Assert.True(Startup.Prompted("观看的视频次数不足"));

            // One video sends VIDEO with type 4 and brings the video requirement to 5/5, so the
            // next cash tap sends a second cash request with chargeId 102.
            Startup.Tap("TiXian/Bg/BottomCon/VideoBtn");
            Assert.True(PlayerLoop.RunUntil(() => Startup.TextAt("TiXian/Bg/BottomCon/VideoBtn/RemainCount") == "剩余次数:9/10", 2f));
            Assert.Contains(Sent("VIDEO"), b => b.Contains("\"type\":4"));
            Assert.Equal("观看视频<color=#DB4721>5/5</color>次", Startup.TextAt("TiXian/Bg/BottomCon/Con2"));
            Startup.Tap("TiXian/Bg/CashBtn");
            Assert.True(PlayerLoop.RunUntil(() => Sent("juniorWeixinCash").Length == 2, 2f));
            Assert.Contains("\"chargeId\":102,", Sent("juniorWeixinCash")[1]);
        }

        [Fact]
        public void TheRecordsListWhatTheServerKeptAndTheRulesShow()
        {
            if (Isolated.Enter(this)) return;
            StartPastTheGuide();
            // After exactly one free red coin, the first record's amount equals the whole red-coin
            // balance.
            ReceiveFreeRedCoin();
            OpenTiXian();
            Startup.Tap("TiXian/Bg/TopCon/RedCoin/RecordBtn");
            Open(UIDefine.Name.RedPackRecord);
            Assert.Contains("RED_PACK_COIN_RECORD", Start.Boot.Server.Received.Select(r => r.Type));
            Assert.Equal("免费领红包", TextIn("RedPackRecord/Bg/ScrollRect/Content", 0, "Con"));
            Assert.Equal("+" + Model.playerInfo.longData.redPackCoin, TextIn("RedPackRecord/Bg/ScrollRect/Content", 0, "Num"));
            // Besides the records, this screen also shows the current version.
            Assert.Equal("当前版本：1.0.0", Startup.TextAt("RedPackRecord/Bg/Version"));
            Startup.Tap("RedPackRecord/Bg/CloseBtn");
            PlayerLoop.Run(0.5f);
            Assert.False(IsOpen(UIDefine.Name.RedPackRecord));

            Startup.Tap("TiXian/Bg/BottomCon/DesBtn");
            // Closing the rules screen returns to TiXian, which stays open underneath.
            Open(UIDefine.Name.TiXianDes);
            Startup.Tap("TiXianDes/Bg/CloseBtn");
            PlayerLoop.Run(0.5f);
            Assert.False(IsOpen(UIDefine.Name.TiXianDes));
            Assert.True(IsOpen(UIDefine.Name.TiXian));
        }

        [Fact]
        public void ThePocketMoneyTabSaysWhatIsMissing()
        {
            if (Isolated.Enter(this)) return;
            StartPastTheGuide();
            OpenTiXian();
            // The second tab replaces the red-coin balance with the pocket-money balance of 0
            // yuan.
            Startup.Tap("TiXian/Bg/TopCon/Tab2Btn");
            Assert.True(Active("TiXian/Bg/TopCon/LingHua"));
            Assert.False(Active("TiXian/Bg/TopCon/RedCoin"));
            Assert.Equal("0元", Startup.TextAt("TiXian/Bg/TopCon/LingHua/Num"));
            Assert.Equal("0.3元", Startup.TextAt("TiXian/Bg/CenterCon/Cash1/Num"));
            Assert.Equal("100元", Startup.TextAt("TiXian/Bg/CenterCon/Cash7/Num"));
            // Choosing the 100-yuan tier with a balance of 0 shows a shortfall of 100.00. The
            // refresh button sends a second LEGAL_MONEY after the one sent on opening, and no cash
            // request is sent.
            Startup.Tap("TiXian/Bg/CenterCon/Cash7");
            Startup.Tap("TiXian/Bg/CashBtn");
            Assert.Equal("本次零花钱提现还差<color=#E6501A>100.00元</color>，快去赚零花钱吧！", Startup.TextAt("TiXian/Bg/MoneyNotEnough/Bg/Con"));
            Startup.Tap("TiXian/Bg/TopCon/LingHua/RefreshBtn");
            PlayerLoop.Run(0.5f);
            Assert.Equal(2, Start.Boot.Server.Received.Count(r => r.Type == "LEGAL_MONEY"));
            Assert.DoesNotContain("juniorWeixinCash", Start.Boot.Server.Received.Select(r => r.Type));
        }

        [Fact]
        public void TheGuideWalksANewPlayerFromTheFreeRedCoinToAWithdrawAndTheGames()
        {
            if (Isolated.Enter(this)) return;
            LoginTests.LogInAsNewPlayer();
            var tips = new[]
            {
                "点击领红包，可以获得大量红包币\n10000红包币≈1块钱", "观看视频后，可以领取三倍红包币", "点击领取按钮，获得红包币",
                "你已经获得了大量红包币，点击提现按钮，获得现金红包", "没有套路，直接提现，将红包直接发给玩家",
                "现金红包正在路上，稍后请微信查询到账信息，点击关闭按钮，返回游戏合集列表",
                "选择《开心消方块》，《球球大作战》，《桌球大师》，玩游戏赢得大量红包币，让我们开始游戏吧",
            };
            // Expected screen under the guide at each of the seven steps, in the same order as the
            // tips.
            var screens = new[] { UIDefine.Name.MainGame, UIDefine.Name.GetRedCoin, UIDefine.Name.GetCoinReward, UIDefine.Name.MainGame, UIDefine.Name.TiXian, UIDefine.Name.TiXian, UIDefine.Name.MainGame };
            for (int step = 0; step < tips.Length; step++)
            {
                // Each step must show its tip, stay over the expected screen, and have stored step
                // + 1 as curGroupStep before the guide's click area is tapped.
                Assert.True(PlayerLoop.RunUntil(() => Startup.TextAt("Guide/Tip/TipText") == tips[step], 3f), "no guide step " + (step + 1));
                // the screen under the guide (a notice of robberies may also have come over MainGame)
                var below = Singleton<UIModel>.Instance.ActiveUIViews.Where(v => v.UIName != UIDefine.Name.RedPacketPlunderNotice).ToList();
                // The guide is the last active view, so the view just before it is the screen it
                // covers.
                Assert.Equal(screens[step], below[below.Count - 2].UIName);
                Assert.Equal(step + 1, PlayerPrefs.GetInt("curGroupStep"));
                Startup.Tap("Guide/Click");
            }
            PlayerLoop.Run(1f);
            Assert.False(IsOpen(UIDefine.Name.Guide));
            // After the seven steps the guide closes, the next group index is 2, and the guided
            // withdrawal has sent chargeId 101. The wallet then opens normally.
            Assert.Equal(2, PlayerPrefs.GetInt("curGroupIndex"));
            Assert.Contains(Sent("juniorWeixinCash"), b => b.Contains("\"chargeId\":101,"));
            Startup.Tap("MainGame/Panel/NewerRedCoin/WalletBtn");
            Open(UIDefine.Name.Wallet);
        }
}
}
