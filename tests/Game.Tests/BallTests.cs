/*
 * Plays the billiards merge game end to end. Each test reaches MainGame, seeds BallModel.BallDatas
 * with saved balls, enters through BilliardEnter and then drives the table with simulated input,
 * NResponder events and hand-sent collisions. TableBalls reads the balls under
 * Game3D/BallContainer and leaves out the ball still waiting to be thrown, so assertions see only
 * what lies on the table. PlayerLoop.Frame, Run and RunUntil advance time so that merges, level
 * passes and screen openings can finish. The later tests cover the menu screens, the turntable,
 * sign-in and settings, checking the model, the saved role record and the shown text.
 */
using System.Collections;
using System.Linq;
using com.bribevex;
using com.bribevex.Common;
using com.bribevex.Context.Game.Ball;
using com.bribevex.Context.Game3D.constants;
using com.bribevex.Context.Game3D.responder;
using com.bribevex.Context.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class BallTests
    {
        static BallModel Model => Singleton<BallModel>.Instance;
        static Game3DModelLocator Locator => Singleton<Game3DModelLocator>.Instance;
        static bool IsOpen(UIDefine.Name name) => Singleton<UIModel>.Instance.IsUIActive(name);

        /// <summary>From MainGame into the billiards game, with the balls of a saved table (their numbers) and what else the record holds.</summary>
        static void Play(params int[] saved) => Play(null, saved);
        /// <summary>
        /// The record action runs before the saved balls are appended, so a test can set fields
        /// such as CurrentNum first. Balls sit in rows of eight: x starts at -3 and steps by 0.85,
        /// and each new row moves z by 1.3 from -2. For example, the tenth ball (i = 9) lands at x
        /// -2.15, z -0.7.
        /// </summary>
        static void Play(System.Action<BallModel> record, params int[] saved)
        {
            Startup.ToMainGame();
            record?.Invoke(Model);
            Model.BallDatas.AddRange(saved.Select((n, i) => new BallData(n, -3f + i % 8 * 0.85f, 0.6f, -2f + i / 8 * 1.3f)));
            Startup.Tap("MainGame/Panel/BilliardEnter");
            // BallMain counts as ready only once its Back button can be found, within five seconds
            // of frames.
            Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("BallMain/Panel/NoScale/Back") != null, 5f), "BallMain did not open");
            PlayerLoop.Run(0.5f);
        }

        /// <summary>
        /// isNewBall marks the ball still waiting; the first test sees it cleared on release, so
        /// here it keeps that ball off the table list.
        /// </summary>
        static BallControl[] TableBalls() => GameObject.Find("Game3D/BallContainer").GetComponentsInChildren<BallControl>().Where(b => !b.isNewBall).ToArray();

        /// <summary>Two balls touch: the engine calls OnCollisionEnter on both.</summary>
        static void Collide(Component a, Component b)
        {
            // Each ball receives a Collision naming the other's collider, with opposite vectors.
            // DontRequireReceiver tolerates objects without the handler, as Unity's SendMessage
            // otherwise reports an error. The frame after lets the merge's effects land.
            a.SendMessage("OnCollisionEnter", new Collision(b.GetComponent<Collider>(), new Vector3(0, 0, 3)), SendMessageOptions.DontRequireReceiver);
            b.SendMessage("OnCollisionEnter", new Collision(a.GetComponent<Collider>(), new Vector3(0, 0, -3)), SendMessageOptions.DontRequireReceiver);
            PlayerLoop.Frame();
        }

        static void Open(UIDefine.Name name, params object[] show)
        {
            // ShowParams reach the opened screen. BallGetSomethingSuccess below is given its item
            // and amount this way.
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam { UIName = name, ShowParams = show });
            Opens(name);
        }

        /// <summary>The screen opens (and is shown) within the seconds.</summary>
        static void Opens(UIDefine.Name name, float seconds = 3f)
        {
            Assert.True(PlayerLoop.RunUntil(() => IsOpen(name), seconds), name + " did not open");
            PlayerLoop.Run(0.5f);
        }

        static string Text(string path) => GameObject.Find(path).GetComponent<Text>().text;

        [Fact]
        public void ADragAimsTheArrowAndTheReleaseThrowsTheWaitingBall()
        {
            if (Isolated.Enter(this)) return;
            Play();
            var ball = Locator.waitBall;
            // BallNums 9 makes this release the tenth throw; right after it the count reads 0.
            Model.BallNums = 9;
            var arrow = Object.FindObjectOfType<ArrowControl>();
            var at = Camera.main.WorldToScreenPoint(arrow.transform.position);
            // The press starts 200 px below the arrow on screen. Dragging to 100 right and 100 up
            // aims at 45°, the angle from the arrow to the pointer, not from the press point,
            // which would give about 18°.
            Input.SetMouse(new Vector3(at.x, at.y - 200, 0), true);
            PlayerLoop.Frame();
            Input.SetMouse(new Vector3(at.x + 100, at.y + 100, 0), true);
            PlayerLoop.Frame();
            Assert.Equal(45f, arrow.transform.eulerAngles.y, 1);
            // Pointing 500 right and 1 up is almost 90° from the arrow, yet the arrow stops at
            // 80°, so the aim is held to 80°.
            Input.SetMouse(new Vector3(at.x + 500, at.y + 1, 0), true);
            PlayerLoop.Frame();
            Assert.Equal(80f, arrow.transform.eulerAngles.y, 1);
            // Release throws: the ball leaves the waiting slot and turns non-kinematic so physics
            // moves it. Half a second later a different ball is waiting.
            Input.SetMouse(new Vector3(at.x + 500, at.y + 1, 0), false);
            PlayerLoop.Frame();

            var cast = ball.GetComponent<BallControl>();
            Assert.False(cast.isNewBall);
            Assert.False(ball.GetComponent<Rigidbody>().isKinematic);
            Assert.Null(Locator.waitBall);
            Assert.Equal(0, Model.BallNums); // the tenth throw checks for a red packet and counts anew
            PlayerLoop.Run(0.5f);
            Assert.NotNull(Locator.waitBall);
            Assert.NotSame(ball, Locator.waitBall);
        }

        [Fact]
        public void TwoEqualBallsMergeIntoTheNextNumberAndScore()
        {
            if (Isolated.Enter(this)) return;
            // Two 3s and a 1. Merging the 3s leaves a 4 and the 1.
            Play(3, 3, 1);
            var balls = TableBalls();
            Collide(balls[0], balls[1]);
            PlayerLoop.Run(0.5f);

            Assert.Equal(new[] { 4, 1 }, TableBalls().Select(b => b.value));
            // The label is 2 raised to value - 1, so the 4 shows "8". In a later test, an 11
            // (1024) shows as "1K".
            Assert.Equal("8", TableBalls()[0].textObject.GetComponent<TMPro.TextMeshPro>().text);
            Assert.Equal(2, Model.CurrentScore);
            Assert.Equal(1, Model.Progress);
            // The role record is written on the merge and matches the table, score and progress
            // shown.
            Assert.Equal(new[] { 4, 1 }, ManagerMediator.GameRecord.Role.BallDatas.Select(d => d.Num)); // the record mirrors the table, without the waiting ball
            Assert.Equal("2", Text("BallMain/Panel/NoScale/CurrentScore/Value"));

            // A 4 against a 1 does not merge, so two balls remain.
            Collide(balls[0], TableBalls()[1]);
            Assert.Equal(2, TableBalls().Length);
        }

        [Fact]
        public void ReachingTheTargetNumberPassesToTheNextLevel()
        {
            if (Isolated.Enter(this)) return;
            // The level's target number is 6. Merging the two 5s reaches it, and isSuccess stays
            // set during the pass.
            Play(5, 5);
            Assert.Equal(6, Locator.level);
            var balls = TableBalls();
            Collide(balls[0], balls[1]);
            Assert.True(Locator.isSuccess);
            // After 7 s the pass is over. Level and CurrentNum are 7, the 6 is gone and a new ball
            // waits.
            PlayerLoop.Run(7f);
            Assert.False(Locator.isSuccess);
            Assert.Equal(7, Locator.level);
            Assert.Equal(7, ManagerMediator.GameRecord.Role.CurrentNum);
            Assert.DoesNotContain(TableBalls(), b => b.value == 6);
            Assert.NotNull(Locator.waitBall);
        }

        [Fact]
        public void PastLevelElevenTheSmallestNumbersLeaveTheTable()
        {
            if (Isolated.Enter(this)) return;
            // CurrentNum 12 moves the number range to 2..6. The saved 1 comes back as a 2, the 11
            // stays, and the waiting ball is drawn from 2..6.
            Play(m => m.CurrentNum = 12, 1, 11);
            Assert.Equal((2, 6), (Locator.numberFrom, Locator.numberTo));
            Assert.Equal(new[] { 2, 11 }, TableBalls().Select(b => b.value));
            Assert.Equal("1K", TableBalls()[1].textObject.GetComponent<TMPro.TextMeshPro>().text);
            Assert.InRange(Locator.waitBall.GetComponent<BallControl>().value, 2, 6);
        }

        [Fact]
        public void EnoughMergesRaiseThePlayerLevelAndOpenBallLevelUp()
        {
            if (Isolated.Enter(this)) return;
            bool refreshed = false;
            Play(2, 2);
            // A level-up must raise BilliardLevelRedPackRefresh, the event that ActivityTests
            // dispatches to refresh the level red packet.
            Singleton<NResponder>.Instance.addEventListener("BilliardLevelRedPackRefresh", _ => refreshed = true);
            // Progress one short of BallLevelEXPBase, so the single merge's point of progress
            // reaches it. Level becomes 2 and progress restarts at 0.
            Model.Progress = ManagerMediator.ConfigManager.IdiomConstantsConfig.BallLevelEXPBase - 1;
            var balls = TableBalls();
            Collide(balls[0], balls[1]);

            Opens(UIDefine.Name.BallLevelUp);

            Assert.Equal(2, Model.Level);
            Assert.Equal(0, Model.Progress);
            Assert.True(refreshed);
            Assert.Equal("2", Text("BallLevelUp/Panel/LevelInfo/Text/Level/Value"));
            Assert.Equal(2, ManagerMediator.GameRecord.Role.Level);
            // At level 2 no table unlocks, so ContinueGame closes BallLevelUp and BallTable stays
            // closed. Compare the level 3 test below.
            Startup.Tap("BallLevelUp/Panel/ContinueGame");
            PlayerLoop.Run(0.5f);
            Assert.False(IsOpen(UIDefine.Name.BallLevelUp));
            Assert.False(IsOpen(UIDefine.Name.BallTable));
        }

        [Fact]
        public void ThirtyBallsOnTheTableEndTheGame()
        {
            if (Isolated.Enter(this)) return;
            // Twenty-nine saved balls plus one throw make thirty balls, which ends the game.
            // BallNum shows the Multiply text for 1 before the throw.
            Play(Enumerable.Repeat(1, 29).ToArray());
            Assert.Equal(ManagerMediator.TextDict.GetString(TextDictType.Multiply, 1), GameObject.Find("BallMain/Panel/NoScale/BallNum").GetComponent<TMPro.TextMeshProUGUI>().text);
            Singleton<NResponder>.Instance.dispatchEvent("castball", new ArrayList { Vector3.forward });
            Opens(UIDefine.Name.BallEnd, 2f);
            Assert.True(Model.IsEnd);
        }

        static void Throw()
        {
            // Throws the waiting ball straight ahead through the castball event, with no drag. One
            // frame lets the throw take effect.
            Singleton<NResponder>.Instance.dispatchEvent("castball", new ArrayList { Vector3.forward });
            PlayerLoop.Frame();
        }

        [Fact]
        public void ABombFromStockBlowsUpTheSmallBallsAroundIt()
        {
            if (Isolated.Enter(this)) return;
            Play(1, 1, 5);
            // AddItem(4, 1) is what raises Boom to 1. Tapping Boom spends it at once, turns the
            // waiting ball into a bomb and shows LuXiang, since none is left in stock.
            Model.AddItem(4, 1);
            Assert.Equal("1", Text("BallMain/Panel/NoScale/Boom/Num/Value"));
            Startup.Tap("BallMain/Panel/NoScale/Boom");
            Assert.Equal(0, Model.Boom);
            Assert.NotNull(GameObject.Find("BallMain/Panel/NoScale/Boom/LuXiang"));
            var bomb = Locator.waitBall.GetComponent<BallControl>();
            Assert.Equal(BallType.bomb, bomb.ballType);

            Throw();
            // The bomb is placed 0.5 from the first 1 at (-3, -2) and 0.35 from the second at
            // (-2.15, -2). Both 1s are gone after 0.2 s, while the 5, 1.2 away at (-1.3, -2),
            // stays.
            bomb.transform.position = new Vector3(-2.5f, 0.6f, -2f);
            Collide(bomb, TableBalls()[0]);
            PlayerLoop.Run(0.2f);
            Assert.Equal(new[] { 5 }, TableBalls().Select(b => b.value));
        }

        [Fact]
        public void WithNoColourBallLeftAVideoGivesOneThatMergesWithAnyNumber()
        {
            if (Isolated.Enter(this)) return;
            Play(3);
            // With no colour ball in stock, the tap plays a video, so TotalAdsWatched becomes 1,
            // and still readies a colour ball.
            Assert.Equal(0, Model.ColorBall);
            Startup.Tap("BallMain/Panel/NoScale/ColorBall");
            var colour = Locator.waitBall.GetComponent<BallControl>();
            Assert.Equal(BallType.color, colour.ballType);
            Assert.Equal(1, Singleton<com.bribevex.Activity.ImportedActivityModel>.Instance.gameDetailData.TotalAdsWatched);

            Throw();
            // The colour ball merges with the 3 as if equal, leaving a 4.
            Collide(colour, TableBalls()[0]);
            PlayerLoop.Run(0.2f);
            Assert.Equal(new[] { 4 }, TableBalls().Select(b => b.value));
        }

        [Fact]
        public void ThreeMergesInOneThrowPutAStarOnABallThatGivesGoldWhenMerged()
        {
            if (Isolated.Enter(this)) return;
            // Six 1s merged in three pairs within one throw. The star appears only with the third
            // merge, on balls[0], the survivor of the first pair.
            Play(1, 1, 1, 1, 1, 1);
            var balls = TableBalls();
            Collide(balls[0], balls[1]);
            Collide(balls[2], balls[3]);
            Assert.DoesNotContain(TableBalls(), b => b.buffType == BallBuffType.star);
            Collide(balls[4], balls[5]);
            Assert.Equal(BallBuffType.star, balls[0].buffType);

            int gold = Model.Gold;
            // Merging the starred ball gives 20 gold and removes the star.
            Collide(balls[0], balls[2]);
            Assert.Equal(gold + 20, Model.Gold);
            Assert.DoesNotContain(TableBalls(), b => b.buffType == BallBuffType.star);

            // red-packet balls belong to the red-packet version: this one hides them
            Singleton<NResponder>.Instance.dispatchEvent("addbuff", new ArrayList { BallBuffType.red });
            Assert.DoesNotContain(TableBalls(), b => b.buffType == BallBuffType.red);
        }

        [Fact]
        public void TheMenuOpensSettingRestartSkinsAndTables()
        {
            if (Isolated.Enter(this)) return;
            Play();
            // Menu toggles the list. Each item's screen is opened and closed in turn, and the
            // final Menu tap hides the list, so Restart can no longer be found.
            Startup.Tap("BallMain/Panel/NoScale/MenuList/Menu");
            foreach (var (button, screen, close) in new[] { ("Setting", UIDefine.Name.Setting, "Setting/Close"), ("Restart", UIDefine.Name.BallRestart, "BallRestart/Panel/Close"),
                ("GeXingHua", UIDefine.Name.BallGeXingHua, "BallGeXingHua/Panel/Close"), ("ChangeTable", UIDefine.Name.BallTable, "BallTable/Panel/Back") })
            {
                Startup.Tap("BallMain/Panel/NoScale/MenuList/" + button);
                Opens(screen);
                Startup.Tap(close);
                PlayerLoop.Run(0.5f);
                Assert.False(IsOpen(screen));
            }
            Startup.Tap("BallMain/Panel/NoScale/MenuList/Menu");
            Assert.Null(GameObject.Find("BallMain/Panel/NoScale/MenuList/Restart"));
        }

        [Fact]
        public void BackLeavesTheTableForMainGame()
        {
            if (Isolated.Enter(this)) return;
            Play(2);
            var signs = Singleton<com.bribevex.Context.Game.NewerRedCoin.NewerRedCoinModel>.Instance.playerInfo.intData;
            signs.cashSignStatus = signs.redPackCoinSignStatus = 1; // signed today: MainGame opens without the seven-day sign
            // Back loads MainGameScene, closes BallMain and destroys Game3DControl. The table's 2
            // stays in BallDatas and is laid out again on re-entry, with a new ball waiting.
            Startup.Tap("BallMain/Panel/NoScale/Back");
            Opens(UIDefine.Name.MainGame);
            Assert.Equal("MainGameScene", SceneManager.GetActiveScene().name);
            Assert.False(IsOpen(UIDefine.Name.BallMain));
            Assert.Null(Object.FindObjectOfType<Game3DControl>());
            Assert.Equal(2, Model.BallDatas.Single().Num);

            Startup.Tap("MainGame/Panel/BilliardEnter");
            Opens(UIDefine.Name.BallMain);
            Assert.Null(GameObject.Find("BallMain/Panel/NoScale/PassRedPacketView")); // shown only by its button
            Assert.Equal(new[] { 2 }, TableBalls().Select(b => b.value));
            Assert.NotNull(Locator.waitBall);
        }

        [Fact]
        public void BallEndRevivesByVideoOrRestartsAfresh()
        {
            if (Isolated.Enter(this)) return;
            Play(Enumerable.Repeat(1, 29).ToArray());
            Throw();
            Opens(UIDefine.Name.BallEnd, 2f);
            // The first end offers only RestartVideo. Reviving closes BallEnd, clears the table
            // and clears IsEnd.
            Assert.Null(GameObject.Find("BallEnd/Panel/Restart"));
            Startup.Tap("BallEnd/Panel/RestartVideo");
            PlayerLoop.Run(0.5f);
            Assert.False(IsOpen(UIDefine.Name.BallEnd));
            Assert.Empty(TableBalls());
            Assert.False(Model.IsEnd);

            // After SaveScore(5) the reopened BallEnd offers Restart, which sets the score to 0
            // and CurrentNum to 6 and readies a new ball.
            Model.SaveScore(5);
            Open(UIDefine.Name.BallEnd);
            Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("BallEnd/Panel/Restart") != null, 3f));
            Startup.Tap("BallEnd/Panel/Restart");
            PlayerLoop.Run(0.5f);
            Assert.False(IsOpen(UIDefine.Name.BallEnd));
            Assert.Equal(0, Model.CurrentScore);
            Assert.Equal(6, Model.CurrentNum);
            Assert.NotNull(Locator.waitBall);
        }

        [Fact]
        public void BallRestartClearsTheTableAfterItsVideo()
        {
            if (Isolated.Enter(this)) return;
            Play(1, 2, 3);
            Startup.Tap("BallMain/Panel/NoScale/MenuList/Menu");
            Startup.Tap("BallMain/Panel/NoScale/MenuList/Restart");
            // Start must appear within three seconds. Tapping it clears the table but keeps a ball
            // waiting.
            Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("BallRestart/Panel/Start") != null, 3f));
            Startup.Tap("BallRestart/Panel/Start");
            PlayerLoop.Run(0.5f);
            Assert.False(IsOpen(UIDefine.Name.BallRestart));
            Assert.Empty(TableBalls());
            Assert.NotNull(Locator.waitBall);
        }

        [Fact]
        public void ALevelThatUnlocksATableShowsItAfterBallLevelUp()
        {
            if (Isolated.Enter(this)) return;
            Play(2, 2);
            // From Level 2 a single merge reaches BallLevelEXPBase. This level-up unlocks a table,
            // so after ContinueGame BallTable opens on it with UnLock shown.
            Model.Level = 2;
            Model.Progress = ManagerMediator.ConfigManager.IdiomConstantsConfig.BallLevelEXPBase - 1;
            Collide(TableBalls()[0], TableBalls()[1]);
            Opens(UIDefine.Name.BallLevelUp);
            Startup.Tap("BallLevelUp/Panel/ContinueGame");
            Opens(UIDefine.Name.BallTable, 2f);
            Assert.Equal("星空", Text("BallTable/Panel/Title"));
            Assert.NotNull(GameObject.Find("BallTable/Panel/Open/UnLock"));
        }

        [Fact]
        public void BallTableBrowsesUnlocksByLevelAndStartsOnTheChosenTable()
        {
            if (Isolated.Enter(this)) return;
            Play();
            Open(UIDefine.Name.BallTable);
            // Browsing starts on the selected table. Left from the first table wraps to one locked
            // behind level 25.
            Assert.Equal("经典", Text("BallTable/Panel/Title"));
            Assert.NotNull(GameObject.Find("BallTable/Panel/Opened/Start"));
            Startup.Tap("BallTable/Panel/Left");
            Assert.Equal("霓虹", Text("BallTable/Panel/Title"));
            Assert.Equal("25级解锁", Text("BallTable/Panel/UnOpen/Title"));

            // Two Rights pass the first table and reach table 1, whose model is already previewed
            // in Game3D. UnLock adds it to HaveTable, and Start saves it as SelectTable and closes
            // the screen.
            Startup.Tap("BallTable/Panel/Right");
            Startup.Tap("BallTable/Panel/Right");
            Assert.Equal("木纹", Text("BallTable/Panel/Title"));
            Assert.NotNull(GameObject.Find("Game3D/Table/TableContainer/TableModel2(Clone)"));
            Startup.Tap("BallTable/Panel/Open/UnLock");
            Assert.Contains(1, Model.HaveTable);
            Startup.Tap("BallTable/Panel/Opened/Start");
            PlayerLoop.Run(0.5f);
            Assert.False(IsOpen(UIDefine.Name.BallTable));
            Assert.Equal(1, ManagerMediator.GameRecord.Role.SelectTable);
            Assert.NotNull(GameObject.Find("Game3D/Table/TableContainer/TableModel2(Clone)"));
        }

        [Fact]
        public void GeXingHuaBuysARandomSkinWithGoldEarnsGoldByVideoAndSelectsAnOwnedSkin()
        {
            if (Isolated.Enter(this)) return;
            Play(2);
            Open(UIDefine.Name.BallGeXingHua);
            // The first skin costs 200 gold. With no gold the tap only prompts, and the single
            // owned ball is unchanged.
            Assert.Equal("200", Text("BallGeXingHua/Panel/BallPanel/CoinButton/Value"));
            Startup.Tap("BallGeXingHua/Panel/BallPanel/CoinButton");
            Assert.True(MainGameTests.Prompted("金币不足"));
            Assert.Single(Model.HaveBall);

            // Each video adds 150 gold: 0 becomes 300 here, and later 100 becomes 400. Each
            // purchase raises the price by 200.
            Startup.Tap("BallGeXingHua/Panel/VideoButton");
            Startup.Tap("BallGeXingHua/Panel/VideoButton");
            Assert.Equal(300, Model.Gold);
            // The purchase adds a random skin, selects it and re-skins the table ball, so the ball
            // is now named Ball(Clone).
            Startup.Tap("BallGeXingHua/Panel/BallPanel/CoinButton");
            Assert.Equal(100, Model.Gold);
            int skin = Model.HaveBall[1];
            Assert.Equal(skin, Model.SelectBall);
            Assert.Equal(skin, Locator.currentBallSkin.Id);
            Assert.Equal("Ball(Clone)", TableBalls().Single().name);
            Assert.Equal("400", Text("BallGeXingHua/Panel/BallPanel/CoinButton/Value"));
            Startup.Tap("BallGeXingHua/Panel/VideoButton");
            Startup.Tap("BallGeXingHua/Panel/VideoButton");
            Startup.Tap("BallGeXingHua/Panel/BallPanel/CoinButton");
            Assert.Equal((0, 3), (Model.Gold, Model.HaveBall.Count));
            Assert.Equal("600", Text("BallGeXingHua/Panel/BallPanel/CoinButton/Value"));

            // Six skin elements. Tapping the first selects skin 0, and the table ball becomes
            // Sphere(Clone).
            var elements = GameObject.Find("BallGeXingHua/Panel/BallPanel/ScrollView/Content").transform;
            Assert.Equal(6, elements.childCount);
            UnityEngine.EventSystems.EventSystem.Tap(elements.GetChild(0).gameObject);
            Assert.Equal(0, Model.SelectBall);
            Assert.Equal("Sphere(Clone)", TableBalls().Single().name);
        }

        [Fact]
        public void TheTurntableSpinsFreeThenByVideoAndGivesTheRowsItem()
        {
            if (Isolated.Enter(this)) return;
            Play();
            var errors = Startup.Errors();
            Open(UIDefine.Name.Turntable);
            Assert.Equal("100", Text("Turntable/Panel/Matters/MatterIconView0/Name"));
            Assert.Equal("再转5次可开宝箱", Text("Turntable/Panel/LeiJi/Progress/Tip"));
            for (int spin = 1; spin <= 2; spin++)
            {
                // Folds gold, colour balls and bombs into one number so a prize of any kind
                // changes it. For example, 50 gold, 1 colour ball and 0 bombs give 1050.
                int before = Model.Gold + Model.ColorBall * 1000 + Model.Boom * 100000;
                // The first spin is free. After each spin, StartTurn shows Video, so the second
                // spin runs through a video.
                Startup.Tap("Turntable/Panel/StartTurn");
                Assert.Equal(spin, Model.TurntableTimes);
                Opens(UIDefine.Name.BallGetSomethingSuccess, 5f);
                PlayerLoop.Run(0.5f);
                Assert.NotEqual(before, Model.Gold + Model.ColorBall * 1000 + Model.Boom * 100000);
                Startup.Tap("BallGetSomethingSuccess/Panel/Ok");
                PlayerLoop.Run(0.5f);
                Assert.NotNull(GameObject.Find("Turntable/Panel/StartTurn/Video"));
            }
            Assert.Empty(errors);
        }

        [Fact]
        public void EveryFifthSpinTheTurntableBoxGivesGold()
        {
            if (Isolated.Enter(this)) return;
            Play();
            // TurntableTimes 5 fills the box progress, so its tip is gone. LingQu gives 100 gold
            // once and sets TurntableRewardTimes to 1, after which a second tap adds nothing.
            Model.TurntableTimes = 5;
            Open(UIDefine.Name.Turntable);
            Assert.Null(GameObject.Find("Turntable/Panel/LeiJi/Progress/Tip"));
            int gold = Model.Gold;
            Startup.Tap("Turntable/Panel/LeiJi/Button/LingQu");
            Opens(UIDefine.Name.BallGetSomethingSuccess, 2f);
            Assert.Equal(gold + 100, Model.Gold);
            Assert.Equal(1, Model.TurntableRewardTimes);
            Startup.Tap("BallGetSomethingSuccess/Panel/Ok");
            PlayerLoop.Run(0.5f);
            Startup.Tap("Turntable/Panel/LeiJi/Button/LingQu");
            Assert.Equal(gold + 100, Model.Gold);
        }

        [Fact]
        public void TheTurntableDrawsOnlyRowsWithWeight()
        {
            if (Isolated.Enter(this)) return;
            Startup.Run();
            // Waits until the turntable rows have loaded (WeightTotle above 0). Across 300 draws
            // exactly rows 0, 2, 3 and 4 must appear, and row 1 never does.
            Assert.True(PlayerLoop.RunUntil(() => TableTemplateZhuanPan.WeightTotle > 0, 5f));
            var drawn = Enumerable.Range(0, 300).Select(_ => Model.GetTurntableIndex()).ToList();
            Assert.Equal(new[] { 0, 2, 3, 4 }, drawn.Distinct().OrderBy(i => i));
        }

        [Fact]
        public void BallGetSomethingSuccessAddsTheItemItShows()
        {
            if (Isolated.Enter(this)) return;
            Play();
            // The shown item and amount are added as soon as the screen opens, so ColorBall is 2
            // before Ok is tapped.
            Open(UIDefine.Name.BallGetSomethingSuccess, 3, 2f);
            Assert.Equal(2, Model.ColorBall);
            Assert.Equal(ManagerMediator.TextDict.GetString(TextDictType.Multiply, 2f), Text("BallGetSomethingSuccess/Panel/Value"));
            Assert.Equal("2", Text("BallMain/Panel/NoScale/ColorBall/Num/Value"));
            Startup.Tap("BallGetSomethingSuccess/Panel/Ok");
            PlayerLoop.Run(0.5f);
            Assert.False(IsOpen(UIDefine.Name.BallGetSomethingSuccess));
        }

        [Fact]
        public void SignInGivesTheDaysGoldOnceADay()
        {
            if (Isolated.Enter(this)) return;
            Play();
            Open(UIDefine.Name.SignIn);
            Assert.Equal("签到", Text("SignIn/QianDao/text"));
            Startup.Tap("SignIn/QianDao");
            Opens(UIDefine.Name.BallGetSomethingSuccess, 2f);
            // The first sign gives 300 gold and marks element (0) signed. InitSignData is false
            // again today and true tomorrow.
            Assert.Equal(300, Model.Gold);
            Assert.Equal(1, Model.GetSignNum());
            Assert.Equal("已签到", Text("SignIn/QianDao/text"));
            Assert.NotNull(GameObject.Find("SignIn/Panel/Items/IdiomQianDaoElementView (0)/imgSigned"));
            Assert.False(Model.InitSignData(System.DateTime.Now));
            Assert.True(Model.InitSignData(System.DateTime.Now.AddDays(1)));
        }

        [Fact]
        public void SettingTurnsTheSoundOffForTheAudioManagerAndTheShakeOff()
        {
            if (Isolated.Enter(this)) return;
            Play();
            Open(UIDefine.Name.Setting);
            // Turning Music off clears IsSoundEffectOn, so PlayAudio creates no AudioManager/Win
            // object. Once Music is back on, Win is found playing.
            Startup.Tap("Setting/Panel/Music/On");
            Startup.Tap("Setting/Panel/Shake/On");
            Assert.False(ManagerMediator.GameRecord.System.IsSoundEffectOn);
            Assert.False(ManagerMediator.GameRecord.System.IsShakeEffectOn);
            Assert.NotNull(GameObject.Find("Setting/Panel/Music/Off"));
            ManagerMediator.AudioManager.PlayAudio(AudioId.Win);
            Assert.Null(GameObject.Find("AudioManager/Win"));

            Startup.Tap("Setting/Panel/Music/Off");
            ManagerMediator.AudioManager.PlayAudio(AudioId.Win);
            Assert.True(GameObject.Find("AudioManager/Win").GetComponent<AudioSource>().isPlaying);
        }
    }
}
