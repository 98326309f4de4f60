/*
 * Tests of red packets: the info fetched at start, opening a waiting packet after a video from
 * each game's button or from a cube or ball hit, the rewards of the level-up, sign-in and
 * turntable screens, and withdrawing from MoneyMain with its form, records and sign-in draw.
 * Requests are checked through Start.Boot.Server.Received filtered by type, and amounts through
 * RedPacketManager.Instance's playerMoney against the text on the RedEnvelope1 screens. After a
 * packet is opened isHaveRedCash stays false until the game's check (BallModel.CheckRedPackage or
 * CloseAndCheck) gets a new one through redPackRand, so tests that open several packets pair
 * OpenTheWaitingPacket with CloseAndCheck each round.
 */
using System;
using System.Linq;
using com.bribevex.Activity;
using com.bribevex.Common;
using com.bribevex.Context.Game.Activity;
using com.bribevex.Context.Game.Ball;
using com.bribevex.Context.Game.Battle;
using com.bribevex.Context.Game.Brick;
using com.bribevex.Context.UI;
using com.bribevex.SDK.RedPacket;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class RedPacketTests
    {
        static RedPacketManager M => RedPacketManager.Instance;
        /// <summary>
        /// Returns the body of every received request of that type, in order, for the whole test,
        /// so the counts include requests sent at login.
        /// </summary>
        static string[] Sent(string type) => Start.Boot.Server.Received.Where(r => r.Type == type).Select(r => r.Body).ToArray();
        static bool IsOpen(UIDefine.Name name) => Singleton<UIModel>.Instance.IsUIActive(name);
        /// <summary>
        /// Opens a screen by signal, waits up to 3 seconds for it to be active, then gives it 0.5
        /// seconds before any tap.
        /// </summary>
        static void Open(UIDefine.Name name) { Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam { UIName = name }); Assert.True(PlayerLoop.RunUntil(() => IsOpen(name), 3f)); PlayerLoop.Run(0.5f); }

        /// <summary>A player in MainGame with the red packets of the build without the activity switch (IsNewHongbaonbi hides them).</summary>
        static void LogIn(bool redPacketsShown = true)
        {
            // The flag is set before login, so LogIn(false) starts with IsNewHongbaonbi on.
            Singleton<BallModel>.Instance.IsNewHongbaonbi = !redPacketsShown;
            Startup.AsReturningPlayer();
            // Tests wait for RedPacketManager.IsInitSuccess so that the packet state read
            // afterwards comes from the start-up requests.
            Assert.True(PlayerLoop.RunUntil(() => RedPacketManager.IsInitSuccess, 3f));
        }

        /// <summary>Taps the waiting packet's Open (the video plays), then checks the amount shown against the new total.</summary>
        static void OpenTheWaitingPacket()
        {
            var before = M.playerMoney;
            Startup.Tap("RedEnvelope1/RedEnvelope/WaitOpen/Open");
            // The amount text appears only after the video, so this waits up to 3 seconds for it
            // and then up to 1 second for WaitOpen to go.
            Assert.True(PlayerLoop.RunUntil(() => Startup.TextAt("RedEnvelope1/RedEnvelope/HaveOpen/CurrRedNum") != null, 3f), "no amount shown");
            Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("RedEnvelope1/RedEnvelope/WaitOpen") == null, 1f));
            // The trailing "元" is trimmed before parsing, so "0.35元" gives 0.35.
            var amount = float.Parse(Startup.TextAt("RedEnvelope1/RedEnvelope/HaveOpen/CurrRedNum").TrimEnd('元'));
            Assert.InRange(amount, 0.1f, 1f);
            // Each packet holds between 0.1 and 1, and the total must grow by exactly the amount
            // shown, to 3 decimal places.
            Assert.Equal(before + amount, M.playerMoney, 3);
            // The balance label uses the float's own string form, so it must match playerMoney as
            // printed.
            Assert.Equal("余额：" + M.playerMoney + "元", Startup.TextAt("RedEnvelope1/RedEnvelope/HaveOpen/AllRedNum"));
        }

        /// <summary>Closes the opened packet: the game checks for the next one (redPackRand), which the server puts.</summary>
        static void CloseAndCheck()
        {
            Startup.Tap("RedEnvelope1/RedEnvelope/HaveOpen/Close");
            // Closing the opened packet leads the game to check for the next one; the wait fails
            // with the message if isHaveRedCash does not come back within 3 seconds.
            Assert.True(PlayerLoop.RunUntil(() => M.isHaveRedCash, 3f), "no new packet after the check");
        }

        [Fact]
        public void TheRedPacketInfoArrivesAtStart()
        {
            if (Isolated.Enter(this)) return;
            Startup.ToLogin();
            Assert.True(PlayerLoop.RunUntil(() => RedPacketManager.IsInitSuccess, 3f));
            PlayerLoop.Run(0.5f);
            // Exactly one info request is sent at start, and its body carries this player's id as
            // a JSON field.
            var info = Sent("redPackInfo").Single();
            Assert.Contains("\"id\":\"" + M.playerId + "\"", info);
            Assert.Single(Sent("redPackDrawRecord"));
            Assert.True(M.isHaveRedCash);
            // A fresh player starts at 0 with the label "0元", and with a packet waiting the GetAD
            // button is shown.
            Assert.Equal(0f, M.playerMoney);
            Assert.Equal("0元", M.cashNum.text);
            Assert.NotNull(GameObject.Find("RedEnvelope1/GetAD"));
        }

        [Fact]
        public void TakingThePacketLeavesNoneUntilTheGamesCheckGetsANewOne()
        {
            if (Isolated.Enter(this)) return;
            LogIn();
            Singleton<BrickModel>.Instance.BoomShowRedPacket();
            OpenTheWaitingPacket();
            // The packet just opened leaves none waiting: GetCash shows instead of GetAD, and
            // redPackRand has not been sent yet.
            Assert.False(M.isHaveRedCash);
            Assert.NotNull(GameObject.Find("RedEnvelope1/GetCash"));
            Assert.Empty(Sent("redPackRand"));

            Singleton<BallModel>.Instance.CheckRedPackage();
            Assert.True(PlayerLoop.RunUntil(() => M.isHaveRedCash, 3f));
            // Only the explicit CheckRedPackage call sends redPackRand and brings back GetAD.
            Assert.Single(Sent("redPackRand"));
            Assert.NotNull(GameObject.Find("RedEnvelope1/GetAD"));
        }

        [Fact]
        public void TheRedPacketButtonOfEachGameOpensAPacketAfterAVideo()
        {
            if (Isolated.Enter(this)) return;
            LogIn();
            foreach (var game in new[] { UIDefine.Name.BallMain, UIDefine.Name.BrickMain, UIDefine.Name.BattleMain })
            {
                Open(game);
                // The path starts with the enum's name, so UIDefine.Name.BallMain gives
                // "BallMain/Panel/NoScale/...".
                Startup.Tap(game + "/Panel/NoScale/RedPacketButtonElementView/GetAD/Icon");
                PlayerLoop.Run(0.6f);
                OpenTheWaitingPacket();
                CloseAndCheck();
            }
            // One gain request per game screen, three in all.
            Assert.Equal(3, Sent("redPackGain").Length);
        }

        [Fact]
        public void TheRedPacketCubeOrBallOfEachGameOpensAPacketAfterAVideo()
        {
            if (Isolated.Enter(this)) return;
            LogIn();
            bool brickGoesOn = false;
            // The callback given to AddActionToList must have run by the end, after the brick
            // hit's packet is closed.
            Singleton<BrickModel>.Instance.AddActionToList(() => brickGoesOn = true);
            // Each hit puts a waiting packet on screen; the loop opens and closes each in turn, so
            // every hit starts with a packet available.
            Action[] hits = { Singleton<BallModel>.Instance.ShowRedPacketOnBall, Singleton<BrickModel>.Instance.BoomShowRedPacket, Singleton<BattleModel>.Instance.BoomShowRedPacket };
            foreach (var hit in hits)
            {
                hit();
                Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("RedEnvelope1/RedEnvelope/WaitOpen/Open") != null, 1f));
                OpenTheWaitingPacket();
                CloseAndCheck();
            }
            Assert.True(brickGoesOn);
        }

        [Fact]
        public void ALevelUpRedPacketGoesToItsScreenWithAmountAndTotal()
        {
            if (Isolated.Enter(this)) return;
            LogIn();
            foreach (var levelUp in new[] { UIDefine.Name.BrickLevelUp, UIDefine.Name.BattleLevelUp })
            {
                var before = M.playerMoney;
                Open(levelUp);
                Startup.Tap(levelUp + "/Panel/GiftInfo/Gift3");
                Assert.True(PlayerLoop.RunUntil(() => !IsOpen(levelUp), 3f), levelUp + " stays");
                // The level-up screen closes within 3 seconds of the Gift3 tap, and the
                // wait-for-server indicator is off again by then.
                Assert.False(Singleton<UIModel>.Instance.IsShowWaitServerResponse);
                Assert.Equal(before + float.Parse(Startup.TextAt("RedEnvelope1/RedEnvelope/HaveOpen/CurrRedNum").TrimEnd('元')), M.playerMoney, 3);
                CloseAndCheck();
            }
        }

        [Fact]
        public void SignInsThirdDayOpensARedPacketAfterAVideo()
        {
            if (Isolated.Enter(this)) return;
            LogIn(false);
            // With two days signed before, the QianDao tap is the third day, the one that gives a
            // packet.
            com.bribevex.SDK.UnitySDKManager.Instance.GameRecord.Role.signNum = 2; // signed in on two days before
            Open(UIDefine.Name.SignIn);
            Startup.Tap("SignIn/QianDao");
            Assert.True(PlayerLoop.RunUntil(() => Startup.TextAt("RedEnvelope1/RedEnvelope/HaveOpen/CurrRedNum") != null, 3f), "no amount shown");
            Assert.False(Singleton<UIModel>.Instance.IsShowWaitServerResponse);
            // The amount shown is the whole of playerMoney, which starts at 0, and the sign count
            // goes up to 3.
            Assert.Equal(float.Parse(Startup.TextAt("RedEnvelope1/RedEnvelope/HaveOpen/CurrRedNum").TrimEnd('元')), M.playerMoney, 3);
            Assert.Equal(3, Singleton<BallModel>.Instance.GetSignNum());
        }

        [Fact]
        public void TheTurntablesThirdSpinGetsItsPacketsAmountAndTotalBySignal()
        {
            if (Isolated.Enter(this)) return;
            LogIn();
            var got = new System.Collections.Generic.List<(float Amount, float Total)>();
            // Every amount and total sent on the signal is recorded, so the test can check that
            // the spin sends exactly one.
            Singleton<BallSignalManager>.Instance.ViewSignalManager.BallTurnStartLotterySignal.AddListener((a, t) => got.Add((a, t)));
            // With two spins before, the StartTurn tap is the third spin, the one that gives a
            // packet.
            Singleton<BallModel>.Instance.TurntableTimes = 2; // two spins before
            Open(UIDefine.Name.Turntable);
            Startup.Tap("Turntable/Panel/StartTurn");
            Assert.True(PlayerLoop.RunUntil(() => got.Count == 1, 3f), "no packet for the spin");
            Assert.False(Singleton<UIModel>.Instance.IsShowWaitServerResponse);
            Assert.InRange(got[0].Amount, 0.1f, 1f);
            // playerMoney starts at 0, so the total equals the amount; no HaveOpen screen appears,
            // because the spin's packet arrives only by the signal.
            Assert.Equal(got[0].Amount, got[0].Total);
            Assert.Null(GameObject.Find("RedEnvelope1/RedEnvelope/HaveOpen"));

            // the next packet is the player's own again
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.Turntable);
            Singleton<BallModel>.Instance.CheckRedPackage();
            Assert.True(PlayerLoop.RunUntil(() => M.isHaveRedCash, 3f));
            Singleton<BallModel>.Instance.ShowRedPacketOnBall();
            Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("RedEnvelope1/RedEnvelope/WaitOpen/Open") != null, 1f));
            Startup.Tap("RedEnvelope1/RedEnvelope/WaitOpen/Open");
            Assert.True(PlayerLoop.RunUntil(() => Startup.TextAt("RedEnvelope1/RedEnvelope/HaveOpen/CurrRedNum") != null, 3f), "no amount shown");
            // After the turntable is closed, a packet opened from the ball goes through the
            // ordinary screen and sends nothing more to the turntable's listener.
            Assert.Single(got);
        }

        [Fact]
        public void AWithdrawFromMoneyMainSendsTheFormAndSetsTheMoney()
        {
            if (Isolated.Enter(this)) return;
            LogIn();
            // Packets are opened until playerMoney reaches 1; each gives at least 0.1, so about
            // ten rounds at most are needed.
            while (true)
            {
                Singleton<BallModel>.Instance.ShowRedPacketOnBall();
                Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("RedEnvelope1/RedEnvelope/WaitOpen/Open") != null, 1f));
                OpenTheWaitingPacket();
                // The loop breaks before CloseAndCheck, so the opened packet with its GetCash
                // button stays up for the next tap.
                if (M.playerMoney >= 1) break;
                CloseAndCheck();
            }
            var money = M.playerMoney;
            Startup.Tap("RedEnvelope1/RedEnvelope/HaveOpen/GetCash");
            Assert.True(PlayerLoop.RunUntil(() => IsOpen(UIDefine.Name.MoneyMain), 3f));
            PlayerLoop.Run(0.5f);
            Assert.Equal("当前余额：" + money + "元", Startup.TextAt("MoneyMain/Panel/CurMoney/Money"));
            // Money0 is the option that sends an amount of 1 in the draw request.
            Startup.Tap("MoneyMain/Panel/TiXianPanel/Moneys/Money0");
            Startup.Tap("MoneyMain/Panel/TiXianPanel/TiXianBtn");
            PlayerLoop.Run(0.6f);
            // An empty form gets the name prompt; with a ten-digit phone number it gets the phone
            // prompt, and no draw request is sent.
            Startup.Tap("RedEnvelope1/FillInfo/Submit");
            Assert.True(Startup.Prompted("请输入姓名"));
            Startup.Type("RedEnvelope1/FillInfo/Name", "张三");
            Startup.Type("RedEnvelope1/FillInfo/Account", "zhangsan@example.com");
            Startup.Type("RedEnvelope1/FillInfo/Phone", "1380013800");
            Startup.Tap("RedEnvelope1/FillInfo/Submit");
            Assert.True(Startup.Prompted("请输入正确的手机号"));
            Assert.Empty(Sent("redPackDraw"));

            // The eleven-digit number is accepted, so the order screen appears and a single draw
            // request is sent.
            Startup.Type("RedEnvelope1/FillInfo/Phone", "13800138000");
            Startup.Tap("RedEnvelope1/FillInfo/Submit");
            Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("RedEnvelope1/SubInfo") != null, 3f), "no order shown");
            var draw = Sent("redPackDraw").Single();
            // Each field is checked as a substring of the JSON body, the amount including its
            // trailing comma.
            foreach (var field in new[] { "\"amount\":1,", "\"alipayAccount\":\"zhangsan@example.com\"", "\"realName\":\"张三\"", "\"mobilePhone\":\"13800138000\"" })
                Assert.Contains(field, draw);
            // The withdrawal takes 1 from playerMoney, and MoneyMain's balance label shows the new
            // value.
            Assert.Equal(money - 1, M.playerMoney, 3);
            Assert.Equal("zhangsan@example.com（已绑定）", Startup.TextAt("RedEnvelope1/SubInfo/Account"));
            Assert.Equal("当前余额：" + M.playerMoney + "元", Startup.TextAt("MoneyMain/Panel/CurMoney/Money"));

            // the record of the draw
            Startup.Tap("RedEnvelope1/SubInfo/Close");
            Startup.Tap("MoneyMain/Panel/CurMoney/TiXian");
            Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("RedEnvelope1/CashRecord") != null, 3f), "no record shown");
            // The record screen's Id text starts with "订单号:RP".
            Assert.StartsWith("订单号:RP", Startup.TextAt("RedEnvelope1/CashRecord/Id"));
        }

        [Fact]
        public void TooLittleMoneyRefusesAWithdrawAndNoRecordOpensTheEmptyRecords()
        {
            if (Isolated.Enter(this)) return;
            LogIn();
            Open(UIDefine.Name.RedPacketTiXian);
            Startup.Tap("RedPacketTiXian/Panel/TiXianPanel/Moneys/Money1");
            Startup.Tap("RedPacketTiXian/Panel/TiXianPanel/TiXianBtn");
            PlayerLoop.Run(0.6f);
            // Money1 needs 200.00, so the tips screen shows that limit and the info form never
            // opens.
            Assert.Equal("红包金额达到200.00元方可提现", Startup.TextAt("RedEnvelope1/CashTips/Panel/Limit3"));
            Assert.Null(GameObject.Find("RedEnvelope1/FillInfo"));
            Startup.Tap("RedEnvelope1/CashTips/Panel/Close");
            PlayerLoop.Run(0.3f);
            Assert.Null(GameObject.Find("RedEnvelope1/CashTips"));

            Startup.Tap("RedPacketTiXian/Panel/CurMoney/TiXian");
            Assert.True(PlayerLoop.RunUntil(() => IsOpen(UIDefine.Name.RedPacketTiXianJiLu), 3f));
            // Two record requests in all: the one from start-up and the one from this TiXian tap,
            // with still no draw.
            Assert.Equal(2, Sent("redPackDrawRecord").Length);
            Assert.Empty(Sent("redPackDraw"));
        }

        [Fact]
        public void MoneyMainsSignInCountsOneDayAtATime()
        {
            if (Isolated.Enter(this)) return;
            LogIn();
            Open(UIDefine.Name.MoneyMain);
            // The count starts at 0 of 7; a withdraw before seven days only prompts, one tap signs
            // in for today, and a second tap on the same day prompts instead of counting.
            Assert.Equal("签到0/7天", Startup.TextAt("MoneyMain/Panel/ShuoMing/Tip"));
            Startup.Tap("MoneyMain/Panel/TiXianPanel/TiXianBtn");
            Assert.True(Startup.Prompted("累计签到7天"));
            Startup.Tap("MoneyMain/Panel/ShuoMing/Button");
            Assert.Equal("签到1/7天", Startup.TextAt("MoneyMain/Panel/ShuoMing/Tip"));
            Assert.Equal("今日已签到", Startup.TextAt("MoneyMain/Panel/ShuoMing/Button/Text"));
            Startup.Tap("MoneyMain/Panel/ShuoMing/Button");
            Assert.True(Startup.Prompted("今日已签到"));
            Assert.Equal(1, Singleton<ImportedActivityModel>.Instance.localActivityData.redPacketSignData.signCount);
        }

        [Fact]
        public void TheOneDrawIsFreeOnceThenByVideoUpToThreeTimesAndGoldOpensItsReward()
        {
            if (Isolated.Enter(this)) return;
            LogIn();
            // With seven days signed, the button turns into the lucky draw.
            Singleton<ImportedActivityModel>.Instance.localActivityData.redPacketSignData.signCount = 7; // a player who has signed in seven days
            Open(UIDefine.Name.MoneyMain);
            Assert.Equal("幸运抽奖", Startup.TextAt("MoneyMain/Panel/ShuoMing/Button/Text"));
            Startup.Tap("MoneyMain/Panel/ShuoMing/Button");
            Assert.Equal("获得1元提现机会", Startup.TextAt("MoneyMain/OneDraw/Panel/ChouQu/Text"));
            var picked = new System.Collections.Generic.List<string>();
            for (int i = 0; i < 3; i++)
            {
                // The first draw is taken with ChouQuBtn, the next two after a video.
                Startup.Tap(i == 0 ? "MoneyMain/OneDraw/Panel/ChouQu/Elements/ChouQuBtn" : "MoneyMain/OneDraw/Panel/ChouQu/Elements/Video");
                // the animation events, as the engine calls them
                GameObject.Find("MoneyMain/OneDraw/Panel/ChouQu").SendMessage("SetPai");
                GameObject.Find("MoneyMain/OneDraw/Panel/ChouQu").SendMessage("PlayWenHao");
                UnityEngine.Random.InitState(new[] { 0, 1, 4 }[i]); // draws that give gold, nothing and money
                // The seed is set just before this pick, so the pick is the draw it fixes.
                Startup.Tap("MoneyMain/OneDraw/Panel/ChouQu/Elements/Element2");
                picked.Add(Startup.TextAt("MoneyMain/OneDraw/Panel/ChouQu/Elements/Element2/Show/Name/Text"));
                // Open is sent as the card's animation event would call it, and then the reward is
                // shown.
                GameObject.Find("MoneyMain/OneDraw/Panel/ChouQu/Elements/Element2").SendMessage("Open");
                PlayerLoop.Run(0.5f);
                // Only a gold draw opens the reward screen; it is closed every round so the next
                // draw starts with it shut.
                Assert.Equal(picked[i] == "大量金币", IsOpen(UIDefine.Name.BallGetSomethingSuccess));
                Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.BallGetSomethingSuccess);
                PlayerLoop.Run(0.5f);
            }
            Assert.Equal(new[] { "大量金币", "谢谢参与", "1元提现" }, picked);
            // After three draws the ShangXian mark shows, the video button is gone, and three
            // lucky draws are counted.
            Assert.NotNull(GameObject.Find("MoneyMain/OneDraw/Panel/ChouQu/ShangXian"));
            Assert.Null(GameObject.Find("MoneyMain/OneDraw/Panel/ChouQu/Elements/Video"));
            Assert.Equal(3, Singleton<ImportedActivityModel>.Instance.localActivityData.redPacketSignData.signLuckCount);
        }
    }
}
