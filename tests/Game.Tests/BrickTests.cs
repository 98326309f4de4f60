/*
 * Drives the Brick game end to end. Each test enters from MainGame through Enter, sometimes with a
 * saved Brick record built by Record. It then feeds touches, taps and hand-sent trigger messages,
 * and moves simulated time forward with PlayerLoop. Finally it checks scene objects, open screens,
 * server requests and the saved record. The helper properties search the scene again on every
 * read, so Ready, Free and Cubes always show the board as it is at that moment. Saved reads
 * PlayerPrefs key "2", which the game rewrites during play, so assertions on it check the
 * autosave.
 */
using System.IO;
using System.Linq;
using com.bribevex.Common;
using com.bribevex.Context.Game.Ball;
using com.bribevex.Context.Game.Brick;
using com.bribevex.Context.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The Brick game (scene BrickBattle): entered from MainGame's SquareEnter, played by touches and the engine's trigger callbacks.</summary>
    public class BrickTests
    {
        /// <summary>
        /// Path prefix of BrickMain's unscaled panel; most button and text lookups below add a
        /// child path to it.
        /// </summary>
        const string Main = "BrickMain/Panel/NoScale/";

        /// <summary>
        /// Asks the UI model whether the named screen is active; RunUntil polls it to wait for a
        /// screen to open or close.
        /// </summary>
        static bool IsOpen(UIDefine.Name name) => Singleton<UIModel>.Instance.IsUIActive(name);
        static BrickCube[] Cubes => Object.FindObjectsOfType<BrickCube>();
        /// <summary>
        /// Cubes already released into the container. The locked cube is not among them: in the
        /// restored-game test, Free holds only the saved cube while the locked cube also exists.
        /// </summary>
        static BrickCube[] Free => Cubes.Where(c => c.freedom).ToArray();
        /// <summary>
        /// The one cube waiting to be dropped: not free and without a LockedCube child. Single
        /// throws unless exactly one cube matches, so reading it while two cubes qualify, or none,
        /// fails the test.
        /// </summary>
        static BrickCube Ready => Cubes.Single(c => !c.freedom && c.transform.Find("LockedCube") == null);
        /// <summary>
        /// The asserts search this JSON as plain text, so they depend on the field order and
        /// spelling the game writes.
        /// </summary>
        static string Saved => PlayerPrefs.GetString("2");

        /// <summary>A Brick record (PlayerPrefs key "2") past the guide, with the fields given and cubes saved as (number, x, y) in hundredths.</summary>
        static string Record(string fields, params int[] cubes) =>
            "{\"First\":false," + fields + "\"BallDatas\":[" + string.Join(",", cubes.Select((v, i) => i % 3 == 2 ? v + ",0,0,0,0" : v.ToString())) + "]}";

        /// <summary>From MainGame (a new player, or a saved one with this Brick record and Ball record, key "1") through SquareEnter into play; redPackets: the version that shows them.</summary>
        static void Enter(string record = null, bool redPackets = false, string ball = "{}")
        {
            // With no record, only the returning-player start runs and key "2" stays unset, so the
            // game builds a first-time board. Otherwise the Brick record goes under key "2" and
            // the Ball record under key "1".
            if (record == null) Startup.AsReturningPlayer();
            else Startup.AsReturningPlayer(("2", record), ("1", ball));
            // The flag is set inverted: redPackets=false sets it to true.
            Singleton<BallModel>.Instance.IsNewHongbaonbi = !redPackets;
            // One second lets MainGame finish loading before its SquareEnter button is tapped.
            PlayerLoop.Run(1f);
            Startup.Tap("MainGame/Panel/SquareEnter");
            Assert.True(PlayerLoop.RunUntil(() => IsOpen(UIDefine.Name.BrickMain), 5f), "BrickMain did not open");
            // A further 1.5 seconds lets the board, the locked cube and the first ready cube be
            // placed before the tests read them.
            PlayerLoop.Run(1.5f);
        }

        /// <summary>
        /// Sets a single touch at height 900 and runs one frame so the game's input handling sees
        /// that phase. The drag test shows x 0 and 1080 move the cube to its limits of -4 and 4.
        /// </summary>
        static void Touch(TouchPhase phase, float x)
        {
            Input.SetTouches(new Touch { phase = phase, position = new Vector2(x, 900) });
            PlayerLoop.Frame();
        }

        /// <summary>A finger puts the ready cube down where it is and lifts.</summary>
        static BrickCube Drop()
        {
            // Read before touching, because a new ready cube replaces this one soon after the
            // drop.
            var cube = Ready;
            // By the mapping above, 540 is the midpoint, so the cube stays at x 0. Clearing the
            // touches afterwards is the release.
            Touch(TouchPhase.Began, 540);
            Input.SetTouches();
            // The drag test shows a new ready cube is in place after this same 0.3 seconds.
            PlayerLoop.Run(0.3f);
            return cube;
        }

        /// <summary>What the program prints while the action runs.</summary>
        static string Printed(System.Action action)
        {
            // Keeps the current console writer so it can be put back.
            var (output, console) = (new StringWriter(), System.Console.Out);
            System.Console.SetOut(output);
            // The finally restores the console even when the action throws, so later output is not
            // captured into this writer.
            try { action(); }
            finally { System.Console.SetOut(console); }
            return output.ToString();
        }

        /// <summary>The dead line's trigger (BrickContain) as the engine calls it while the cube's Box stays in it for the seconds given.</summary>
        static void InDeadLine(BrickCube cube, float seconds)
        {
            var line = Object.FindObjectOfType<BrickContain>();
            // Enter starts the dead-line timing and Stay, sent after the wait, is when it is
            // checked. In the dead-line test, 1.9 seconds leaves BrickEnd closed and 2.1 seconds
            // opens it.
            line.SendMessage("OnTriggerEnter", cube.Box.GetComponent<Collider>());
            // The seconds pass as simulated time between the two messages.
            PlayerLoop.Run(seconds);
            line.SendMessage("OnTriggerStay", cube.Box.GetComponent<Collider>());
        }

        /// <summary>The engine's call while the second cube's Box stays in the first cube's trigger.</summary>
        static void Stay(BrickCube cube, BrickCube other) => cube.SendMessage("OnTriggerStay", other.Box.GetComponent<Collider>());

        [Fact]
        public void TypedLinesGoFromMainGameIntoTheBrickGameAndBack()
        {
            // Every test in these files begins with this check; when Isolated.Enter returns true,
            // the rest of the body is skipped.
            if (Isolated.Enter(this)) return;
            // a returning player past the guide: typed lines close the boxes that come over MainGame, then go in (agreeing to the privacy box of the first entry), back and in again
            var saves = Path.Combine(Path.GetTempPath(), "game-tests", System.Guid.NewGuid().ToString("N"));
            Application.persistentDataPath = saves;
            // Seeded into PlayerPrefs before the program starts.
            PlayerPrefs.SetString("playerID", "100777");
            PlayerPrefs.SetInt("curGroupIndex", 2);
            // One command per line on standard input: wait N, click a path, show, and quit. The
            // asserts below read each show as a printout of the scene and UI hierarchy.
            var lines = "wait 3\nclick SevenDaySign/Bg/Content/CloseBtn\nclick RedPacketPlunderNotice/Quit\nwait 1\nclick MainGame/Panel/SquareEnter\nwait 3\nshow\n" +
                "click PrivateAgreement/Panel/Sure\nclick BrickMain/Panel/NoScale/Back\nwait 2\nshow\nclick SevenDaySign/Bg/Content/CloseBtn\nclick MainGame/Panel/SquareEnter\nwait 3\nshow\nquit\n";
            var input = System.Console.In;
            System.Console.SetIn(new StringReader(lines));
            string printed;
            // Main runs with the temporary saves folder and its printed output is captured; the
            // finally puts standard input back even if Main throws.
            try { printed = Printed(() => Start.Program.Main(new[] { "--saves", saves })); }
            finally { System.Console.SetIn(input); }
            // Splitting on the header that starts each printout gives four parts: the text before
            // the first show, then one part per show. So shows[1] is after entering, shows[2]
            // after Back, and shows[3] after entering again.
            var shows = printed.Split("\nUIRoot\n  Default\n");
            Assert.Equal(4, shows.Length);
            Assert.Contains("\n    BrickMain\n", shows[1]);
            Assert.Contains("\n    PrivateAgreement\n", shows[1]);
            // The indentation shows BrickCamera and BrickContain as children of a root
            // BrickManager.
            Assert.Contains("\nBrickManager\n  BrickCamera\n  BrickContain\n", shows[1]);
            Assert.Contains("\n    MainGame\n", shows[2]);
            // After Back, both the screen and the game's scene root are gone.
            Assert.DoesNotContain("BrickMain", shows[2]);
            Assert.DoesNotContain("BrickManager", shows[2]);
            Assert.Contains("\n    BrickMain\n", shows[3]);
            // The privacy box was agreed to on the first entry, so it does not come back.
            Assert.DoesNotContain("PrivateAgreement", shows[3]);
        }

        [Fact]
        public void PlayStartsWithTheContainerTheLockedCubeTheGuideCubeAndAReadyCube()
        {
            if (Isolated.Enter(this)) return;
            Enter();
            Assert.False(IsOpen(UIDefine.Name.MainGame));
            // The container is built with its skin0 under BrickContain.
            Assert.NotNull(GameObject.Find("BrickManager/BrickContain/skin0/BoxWithoutChannel"));
            Assert.Same(Camera.main, com.bribevex.SDK.UnitySDKManager.SceneCamera);
            var locked = Cubes.Single(c => c.transform.Find("LockedCube") != null);
            // A first-time board locks a level-4 cube numbered 8.
            Assert.Equal((4, 8), (locked.level, locked.number));
            // The only free cube is the guide cube, placed at local y -6.29.
            Assert.Equal(new Vector3(0, -6.29f, 0), Free.Single().transform.localPosition);
            // The label shows 2 raised to the cube's number: number 1 reads "2", and in the merge
            // test number 3 reads "8".
            Assert.Equal((1, "2"), (Ready.number, Ready.GetComponentInChildren<TMPro.TextMeshPro>().text));
            Assert.Equal(new Vector3(0, 5.5f, 0), Ready.transform.position);
            Assert.Null(GameObject.Find(Main + "PassRedPacketView")); // shown only by its button
            Assert.Null(GameObject.Find(Main + "Gold/GoldAnimation")); // shown only for a combo
        }

        [Fact]
        public void ASavedGameIsRestoredAtItsStage()
        {
            if (Isolated.Enter(this)) return;
            // Stage 6, high score 40, and one cube numbered 9 at (150, -500) in hundredths.
            Enter(Record("\"Stage\":6,\"HighScore\":40,", 9, 150, -500));
            var cube = Free.Single();
            Assert.Equal((7, 9), (cube.level, cube.number));
            // Hundredths become units: 150 and -500 give the local position (1.5, -5).
            Assert.Equal(new Vector3(1.5f, -5f, 0), cube.transform.localPosition);
            // At stage 6 the locked cube is numbered 13, against 9 at stage 2 and 8 on a fresh
            // board.
            Assert.Equal(13, Cubes.Single(c => c.transform.Find("LockedCube") != null).number);
            Assert.Equal("40", Startup.TextAt(Main + "HighScore/Value"));
        }

        [Fact]
        public void TouchShowsTheAimLineDragsTheReadyCubeAndReleaseDropsIt()
        {
            if (Isolated.Enter(this)) return;
            Enter();
            var cube = Ready;
            Touch(TouchPhase.Began, 540);
            // A touch that begins shows the aim line under BrickContain until release.
            Assert.NotNull(GameObject.Find("BrickContain/Line"));
            // x 1080 puts the cube at 4 and x 0 puts it at -4; the aim line follows the cube's x.
            Touch(TouchPhase.Moved, 1080);
            Assert.Equal(4f, cube.transform.position.x);
            Touch(TouchPhase.Moved, 0);
            Assert.Equal(-4f, cube.transform.position.x);
            Assert.Equal(-4f, GameObject.Find("BrickContain/Line").transform.localPosition.x);
            // With the touches cleared, one frame is enough to release: the cube becomes free and
            // its Rigidbody stops being kinematic, so physics drops it.
            Input.SetTouches();
            PlayerLoop.Frame();
            Assert.Null(GameObject.Find("BrickContain/Line"));
            Assert.True(cube.freedom && !cube.GetComponent<Rigidbody>().isKinematic);
            PlayerLoop.Run(0.3f);
            Assert.NotSame(cube, Ready);
            // The first drop already writes the record with First false.
            Assert.Contains("\"First\":false", Saved);
            PlayerLoop.Run(5f);
            // In hundredths this is a number-1 cube at x -4, the dragged position, and y 5.5, the
            // height the ready cube waits at.
            Assert.Contains(",1,-400,550,", Saved);
            // The first guide step is not shown 5 seconds after the drop, but it is shown 10
            // seconds after.
            Assert.Null(GameObject.Find(Main + "StartBeginnerGuid/Guid_1"));
            PlayerLoop.Run(5f);
            Assert.NotNull(GameObject.Find(Main + "StartBeginnerGuid/Guid_1"));
        }

        [Fact]
        public void EqualCubesMergeIntoTheNextNumberAndScore()
        {
            if (Isolated.Enter(this)) return;
            // Two cubes numbered 2 and one numbered 3, shown as "4", "4" and "8".
            Enter(Record("\"Stage\":1,", 2, 0, -600, 2, 100, -600, 3, -100, -600));
            var (four, four2, eight) = (Free[0], Free[1], Free[2]);
            // A Stay between unequal numbers (3 and 2) leaves both cubes; only the equal pair
            // merges.
            Stay(eight, four);
            Stay(four, four2);
            PlayerLoop.Run(0.5f);
            // The merge keeps the first cube of the pair, raises it to 3, and removes the other.
            Assert.Equal(new[] { 3, 3 }, Free.Select(c => c.number));
            // Unity's overloaded == reports a destroyed object as null.
            Assert.True(four2 == null);
            Assert.Equal("8", four.GetComponentInChildren<TMPro.TextMeshPro>().text);
            Assert.Equal("1", Startup.TextAt(Main + "CurrentScore/Value"));
            // One merge adds 1 progress and fills 0.01 of the level bar. The level-up test shows
            // 99 progress plus one merge reaches the next level.
            Assert.Equal(0.01f, GameObject.Find(Main + "LevelScore/Level/Fill").GetComponent<Image>().fillAmount);
            Assert.Contains("\"Progress\":1,", Saved);
        }

        [Fact]
        public void ThreeMergesWithinHalfASecondShowTheComboAndGiveFiveGold()
        {
            if (Isolated.Enter(this)) return;
            // Six cubes in three equal pairs, all at the same spot.
            Enter(Record("\"Stage\":1,", 1, 0, -600, 1, 0, -600, 2, 0, -600, 2, 0, -600, 3, 0, -600, 3, 0, -600));
            var gold = Singleton<BallModel>.Instance.Gold;
            var cubes = Free;
            // Stays on pairs (0,1), (2,3) and (4,5) give three merges in the same frame.
            for (int i = 0; i < 6; i += 2) Stay(cubes[i], cubes[i + 1]);
            // 0.45 seconds, still inside the half-second combo window.
            PlayerLoop.Run(0.45f);
            Assert.Equal("连击x3", GameObject.Find("BrickContain/CubeCombo/Text").GetComponent<TMPro.TextMeshPro>().text);
            Assert.NotNull(GameObject.Find(Main + "Gold/GoldAnimation"));
            // After 1.5 more seconds the gold animation is gone and the shown gold is five higher.
            PlayerLoop.Run(1.5f);
            Assert.Null(GameObject.Find(Main + "Gold/GoldAnimation"));
            Assert.Equal((gold + 5).ToString(), Startup.TextAt(Main + "Gold/Value"));
        }

        [Fact]
        public void TheColourBallByVideoMergesWithACubeOfAnyNumber()
        {
            if (Isolated.Enter(this)) return;
            Enter(Record("\"Stage\":1,", 5, 0, -600));
            // The tap sends a USE_WELFARE request, and the next ready cube is the colour ball.
            Startup.Tap(Main + "ColorBall");
            PlayerLoop.Run(0.5f);
            Assert.Contains(Start.Boot.Server.Received, r => r.Type == "USE_WELFARE");
            var colour = Drop();
            Assert.True(colour.isColorfull);
            var five = Free.First(c => c != colour);
            // The colour ball merges with the number-5 cube, leaving a single cube numbered 6.
            Stay(colour, five);
            PlayerLoop.Run(0.5f);
            Assert.Equal(6, Free.Single().number);
        }

        [Fact]
        public void TheHammerCubeFromStockBreaksItselfOnACubeAndIsNeverKept()
        {
            if (Isolated.Enter(this)) return;
            // The Ball record's Boom of 1 is the one hammer in stock shown under Boom/Num.
            Enter(Record("\"Stage\":1,", 5, 0, -600), ball: "{\"Boom\":1}");
            Assert.Equal("1", Startup.TextAt(Main + "Boom/Num/Value"));
            Startup.Tap(Main + "Boom");
            PlayerLoop.Run(0.5f);
            Assert.Contains(Start.Boot.Server.Received, r => r.Type == "USE_WELFARE");
            Assert.NotNull(GameObject.Find(Main + "Boom/LuXiang"));
            var hammer = Drop();
            Assert.True(hammer.isHammer);
            // The hammer removes itself on contact, and the number-5 cube is left as it was.
            Stay(hammer, Free.First(c => c != hammer));
            PlayerLoop.Frame();
            Assert.True(hammer == null);
            Assert.Equal(5, Free.Single().number);
            // A cube dropped at x 0 from height 5.5 would be saved as ",0,550,"; the hammer never
            // appears there.
            Assert.DoesNotContain(",0,550,", Saved);
        }

        [Fact]
        public void ARedPacketCubeMergesWithAnyCubeAndClosesTheMenuScreensForTheRedPacket()
        {
            if (Isolated.Enter(this)) return;
            Enter(Record("\"Stage\":1,", 5, 0, -600));
            Object.FindObjectOfType<BrickManager>().CreateRedPacketCube(); // as the model's timed check does when a red packet is there
            // The first Drop releases the current ready cube, so the red-packet cube made above
            // becomes the ready one.
            Drop();
            var red = Ready;
            Assert.True(red.isRedPacketCube);
            Assert.NotNull(red.transform.Find("RedPacketCube"));
            Drop();
            // GeXingHua is opened over the game so the test can check the merge closes it.
            Startup.Tap(Main + "MenuList/Menu");
            Startup.Tap(Main + "MenuList/GeXingHua");
            Assert.True(PlayerLoop.RunUntil(() => IsOpen(UIDefine.Name.BrickGeXingHua), 2f));
            // Merging with the number-5 cube shows RedPacketTogether, gives a cube numbered 6, and
            // closes the open menu screen.
            Stay(red, Free.First(c => c.number == 5));
            PlayerLoop.Run(0.5f);
            Assert.NotNull(GameObject.Find("BrickManager/RedPacketTogether"));
            Assert.Contains(6, Free.Select(c => c.number));
            Assert.True(PlayerLoop.RunUntil(() => !IsOpen(UIDefine.Name.BrickGeXingHua), 2f));
        }

        [Fact]
        public void ReachingTheStageMaximumOpensTheDoorAndMovesOnToTheNextContainer()
        {
            if (Isolated.Enter(this)) return;
            // Two number-7 cubes merge into 8, the locked cube's number at stage 1.
            Enter(Record("\"Stage\":1,", 7, 0, -600, 7, 100, -600));
            Stay(Free[0], Free[1]);
            PlayerLoop.Run(1f);
            // The stage end sends an UPGRADE request and saves Stage 2 within a second.
            Assert.Contains(Start.Boot.Server.Received, r => r.Type == "UPGRADE");
            Assert.Contains("\"Stage\":2,", Saved);
            // Six seconds let the door open and the view move down to the next container.
            PlayerLoop.Run(6f);
            var contain = Object.FindObjectsOfType<BrickContain>().Single().transform.parent;
            // The next container sits at y -29, and the camera moves to the same position.
            Assert.Equal(-29f, contain.position.y);
            Assert.Equal(contain.position, Camera.main.transform.position);
            Assert.Equal(9, Cubes.Single(c => c.transform.Find("LockedCube") != null).number);
            // -23.5 is 5.5 above the new container's -29, the same 5.5 the first ready cube waits
            // at.
            Assert.Equal(new Vector3(0, -23.5f, 0), Ready.transform.position);
        }

        [Fact]
        public void ProgressAtTheLevelExpOpensBrickLevelUpAndContinueOpensTheTableItUnlocks()
        {
            if (Isolated.Enter(this)) return;
            // Level 2 with 99 progress: one merge reaches the next level.
            Enter(Record("\"Stage\":1,\"Level\":2,\"Progress\":99,", 1, 0, -600, 1, 100, -600));
            Stay(Free[0], Free[1]);
            Assert.True(PlayerLoop.RunUntil(() => IsOpen(UIDefine.Name.BrickLevelUp), 3f), "BrickLevelUp did not open");
            PlayerLoop.Run(0.5f);
            Assert.Equal("3", Startup.TextAt("BrickLevelUp/Panel/LevelInfo/Text/Level/Value"));
            // The saved record moves to Level 3 and resets Progress to 0.
            Assert.Contains("\"Level\":3,\"Stage\":1,\"Progress\":0,", Saved);
            // Without red packets, BrickLevelUp shows no gifts.
            Assert.Null(GameObject.Find("BrickLevelUp/Panel/GiftInfo"));
            Startup.Tap("BrickLevelUp/Panel/ContinueGame");
            Assert.True(PlayerLoop.RunUntil(() => IsOpen(UIDefine.Name.BrickTable), 2f), "BrickTable did not open");
            PlayerLoop.Run(0.5f);
            // BrickTable opens on the table the new level unlocks, and Back is hidden while it is
            // open.
            Assert.Equal("星空", Startup.TextAt("BrickTable/Panel/Title"));
            Assert.Null(GameObject.Find(Main + "Back"));
        }

        [Fact]
        public void WithRedPacketsShownTheLevelUpGiftsGiveTwentyGoldOrGoldByVideo()
        {
            if (Isolated.Enter(this)) return;
            // Level 1 with 99 progress, in the version that shows red packets.
            Enter(Record("\"Stage\":1,\"Level\":1,\"Progress\":99,", 1, 0, -600, 1, 100, -600), redPackets: true);
            Stay(Free[0], Free[1]);
            // a red packet waits first when the server has one; closing it goes on to the level-up
            if (PlayerLoop.RunUntil(() => GameObject.Find("RedEnvelope1/RedEnvelope/WaitOpen/Close") != null, 1f)) Startup.Tap("RedEnvelope1/RedEnvelope/WaitOpen/Close");
            Assert.True(PlayerLoop.RunUntil(() => IsOpen(UIDefine.Name.BrickLevelUp), 3f), "BrickLevelUp did not open");
            PlayerLoop.Run(0.5f);
            var gold = Singleton<BallModel>.Instance.Gold;
            // The first gift adds 20 gold, opens the success screen, and closes BrickLevelUp.
            Startup.Tap("BrickLevelUp/Panel/GiftInfo/Gift0");
            Assert.True(PlayerLoop.RunUntil(() => IsOpen(UIDefine.Name.BallGetSomethingSuccess), 2f));
            PlayerLoop.Run(0.5f);
            Assert.Equal(gold + 20, Singleton<BallModel>.Instance.Gold);
            Assert.False(IsOpen(UIDefine.Name.BrickLevelUp));
            UnityEngine.Random.InitState(1); // with a red packet at the server, the screen shows one of its two video gifts at random: this one
            // BrickLevelUp is reopened directly so the second gift can be tried.
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam { UIName = UIDefine.Name.BrickLevelUp });
            PlayerLoop.Run(1f);
            Startup.Tap("BrickLevelUp/Panel/GiftInfo/Gift1");
            PlayerLoop.Run(0.5f);
            // The video gift is checked as a range: 150 to 200 gold on top of the 20 already
            // given.
            Assert.InRange(Singleton<BallModel>.Instance.Gold, gold + 170, gold + 220);
        }

        [Fact]
        public void ACubeInTheDeadLineForMoreThanTwoSecondsEndsTheGameAndAVideoRevives()
        {
            if (Isolated.Enter(this)) return;
            // A number-1 cube high up at y 4 (400 hundredths) and a number-6 cube at the bottom.
            Enter(Record("\"Stage\":1,", 1, 0, 400, 6, 100, -600));
            var top = Free[0];
            // 1.5 seconds, then an exit, then 1.9 seconds: the exit resets the count, so BrickEnd
            // stays closed.
            InDeadLine(top, 1.5f);
            Object.FindObjectOfType<BrickContain>().SendMessage("OnTriggerExit", top.Box.GetComponent<Collider>());
            InDeadLine(top, 1.9f);
            PlayerLoop.Frame();
            Assert.False(IsOpen(UIDefine.Name.BrickEnd));
            // 2.1 seconds in the dead line ends the game.
            InDeadLine(top, 2.1f);
            Assert.True(PlayerLoop.RunUntil(() => IsOpen(UIDefine.Name.BrickEnd), 2f), "BrickEnd did not open");
            PlayerLoop.Run(0.5f);
            // The video revive closes BrickEnd, removes the cube that was in the dead line, keeps
            // the 6, and lets play go on: one more drop makes two free cubes.
            Startup.Tap("BrickEnd/Panel/RestartVideo");
            PlayerLoop.Run(0.5f);
            Assert.False(IsOpen(UIDefine.Name.BrickEnd));
            Assert.True(top == null);
            Assert.Equal(6, Free.Single().number);
            Drop();
            Assert.Equal(2, Free.Length);
        }

        [Fact]
        public void RestartInBrickEndStartsAFreshGame()
        {
            if (Isolated.Enter(this)) return;
            // Stage 3 with a score of 30 and one cube, all of which Restart should reset.
            Enter(Record("\"Stage\":3,\"CurrentScore\":30,", 6, 100, -600));
            InDeadLine(Free[0], 2.1f);
            Assert.True(PlayerLoop.RunUntil(() => IsOpen(UIDefine.Name.BrickEnd), 2f));
            PlayerLoop.Run(0.5f);
            // Restart clears the board, locks an 8 again, sets the score to 0, and saves Stage 1.
            Startup.Tap("BrickEnd/Panel/Restart");
            PlayerLoop.Run(0.5f);
            Assert.False(IsOpen(UIDefine.Name.BrickEnd));
            Assert.Empty(Free);
            Assert.Equal(8, Cubes.Single(c => c.transform.Find("LockedCube") != null).number);
            Assert.Equal("0", Startup.TextAt(Main + "CurrentScore/Value"));
            Assert.Contains("\"Stage\":1,", Saved);
        }

        [Fact]
        public void ACubeThatFallsOutOfTheContainerIsRemoved()
        {
            if (Isolated.Enter(this)) return;
            Enter(Record("\"Stage\":1,", 3, 0, -600, 4, 100, -600));
            var cube = Free[0];
            // The exit from BrickDestroy's trigger is where a cube leaving the container is
            // removed.
            Object.FindObjectOfType<BrickDestroy>().SendMessage("OnTriggerExit", cube.Box.GetComponent<Collider>());
            PlayerLoop.Frame();
            Assert.True(cube == null);
            Assert.Equal(4, Free.Single().number);
        }

        [Fact]
        public void TheMenuOpensRestartTablesPersonalisationAndSettings()
        {
            if (Isolated.Enter(this)) return;
            Enter();
            // The menu buttons stay hidden until Menu is tapped.
            Assert.Null(GameObject.Find(Main + "MenuList/Restart"));
            Startup.Tap(Main + "MenuList/Menu");
            Assert.NotNull(GameObject.Find(Main + "MenuList/Restart"));
            // Each button opens its screen; the screen is then closed through the close signal so
            // the menu is reachable for the next button.
            foreach (var (button, screen) in new[] { ("Restart", UIDefine.Name.BrickRestart), ("GeXingHua", UIDefine.Name.BrickGeXingHua), ("Setting", UIDefine.Name.Setting), ("ChangeTable", UIDefine.Name.BrickTable) })
            {
                Startup.Tap(Main + "MenuList/" + button);
                Assert.True(PlayerLoop.RunUntil(() => IsOpen(screen), 2f), screen + " did not open");
                PlayerLoop.Run(0.5f);
                Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(screen);
                PlayerLoop.Run(0.5f);
            }
        }

        [Fact]
        public void TheNewerRedCoinButtonsAskForTheirScreensAndTheTimedRedCoinComes()
        {
            if (Isolated.Enter(this)) return;
            Enter();
            var asked = new System.Collections.Generic.List<UIDefine.Name>();
            // Records every screen asked to open, including ones that may not open.
            Singleton<UISignalManager>.Instance.OpenUISignal.AddListener(p => asked.Add(p.UIName));
            Startup.Tap(Main + "NewerRedCoin/VideoBtn");
            // With no red coin yet, VideoBtn only shows a prompt.
            Assert.True(Startup.Prompted("没有红包可领取"));
            // A timed GetRedCoin screen opens within 16 simulated seconds, and VideoBtn then shows
            // a count of one.
            Assert.True(PlayerLoop.RunUntil(() => IsOpen(UIDefine.Name.GetRedCoin), 16f), "no timed red coin");
            Assert.Equal("x1", GameObject.Find(Main + "NewerRedCoin/VideoBtn/Text").GetComponent<Text>().text);
            // Each pass first closes the last screen asked for, then taps the next button and
            // checks which screen that button asked for.
            foreach (var (button, screen) in new[] { ("FreeBtn", UIDefine.Name.GetRedCoin), ("SignBtn", UIDefine.Name.SevenDaySign), ("WalletBtn", UIDefine.Name.Wallet), ("CashBtn", UIDefine.Name.TiXian) })
            {
                PlayerLoop.Run(0.5f);
                Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(asked.Last());
                PlayerLoop.Run(0.5f);
                Startup.Tap(Main + "NewerRedCoin/" + button);
                Assert.Equal(screen, asked.Last());
            }
            PlayerLoop.Run(0.5f);
            // A LEGAL_MONEY request has reached the server by the end.
            Assert.Contains(Start.Boot.Server.Received, r => r.Type == "LEGAL_MONEY");
        }

        [Fact]
        public void WithRedPacketsShownTheirButtonsOpenTheirScreens()
        {
            if (Isolated.Enter(this)) return;
            Enter(redPackets: true);
            // Each red-packet button opens its screen, which is then closed the same way as in the
            // menu test.
            foreach (var (button, screen) in new[] { ("Turn", UIDefine.Name.Turntable), ("Phone", UIDefine.Name.ChipMain), ("Plunder", UIDefine.Name.RedPacketPlunderMain), ("SignIn", UIDefine.Name.SignIn), ("Money/Bg", UIDefine.Name.RedPacketTiXian) })
            {
                Startup.Tap(Main + button);
                Assert.True(PlayerLoop.RunUntil(() => IsOpen(screen), 2f), screen + " did not open");
                PlayerLoop.Run(0.5f);
                Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(screen);
                PlayerLoop.Run(0.5f);
            }
        }

        [Fact]
        public void BrickRestartStartsAFreshGameOrCloses()
        {
            if (Isolated.Enter(this)) return;
            // Stage 2 with one cube, so both keeping the game and resetting it can be seen.
            Enter(Record("\"Stage\":2,", 6, 100, -600));
            Startup.Tap(Main + "MenuList/Menu");
            Startup.Tap(Main + "MenuList/Restart");
            Assert.True(PlayerLoop.RunUntil(() => IsOpen(UIDefine.Name.BrickRestart), 2f));
            PlayerLoop.Run(0.5f);
            // Close leaves the game as it was, with its single cube.
            Startup.Tap("BrickRestart/Panel/Close");
            PlayerLoop.Run(0.5f);
            Assert.False(IsOpen(UIDefine.Name.BrickRestart));
            Assert.Single(Free);
            // The menu list is still open after Close, so Restart is tapped directly.
            Startup.Tap(Main + "MenuList/Restart");
            PlayerLoop.Run(1f);
            // Start clears the board and saves Stage 1.
            Startup.Tap("BrickRestart/Panel/Start");
            PlayerLoop.Run(0.5f);
            Assert.False(IsOpen(UIDefine.Name.BrickRestart));
            Assert.Empty(Free);
            Assert.Contains("\"Stage\":1,", Saved);
        }

        [Fact]
        public void BrickTableBrowsesTheTablesUnlocksAndStartsTheChosenOne()
        {
            if (Isolated.Enter(this)) return;
            // Level 4 with an empty board.
            Enter(Record("\"Stage\":1,\"Level\":4,"));
            Startup.Tap(Main + "MenuList/Menu");
            Startup.Tap(Main + "MenuList/ChangeTable");
            Assert.True(PlayerLoop.RunUntil(() => IsOpen(UIDefine.Name.BrickTable), 2f));
            PlayerLoop.Run(0.5f);
            Assert.Equal("经典", Startup.TextAt("BrickTable/Panel/Title"));
            // Left moves to a locked table, where neither UnLock nor Start is shown.
            Startup.Tap("BrickTable/Panel/Left");
            Assert.Equal("宫廷", Startup.TextAt("BrickTable/Panel/Title"));
            Assert.Equal("20级解锁", Startup.TextAt("BrickTable/Panel/UnOpen/Title"));
            Assert.Null(GameObject.Find("BrickTable/Panel/Open/UnLock"));
            Assert.Null(GameObject.Find("BrickTable/Panel/Opened/Start"));
            // Three taps on Right reach the table whose title BrickTable showed after a level-up
            // to 3; its skin2 is previewed in the container.
            Startup.Tap("BrickTable/Panel/Right");
            Startup.Tap("BrickTable/Panel/Right");
            Startup.Tap("BrickTable/Panel/Right");
            Assert.Equal("星空", Startup.TextAt("BrickTable/Panel/Title"));
            Assert.NotNull(GameObject.Find("BrickContain/skin2"));
            Assert.Null(GameObject.Find("BrickTable/Panel/Opened/Start"));
            // UnLock, then Start, closes BrickTable, shows Back again, and saves the table as
            // owned and selected.
            Startup.Tap("BrickTable/Panel/Open/UnLock");
            Startup.Tap("BrickTable/Panel/Opened/Start");
            PlayerLoop.Run(0.5f);
            Assert.False(IsOpen(UIDefine.Name.BrickTable));
            Assert.NotNull(GameObject.Find(Main + "Back"));
            Assert.Contains("\"HaveTable\":[0,2],\"SelectTable\":2,", Saved);
        }

        [Fact]
        public void BrickGeXingHuaSellsBallSkinsAndTableIconsForGoldAndGivesGoldForAVideo()
        {
            if (Isolated.Enter(this)) return;
            Enter();
            Startup.Tap(Main + "MenuList/Menu");
            Startup.Tap(Main + "MenuList/GeXingHua");
            Assert.True(PlayerLoop.RunUntil(() => IsOpen(UIDefine.Name.BrickGeXingHua), 2f));
            PlayerLoop.Run(0.5f);
            var gold = Singleton<BallModel>.Instance.Gold;
            Startup.Tap("BrickGeXingHua/Panel/VideoButton");
            // One video adds 150 gold.
            PlayerLoop.Run(0.5f);
            Assert.Equal(gold + 150, Singleton<BallModel>.Instance.Gold);
            Assert.Contains("\"BallDatas\":[1,0,-629,", Saved); // the board the autosave stored is kept through the gold change
            Startup.Tap("BrickGeXingHua/Panel/VideoButton");
            PlayerLoop.Run(0.5f);
            // After a second video the gold is 300 above the start; the ball skin takes it to
            // +100, so the skin costs 200. The skin is then owned, selected, and applied as
            // CurrentSkinID 1.
            Startup.Tap("BrickGeXingHua/Panel/BallPanel/CoinButton");
            Assert.Equal(gold + 100, Singleton<BallModel>.Instance.Gold);
            Assert.Contains("\"HaveBall\":[0,1],", Saved);
            Assert.Contains("\"SelectBall\":1,", Saved);
            Assert.Equal(1, Object.FindObjectOfType<BrickManager>().CurrentSkinID);
            // Right switches to the table icons. At +100 the icon cannot be bought; one more video
            // brings +250, and buying leaves +50, so this icon costs 200.
            Startup.Tap("BrickGeXingHua/Panel/Right");
            Startup.Tap("BrickGeXingHua/Panel/TablePanel/CoinButton");
            Assert.True(Startup.Prompted("金币不足"));
            Startup.Tap("BrickGeXingHua/Panel/VideoButton");
            PlayerLoop.Run(0.5f);
            Startup.Tap("BrickGeXingHua/Panel/TablePanel/CoinButton");
            Assert.Equal(gold + 50, Singleton<BallModel>.Instance.Gold);
            Assert.Equal(2, Singleton<BrickModel>.Instance.HaveTableIcon.Count);
            Startup.Tap("BrickGeXingHua/Panel/TablePanel/CoinButton");
            Assert.True(Startup.Prompted("金币不足"));
            // Three more videos give enough gold for the next icon.
            for (int i = 0; i < 3; i++) Startup.Tap("BrickGeXingHua/Panel/VideoButton");
            PlayerLoop.Run(0.5f);
            Startup.Tap("BrickGeXingHua/Panel/TablePanel/CoinButton");
            Assert.Equal(gold + 100, Singleton<BallModel>.Instance.Gold);
            Assert.Equal(3, Singleton<BrickModel>.Instance.HaveTableIcon.Count);
            // The gold is also written to the Ball record under key "1".
            Assert.Equal(gold + 100, JsonUtility.FromJson<RoleSetting>(PlayerPrefs.GetString("1")).Gold); // kept where the next start reads it
        }

        [Fact]
        public void BrickSettingSwitchesVibrationAndMusicRestartsAndOpensTheUrls()
        {
            if (Isolated.Enter(this)) return;
            Enter(Record("\"Stage\":2,", 6, 100, -600));
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam { UIName = UIDefine.Name.BrickSetting });
            Assert.True(PlayerLoop.RunUntil(() => IsOpen(UIDefine.Name.BrickSetting), 2f));
            PlayerLoop.Run(0.5f);
            // Each tap flips the shake setting; the ZhenDong Close child is shown when the setting
            // was on before the tap, that is, when it is now off.
            var shake = com.bribevex.ManagerMediator.BrickGameRecord.System.IsShakeEffectOn;
            Startup.Tap("BrickSetting/Panel/ZhenDong");
            Assert.Equal(!shake, com.bribevex.ManagerMediator.BrickGameRecord.System.IsShakeEffectOn);
            Assert.Equal(shake, GameObject.Find("BrickSetting/Panel/ZhenDong/Close") != null);
            var music = com.bribevex.ManagerMediator.BrickGameRecord.System.IsSoundEffectOn;
            Startup.Tap("BrickSetting/Panel/Music");
            Assert.Equal(!music, com.bribevex.ManagerMediator.BrickGameRecord.System.IsSoundEffectOn);
            // Private is opened through the OpenURL line the program prints.
            Assert.Contains("[OpenURL] http://cdn.example/notice/notice.html", Printed(() => Startup.Tap("BrickSetting/Panel/Line/Private")));
            // Restart closes BrickSetting and clears the board.
            Startup.Tap("BrickSetting/Panel/Restart");
            PlayerLoop.Run(0.5f);
            Assert.False(IsOpen(UIDefine.Name.BrickSetting));
            Assert.Empty(Free);
        }

        [Fact]
        public void BrickTurntableSpinsOverSquareZhuanPanAndBrickGetSomethingSuccessGivesThePrize()
        {
            if (Isolated.Enter(this)) return;
            Enter();
            // errors is checked to be empty at the end of the test.
            var errors = Startup.Errors();
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam { UIName = UIDefine.Name.BrickTurntable });
            Assert.True(PlayerLoop.RunUntil(() => IsOpen(UIDefine.Name.BrickTurntable), 2f));
            PlayerLoop.Run(0.5f);
            Assert.Equal("100", Startup.TextAt("BrickTurntable/Panel/Matters/MatterIconView0/Name"));
            var ball = Singleton<BallModel>.Instance;
            // The prize can be gold, colour balls or booms, so their sum is compared.
            var before = ball.Gold + ball.ColorBall + ball.Boom;
            Startup.Tap("BrickTurntable/Panel/StartTurn");
            Assert.True(PlayerLoop.RunUntil(() => IsOpen(UIDefine.Name.BrickGetSomethingSuccess), 5f), "no prize");
            PlayerLoop.Run(0.5f);
            Startup.Tap("BrickGetSomethingSuccess/Panel/Ok");
            PlayerLoop.Run(0.5f);
            Assert.False(IsOpen(UIDefine.Name.BrickGetSomethingSuccess));
            Assert.True(ball.Gold + ball.ColorBall + ball.Boom > before);
            Assert.Equal(ball.Gold.ToString(), Startup.TextAt("BrickTurntable/Panel/Gold/Value"));
            // After one spin, the tip shows the spins left before the chest.
            Assert.Equal("再转4次可开宝箱", Startup.TextAt("BrickTurntable/Panel/LeiJi/Progress/Tip"));
            Assert.Empty(errors);
        }

        [Fact]
        public void BrickUpdateVersionConfirmOpensTheDownloadUrl()
        {
            if (Isolated.Enter(this)) return;
            Enter();
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam { UIName = UIDefine.Name.BrickUpdateVersion });
            Assert.True(PlayerLoop.RunUntil(() => IsOpen(UIDefine.Name.BrickUpdateVersion), 2f));
            PlayerLoop.Run(0.5f);
            Assert.Equal("发现新版本，请更新", Startup.TextAt("BrickUpdateVersion/Panel/Content"));
            // Confirm prints an OpenURL line for the download address and then closes the screen.
            Assert.Contains("[OpenURL] http://127.0.0.1:18080/download", Printed(() => Startup.Tap("BrickUpdateVersion/Panel/Confirm")));
            PlayerLoop.Run(0.5f);
            Assert.False(IsOpen(UIDefine.Name.BrickUpdateVersion));
        }
    }
}
