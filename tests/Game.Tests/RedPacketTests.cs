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
        static string[] Sent(string type) => Start.Boot.Server.Received.Where(r => r.Type == type).Select(r => r.Body).ToArray();
        static bool IsOpen(UIDefine.Name name) => Singleton<UIModel>.Instance.IsUIActive(name);
        static void Open(UIDefine.Name name) { Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam { UIName = name }); Assert.True(PlayerLoop.RunUntil(() => IsOpen(name), 3f)); PlayerLoop.Run(0.5f); }

        /// <summary>A new player in MainGame with the red packets of the build without the activity switch (IsNewHongbaonbi hides them).</summary>
        static void LogIn(bool redPacketsShown = true)
        {
            Singleton<BallModel>.Instance.IsNewHongbaonbi = !redPacketsShown;
            LoginTests.LogInAsNewPlayer();
            Assert.True(PlayerLoop.RunUntil(() => RedPacketManager.IsInitSuccess, 3f));
        }

        /// <summary>Taps the waiting packet's Open (the video plays), then checks the amount shown against the new total.</summary>
        static void OpenTheWaitingPacket()
        {
            var before = M.playerMoney;
            Startup.Tap("RedEnvelope1/RedEnvelope/WaitOpen/Open");
            Assert.True(PlayerLoop.RunUntil(() => Startup.TextAt("RedEnvelope1/RedEnvelope/HaveOpen/CurrRedNum") != null, 3f), "no amount shown");
            var amount = float.Parse(Startup.TextAt("RedEnvelope1/RedEnvelope/HaveOpen/CurrRedNum").TrimEnd('元'));
            Assert.InRange(amount, 0.1f, 1f);
            Assert.Equal(before + amount, M.playerMoney, 3);
            Assert.Equal("余额：" + M.playerMoney + "元", Startup.TextAt("RedEnvelope1/RedEnvelope/HaveOpen/AllRedNum"));
        }

        /// <summary>Closes the opened packet: the game checks for the next one (redPackRand), which the server puts.</summary>
        static void CloseAndCheck()
        {
            Startup.Tap("RedEnvelope1/RedEnvelope/HaveOpen/Close");
            Assert.True(PlayerLoop.RunUntil(() => M.isHaveRedCash, 3f), "no new packet after the check");
        }

        [Fact]
        public void TheRedPacketInfoArrivesAtStart()
        {
            if (Isolated.Enter(this)) return;
            Startup.ToLogin();
            Assert.True(PlayerLoop.RunUntil(() => RedPacketManager.IsInitSuccess, 3f));
            PlayerLoop.Run(0.5f);
            var info = Sent("redPackInfo").Single();
            Assert.Contains("\"id\":\"" + M.playerId + "\"", info);
            Assert.Single(Sent("redPackDrawRecord"));
            Assert.True(M.isHaveRedCash);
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
            Assert.False(M.isHaveRedCash);
            Assert.NotNull(GameObject.Find("RedEnvelope1/GetCash"));
            Assert.Empty(Sent("redPackRand"));

            Singleton<BallModel>.Instance.CheckRedPackage();
            Assert.True(PlayerLoop.RunUntil(() => M.isHaveRedCash, 3f));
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
                Startup.Tap(game + "/Panel/NoScale/RedPacketButtonElementView/GetAD/Icon");
                PlayerLoop.Run(0.6f);
                OpenTheWaitingPacket();
                CloseAndCheck();
            }
            Assert.Equal(3, Sent("redPackGain").Length);
        }

        [Fact]
        public void TheRedPacketCubeOrBallOfEachGameOpensAPacketAfterAVideo()
        {
            if (Isolated.Enter(this)) return;
            LogIn();
            bool brickGoesOn = false;
            Singleton<BrickModel>.Instance.AddActionToList(() => brickGoesOn = true);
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
                Assert.False(Singleton<UIModel>.Instance.IsShowWaitServerResponse);
                Assert.Equal(before + float.Parse(Startup.TextAt("RedEnvelope1/RedEnvelope/HaveOpen/CurrRedNum").TrimEnd('元')), M.playerMoney, 3);
                CloseAndCheck();
            }
        }

        [Fact]
        public void ATurntablesRedPacketSpinGetsAmountAndTotalBySignal()
        {
            if (Isolated.Enter(this)) return;
            LogIn();
            var got = new System.Collections.Generic.List<(float, float)>();
            Singleton<BallSignalManager>.Instance.ViewSignalManager.BallTurnStartLotterySignal.AddListener((a, t) => got.Add((a, t)));
            Singleton<BrickSignalManager>.Instance.ViewSignalManager.BallTurnStartLotterySignal.AddListener((a, t) => got.Add((a, t)));
            Singleton<BattleSignalManager>.Instance.ViewSignalManager.BallTurnStartLotterySignal.AddListener((a, t) => got.Add((a, t)));
            Action[] thirdSpins = { () => Singleton<BallModel>.Instance.IsTurnGetRed = true, () => Singleton<BrickModel>.Instance.IsTurnGetRed = true, () => Singleton<BattleModel>.Instance.IsTurnGetRed = true };
            foreach (var spin in thirdSpins)
            {
                // as the turntables' third spin does
                Singleton<UIModel>.Instance.IsShowWaitServerResponse = true;
                spin();
                M.OpenRedPacket();
                Assert.True(PlayerLoop.RunUntil(() => !Singleton<UIModel>.Instance.IsShowWaitServerResponse, 3f));
                Assert.InRange(got.Last().Item1, 0.1f, 1f);
                Assert.Null(GameObject.Find("RedEnvelope1/RedEnvelope/HaveOpen"));
                M.SetPlayerMoney(got.Last().Item2);
                Singleton<BallModel>.Instance.CheckRedPackage();
                Assert.True(PlayerLoop.RunUntil(() => M.isHaveRedCash, 3f));
            }
            Assert.Equal(3, got.Count);
            Assert.Equal(got[0].Item1 + got[1].Item1 + got[2].Item1, got[2].Item2, 3);
        }
    }
}
