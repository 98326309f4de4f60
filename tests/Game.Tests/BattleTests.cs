/*
 * Plays the Battle mini-game end to end through the running game loop. Each test enters from
 * MainGame through Enter, then sends simulated touches, trigger messages and UI signals, advances
 * game time with PlayerLoop, and checks the BattleModel singleton, scene objects found by path,
 * saved settings and the requests the server received. Cubes, Ready and Saved query the scene or
 * PlayerPrefs again on every read, so they reflect drops, merges, destroyed cubes and the latest
 * write. Nearly every step that changes the game is followed by frames or a timed run, because the
 * game reacts over frames rather than inside the call.
 */
using System.Linq;
using com.bribevex;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.Context.Game.Battle;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class BattleTests
    {
        /// <summary>
        /// Tests poll this inside RunUntil, because screens open and close over later frames rather
        /// than during the dispatch or tap.
        /// </summary>
        static bool IsOpen(UIDefine.Name name) => Singleton<UIModel>.Instance.IsUIActive(name);
        /// <summary>
        /// Sends the same open-UI signal a button would, with args passed as ShowParams; the screen
        /// only appears once frames run, so Opens follows it.
        /// </summary>
        static void Open(UIDefine.Name name, params object[] args) => Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam { UIName = name, ShowParams = args });
        /// <summary>
        /// Waits up to 3 seconds of game time for the screen and fails with its name, then runs
        /// half a second more so its buttons and texts exist before a tap or read.
        /// </summary>
        static void Opens(UIDefine.Name name) { Assert.True(PlayerLoop.RunUntil(() => IsOpen(name), 3f), name + " did not open"); PlayerLoop.Run(0.5f); }
        static BattleModel Model => Singleton<BattleModel>.Instance;
        static BattleManager Manager => BattleManager.Instance;
        /// <summary>
        /// Leaves out any cube with a LockedCube child and sorts by world x, so index 0 is
        /// leftmost; with saved cubes at x -2 and 2 and the ready cube between them, the saved pair
        /// are Cubes[0] and Cubes[2], which is the pair the merge tests touch.
        /// </summary>
        static BattleCube[] Cubes => Object.FindObjectsOfType<BattleCube>().Where(c => c.transform.Find("LockedCube") == null).OrderBy(c => c.transform.position.x).ToArray();
        /// <summary>
        /// The waiting cube is the one not yet freed whose Rigidbody is still kinematic;
        /// SingleOrDefault gives null while none waits and throws if two match.
        /// </summary>
        static BattleCube Ready => Cubes.SingleOrDefault(c => !c.freedom && c.GetComponent<Rigidbody>().isKinematic);
        /// <summary>
        /// Screen y is fixed at 960; only x varies, since aiming and dragging in these tests move
        /// along x.
        /// </summary>
        static Touch Finger(float x, TouchPhase phase) => new Touch { position = new Vector2(x, 960), phase = phase };
        /// <summary>
        /// The collider on the cube's Box child is the one trigger callbacks receive in Touching
        /// and in the dead-line test.
        /// </summary>
        static Collider Box(BattleCube cube) => cube.Box.GetComponent<Collider>();
        /// <summary>
        /// Reads the battle settings back from their PlayerPrefs JSON, so assertions see what was
        /// last written rather than the live model.
        /// </summary>
        static BattleRoleSetting Saved => JsonUtility.FromJson<BattleRoleSetting>(Singleton<PlayerPrefsSystem>.Instance.GetString("3", ""));

        /// <summary>From MainGame into the Battle game, as BallEnter does, until the ready cube waits; a player who has played before has the given cubes saved (number, x, y each).</summary>
        static void Enter(params int[] saved)
        {
            // The saved cubes are written after the returning-player setup and before any frame
            // runs or BallEnter is tapped, so the battle finds them when it starts.
            Startup.AsReturningPlayer();
            if (saved.Length > 0)
            {
                var record = ManagerMediator.BattleGameRecord;
                record.RoleId = 3;
                record.Role.First = false;
                // Each triple becomes seven ints: number, x and y scaled by 100, then four zeros;
                // (1, -3, -5) stores 1, -300, -500, 0, 0, 0, 0. The argument count must be a
                // multiple of three or saved[i + 2] is out of range.
                for (int i = 0; i < saved.Length; i += 3) record.Role.BallDatas.AddRange(new[] { saved[i], saved[i + 1] * 100, saved[i + 2] * 100, 0, 0, 0, 0 });
                record.Save();
            }
            PlayerLoop.Run(1f);
            Startup.Tap("MainGame/Panel/BallEnter");
            // Both the BattleMain screen and a waiting cube must exist within 5 seconds.
            Assert.True(PlayerLoop.RunUntil(() => IsOpen(UIDefine.Name.BattleMain) && Ready != null, 5f), "the Battle game did not start");
        }

        /// <summary>A finger down, dragged to x (screen pixels) and lifted: the ready cube drops there.</summary>
        static BattleCube Drop(float x)
        {
            // Taken before the drag because once dropped the cube is freed and Ready points at the
            // next one.
            var cube = Ready;
            // One frame after each SetTouches lets the game read one phase at a time: began, moved
            // to x, then no touches at all, which acts as the lift.
            Input.SetTouches(Finger(540, TouchPhase.Began)); PlayerLoop.Frame();
            Input.SetTouches(Finger(x, TouchPhase.Moved)); PlayerLoop.Frame();
            // The 0.3 seconds give the game time to make the next ready cube, as the drag test
            // checks.
            Input.SetTouches(); PlayerLoop.Run(0.3f);
            return cube;
        }

        /// <summary>Two cubes touch: the engine calls OnTriggerStay on each with the other's box.</summary>
        static void Touching(BattleCube a, BattleCube b)
        {
            // SendMessage calls OnTriggerStay by name on the cube's components, reaching a private
            // handler too, the way the engine reports the contact to both sides.
            a.SendMessage("OnTriggerStay", Box(b));
            b.SendMessage("OnTriggerStay", Box(a));
        }

        [Fact]
        public void BallEnterStartsTheBattleGameAndBackReturnsToMainGame()
        {
            // Every test opens this way and returns at once when Isolated.Enter(this) is true, so
            // its body runs only where that call returns false.
            if (Isolated.Enter(this)) return;
            Enter();
            Assert.False(IsOpen(UIDefine.Name.MainGame));
            Assert.NotNull(GameObject.Find("BattleManager/BrickContain/skin0/BoxWithoutChannel"));
            Assert.NotNull(GameObject.Find("BattleManager/BrickCube/LockedCube"));
            // Cubes skips locked cubes, so the LockedCube found above is not counted here.
            Assert.Equal(new[] { 1, 1 }, Cubes.Select(c => c.level));  // the first game's saved cube and the ready one
            var face = Cubes[0].Box.Find("Number");
            Assert.NotNull(face.GetComponent<MeshFilter>().mesh);
            Assert.Same(Manager.NumberTexture2Ds[0], face.GetComponent<Renderer>().material.mainTexture);  // the face of "2"
            Assert.Null(GameObject.Find("BattleMain/Panel/NoScale/Turn"));  // the red-packet version's buttons are hidden
            Assert.Null(GameObject.Find("BattleMain/Panel/NoScale/PassRedPacketView"));  // shown only by its button
            Assert.Null(GameObject.Find("BattleMain/Panel/NoScale/Gold/GoldAnimation"));  // shown only for a combo
            Startup.Tap("BattleMain/Panel/NoScale/Back");
            Assert.True(PlayerLoop.RunUntil(() => IsOpen(UIDefine.Name.MainGame) && !IsOpen(UIDefine.Name.BattleMain), 3f));
            // Back removes BattleManager itself, so no battle objects are left over in MainGame.
            Assert.Null(GameObject.Find("BattleManager"));
        }

        [Fact]
        public void ATouchAimsDragsAndDropsTheReadyCubeAndMakesTheNextOne()
        {
            if (Isolated.Enter(this)) return;
            Enter();
            var cube = Ready;
            Input.SetTouches(Finger(540, TouchPhase.Began)); PlayerLoop.Frame();
            // The aim line exists only while a finger is down: it appears on Began and is gone
            // after the lift below.
            Assert.NotNull(GameObject.Find("BattleManager/BrickContain/Line"));
            Input.SetTouches(Finger(1080, TouchPhase.Moved)); PlayerLoop.Frame();
            // Dragging to screen x 1080 places the cube at that point's world x, to three
            // decimals; the restore test later finds this cube at 2.81.
            Assert.Equal(Camera.main.ScreenToWorldPoint(new Vector3(1080, 960, 0)).x, cube.transform.position.x, 3);
            Input.SetTouches(); PlayerLoop.Frame();
            Assert.Null(GameObject.Find("BattleManager/BrickContain/Line"));
            // The lift frees the cube in the same frame, while the next ready cube needs more
            // time.
            Assert.True(cube.freedom && !cube.GetComponent<Rigidbody>().isKinematic);
            PlayerLoop.Run(0.3f);
            Assert.NotEqual(cube, Ready);
            Assert.False(Model.First);
        }

        [Fact]
        public void TheCubesAreSavedEveryFiveSecondsAndRestoredOnTheNextEntry()
        {
            if (Isolated.Enter(this)) return;
            Enter();
            Drop(1080);
            // Five seconds reach the autosave; 14 entries are two cubes of seven ints each, the
            // first game's cube and the one just dropped.
            PlayerLoop.Run(5f);
            Assert.Equal(14, Saved.BallDatas.Count);
            Startup.Tap("BattleMain/Panel/NoScale/Back");
            // Clears whatever opens over MainGame after Back, so the BallEnter tap reaches its
            // button.
            Startup.CloseBoxesOverMainGame();
            Startup.Tap("MainGame/Panel/BallEnter");
            Assert.True(PlayerLoop.RunUntil(() => Ready != null, 5f));
            // The freed cubes return at their saved x, sorted: 0 for the first game's cube and
            // 2.81 for the one dropped at screen x 1080.
            Assert.Equal(new[] { 0f, 2.81f }, Cubes.Where(c => c.freedom).Select(c => c.transform.position.x));
        }

        [Fact]
        public void EqualCubesMergeIntoTheNextNumberAndThreeQuickMergesPayFiveGold()
        {
            if (Isolated.Enter(this)) return;
            // Six cubes in a row at y -5 with numbers 1, 1, 2, 2, 3, 3 at x -3 to 3; sorting by x
            // keeps them in this order, so c[0] and c[1] are the 1s, and so on.
            Enter(1, -3, -5, 1, -2, -5, 2, 0, -5, 2, 1, -5, 3, 2, -5, 3, 3, -5);
            var c = Cubes.Where(x => x.freedom).ToArray();
            // Each equal pair merges into the next number, 1 to 2, 2 to 3 and 3 to 4; the expected
            // score below is written as one term per merge.
            Touching(c[0], c[1]); Touching(c[2], c[3]); Touching(c[4], c[5]);
            PlayerLoop.Run(0.5f);
            Assert.Equal(new[] { 2, 3, 4 }, Cubes.Where(x => x.freedom).Select(x => x.number).OrderBy(n => n));
            Assert.Equal(0 + 1 + 2, Model.CurrentScore);
            Assert.Equal(3, Model.Progress);
            // The combo text is already set after half a second, while the five gold only arrives
            // after the further 2 seconds.
            Assert.Equal("连击x3", GameObject.Find("BattleManager/BrickContain/CubeCombo/Text").GetComponent<TMPro.TextMeshPro>().text);
            PlayerLoop.Run(2f);
            Assert.Equal(5, Model.Gold);
            Assert.Equal("5", Startup.TextAt("BattleMain/Panel/NoScale/Gold/Value"));
        }

        [Fact]
        public void TheHammerFromStockBlowsUpAndTheRainbowByVideoMergesWithAnyCube()
        {
            if (Isolated.Enter(this)) return;
            Enter(3, -2, -5, 5, 2, -5);
            // Puts one hammer in stock, which the Boom tap spends at once, taking Boom to 0 and
            // turning the ready cube into the hammer.
            Model.AddItem(4, 1);
            Startup.Tap("BattleMain/Panel/NoScale/Boom");
            Assert.Equal(0, Model.Boom);
            var hammer = Drop(540);
            Assert.True(hammer.isHammer);
            // Unlike a merge, the hammer needs only its own trigger; a frame later it is
            // destroyed, and a destroyed Unity object compares equal to null, hence the == check.
            hammer.SendMessage("OnTriggerStay", Box(Cubes.First()));
            PlayerLoop.Frame();
            Assert.True(hammer == null);
            Startup.Tap("BattleMain/Panel/NoScale/ColorBall");
            var rainbow = Drop(1080);
            Assert.True(rainbow.isColorfull);
            // The rainbow touches the rightmost other cube, the 5 at x 2, making it a 6 while the
            // 3 stays.
            Touching(rainbow, Cubes.Last(c => c != rainbow));
            PlayerLoop.Run(0.5f);
            Assert.Equal(new[] { 3, 6 }, Cubes.Where(c => c.freedom).Select(c => c.number));
            // One USE_WELFARE request per item used, the stocked hammer and the rainbow.
            Assert.Equal(2, Start.Boot.Server.Received.Count(r => r.Type == "USE_WELFARE"));
        }

        [Fact]
        public void ARedPacketCubeComesNextWhenAPacketIsDueAndMergesWithRedPacketSparks()
        {
            if (Isolated.Enter(this)) return;
            Enter(2, -3, -5);
            // Makes the cube after the current ready one a red-packet cube, which is why one drop
            // comes before the check.
            Manager.CreateRedPacketCube();
            Drop(540);
            var cube = Ready;
            Assert.True(cube.isRedPacketCube);
            Assert.NotNull(cube.transform.Find("RedPacketCube"));
            // After the red-packet cube is dropped, the cube that follows is ordinary again.
            Drop(1080);
            Assert.False(Ready.isRedPacketCube);
            var two = Cubes.First();
            // The merge keeps the 2, raising it to 3, and destroys the red-packet cube while
            // spawning RedPacketTogether.
            Touching(cube, two);
            PlayerLoop.Run(0.3f);
            Assert.NotNull(GameObject.Find("BattleManager/RedPacketTogether"));
            Assert.True(cube == null);
            Assert.Equal(3, two.number);
        }

        [Fact]
        public void MergingIntoTheStagesTopNumberOpensTheDoorToTheNextStage()
        {
            if (Isolated.Enter(this)) return;
            // Two 7s at x -2 and 2; merging them completes the first stage.
            Enter(7, -2, -5, 7, 2, -5);
            Touching(Cubes[0], Cubes[2]);
            PlayerLoop.Run(1f);
            Assert.Equal(2, Model.Stage);
            Assert.Equal(2, Saved.Stage);
            Assert.True(PlayerLoop.RunUntil(() => Start.Boot.Server.Received.Any(r => r.Type == "UPGRADE"), 2f));
            // Waits up to 8 seconds until only one BattleContain is left and BrickContain has
            // moved below y -25.
            Assert.True(PlayerLoop.RunUntil(() => Object.FindObjectsOfType<BattleContain>().Length == 1 && GameObject.Find("BattleManager/BrickContain").transform.position.y < -25, 8f), "the next stage's container did not take over");
            PlayerLoop.Run(0.5f);
            // In the new container the ready cube sits at y -19.6, and stage 2 allows numbers up
            // to 9.
            Assert.Equal(-19.6f, Ready.transform.position.y, 3);
            Assert.Equal(9, Manager.GamePoint.NumberMax);
        }

        [Fact]
        public void ThePlayerLevelsUpWhenTheProgressReachesTheLevelsExperience()
        {
            if (Isolated.Enter(this)) return;
            Enter(1, -2, -5, 1, 2, -5);
            // A merge adds 1 to progress, as the three merges giving 3 above show, so 99 plus this
            // merge reaches the experience that levels up; saved progress then starts again at 0.
            Model.SavePrgress(99);
            Touching(Cubes[0], Cubes[2]);
            PlayerLoop.Run(0.5f);
            Assert.Equal(2, Model.Level);
            Assert.Equal((2, 0), (Saved.Level, Saved.Progress));
            Assert.False(IsOpen(UIDefine.Name.BattleLevelUp));  // the level-up gifts are red-packet rewards, hidden in this version
        }

        [Fact]
        public void ACubeInTheDeadLineForTwoSecondsEndsTheGameWhichAVideoRevivesOrRestartStartsAnew()
        {
            if (Isolated.Enter(this)) return;
            Enter(1, -2, -5, 5, 2, -5, 3, 0, -15);
            var deadLine = GameObject.Find("BattleManager/BrickContain/DeadLine");
            // The end check runs on OnTriggerStay, so a stay is sent after each wait: at 1 second
            // nothing happens, after 2.1 seconds the end screen opens.
            deadLine.SendMessage("OnTriggerEnter", Box(Cubes.Last()));
            PlayerLoop.Run(1f);
            deadLine.SendMessage("OnTriggerStay", Box(Cubes.Last()));
            Assert.False(IsOpen(UIDefine.Name.BattleEnd));
            PlayerLoop.Run(1.1f);
            deadLine.SendMessage("OnTriggerStay", Box(Cubes.Last()));
            Opens(UIDefine.Name.BattleEnd);
            // The video revive closes the end screen and clears all free cubes except the 5, as
            // checked below.
            Startup.Tap("BattleEnd/Panel/RestartVideo");
            PlayerLoop.Run(0.5f);
            Assert.False(IsOpen(UIDefine.Name.BattleEnd));
            Assert.Equal(new[] { 5 }, Cubes.Where(c => c.freedom).Select(c => c.number));  // the cubes a drop can make are cleared
            var bottom = GameObject.Find("BattleManager/BrickContain/Bottom");
            bottom.SendMessage("OnTriggerExit", Box(Cubes.Single(c => c.freedom)));  // it fell out
            PlayerLoop.Frame();
            Assert.DoesNotContain(Cubes, c => c.freedom);
            // The second end is forced directly; its Restart button appears within 2 seconds, and
            // pressing it resets stage to 1 and score to 0.
            Manager.GameOver();
            Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("BattleEnd/Panel/Restart") != null, 2f));
            Startup.Tap("BattleEnd/Panel/Restart");
            PlayerLoop.Run(0.5f);
            Assert.False(IsOpen(UIDefine.Name.BattleEnd));
            Assert.Equal((1, 0), (Model.Stage, Model.CurrentScore));
        }

        [Fact]
        public void TheMenuOpensRestartTableGeXingHuaAndTheBallSetting()
        {
            if (Isolated.Enter(this)) return;
            Enter(2, -2, -5);
            // Menu opens the list before its entries are tapped, and each screen is closed before
            // the next entry.
            Startup.Tap("BattleMain/Panel/NoScale/MenuList/Menu");
            Startup.Tap("BattleMain/Panel/NoScale/MenuList/Setting");
            Opens(UIDefine.Name.Setting);
            Startup.Tap("Setting/Close");
            Startup.Tap("BattleMain/Panel/NoScale/MenuList/GeXingHua");
            Opens(UIDefine.Name.BattleGeXingHua);
            Startup.Tap("BattleGeXingHua/Panel/Close");
            Startup.Tap("BattleMain/Panel/NoScale/MenuList/ChangeTable");
            Opens(UIDefine.Name.BattleTable);
            Startup.Tap("BattleTable/Panel/Back");
            Startup.Tap("BattleMain/Panel/NoScale/MenuList/Restart");
            Opens(UIDefine.Name.BattleRestart);
            // The Start button appears after the restart screen itself, so it is awaited
            // separately.
            Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("BattleRestart/Panel/Start") != null, 2f));
            Startup.Tap("BattleRestart/Panel/Start");
            PlayerLoop.Run(0.5f);
            Assert.False(IsOpen(UIDefine.Name.BattleRestart));
            Assert.DoesNotContain(Cubes, c => c.freedom);
        }

        [Fact]
        public void TheTableScreenBrowsesTheTablesAndStartSavesTheChosenOne()
        {
            if (Isolated.Enter(this)) return;
            Enter();
            Open(UIDefine.Name.BattleTable);
            Opens(UIDefine.Name.BattleTable);
            Assert.Equal("经典", Startup.TextAt("BattleTable/Panel/Title"));
            // Left reaches a table still locked by level: neither UnLock nor Start is shown, yet
            // its skin10 already shows in the container.
            Startup.Tap("BattleTable/Panel/Left");
            Assert.Equal(("黄金", "35级解锁"), (Startup.TextAt("BattleTable/Panel/Title"), Startup.TextAt("BattleTable/Panel/UnOpen/Title")));
            Assert.Null(GameObject.Find("BattleTable/Panel/Open/UnLock"));
            Assert.Null(GameObject.Find("BattleTable/Panel/Opened/Start"));
            Assert.NotNull(GameObject.Find("BattleManager/BrickContain/skin10"));
            // Two Right taps reach a table that can be unlocked; UnLock then Start select it,
            // saving table 1 and owned tables 0 and 1.
            Startup.Tap("BattleTable/Panel/Right");
            Startup.Tap("BattleTable/Panel/Right");
            Assert.Equal("木纹", Startup.TextAt("BattleTable/Panel/Title"));
            Assert.Null(GameObject.Find("BattleTable/Panel/Opened/Start"));
            Startup.Tap("BattleTable/Panel/Open/UnLock");
            Startup.Tap("BattleTable/Panel/Opened/Start");
            PlayerLoop.Run(0.5f);
            Assert.False(IsOpen(UIDefine.Name.BattleTable));
            Assert.Equal(1, Saved.SelectTable);
            Assert.Equal(new[] { 0, 1 }, Saved.HaveTable);
            Assert.NotNull(GameObject.Find("BattleManager/BrickContain/skin1"));
        }

        [Fact]
        public void GeXingHuaSellsBallSkinsAndTableIconsForGoldThatVideosEarn()
        {
            if (Isolated.Enter(this)) return;
            Enter();
            Open(UIDefine.Name.BattleGeXingHua);
            Opens(UIDefine.Name.BattleGeXingHua);
            Startup.Tap("BattleGeXingHua/Panel/VideoButton");
            PlayerLoop.Run(0.2f);
            // Gold is read from the model after each video; buying with too little shows a prompt
            // and changes nothing.
            Assert.Equal(150, Model.Gold);
            Startup.Tap("BattleGeXingHua/Panel/BallPanel/CoinButton");
            Assert.True(Startup.Prompted("金币不足"));
            Startup.Tap("BattleGeXingHua/Panel/VideoButton");
            PlayerLoop.Run(0.2f);
            Startup.Tap("BattleGeXingHua/Panel/BallPanel/CoinButton");
            Assert.Equal((100, 1), (Model.Gold, Saved.SelectBall));
            Assert.Equal(new[] { 0, 1 }, Saved.HaveBall);
            Assert.Equal(6, GameObject.Find("BattleGeXingHua/Panel/BallPanel/ScrollView/Content").transform.childCount);
            Startup.Tap("BattleGeXingHua/Panel/Right");
            Startup.Tap("BattleGeXingHua/Panel/VideoButton");
            PlayerLoop.Run(0.2f);
            Startup.Tap("BattleGeXingHua/Panel/TablePanel/CoinButton");
            Assert.Equal(50, Model.Gold);
            Assert.Equal(50, JsonUtility.FromJson<RoleSetting>(Singleton<PlayerPrefsSystem>.Instance.GetString("1", "")).Gold); // kept where the next start reads it
            Assert.Equal(2, Saved.HaveTableIcon.Count);
            // Three videos in a row before one wait, so the second icon's price can be paid.
            for (int i = 0; i < 3; i++) Startup.Tap("BattleGeXingHua/Panel/VideoButton");
            PlayerLoop.Run(0.2f);
            Startup.Tap("BattleGeXingHua/Panel/TablePanel/CoinButton");  // the second icon's price
            Assert.Equal((100, 3), (Model.Gold, Saved.HaveTableIcon.Count));
            Assert.Equal(7, Saved.BallDatas.Count); // the board the autosave stored is kept through the gold changes
        }

        [Fact]
        public void TheBattleSettingTogglesVibrationAndMusicAndRestarts()
        {
            if (Isolated.Enter(this)) return;
            Enter(2, -2, -5);
            Open(UIDefine.Name.BattleSetting);
            Opens(UIDefine.Name.BattleSetting);
            // The current flags are read first, so the toggles are checked against them whatever
            // the defaults.
            var shake = ManagerMediator.GameRecord.System.IsShakeEffectOn;
            var sound = ManagerMediator.GameRecord.System.IsSoundEffectOn;
            Startup.Tap("BattleSetting/Panel/ZhenDong");
            Startup.Tap("BattleSetting/Panel/Music");
            Assert.Equal((!shake, !sound), (ManagerMediator.GameRecord.System.IsShakeEffectOn, ManagerMediator.GameRecord.System.IsSoundEffectOn));
            // The Music/Open child is present exactly when sound is now on.
            Assert.Equal(!sound, GameObject.Find("BattleSetting/Panel/Music/Open") != null);
            Startup.Tap("BattleSetting/Panel/Restart");
            PlayerLoop.Run(0.5f);
            Assert.False(IsOpen(UIDefine.Name.BattleSetting));
            Assert.DoesNotContain(Cubes, c => c.freedom);
        }

        [Fact]
        public void TheTurntableSpinsToAPrizeThatGetSomethingSuccessAdds()
        {
            if (Isolated.Enter(this)) return;
            Enter();
            Open(UIDefine.Name.BattleTurntable);
            Opens(UIDefine.Name.BattleTurntable);
            Startup.Tap("BattleTurntable/Panel/StartTurn");
            Assert.True(PlayerLoop.RunUntil(() => IsOpen(UIDefine.Name.BattleGetSomethingSuccess), 5f), "no prize");
            PlayerLoop.Run(0.5f);
            Assert.Equal(1, Model.TurntableTimes);
            // The prize is not fixed, so only some gain in gold, rainbows or hammers is required.
            Assert.True(Model.Gold + Model.ColorBall + Model.Boom > 0);
            Startup.Tap("BattleGetSomethingSuccess/Panel/Ok");
            PlayerLoop.Run(0.5f);
            Assert.False(IsOpen(UIDefine.Name.BattleGetSomethingSuccess));
            // Opening the prize screen directly with 4 and 2f shows ×2; the check is >= because
            // the spin may already have added hammers.
            Open(UIDefine.Name.BattleGetSomethingSuccess, 4, 2f);
            Opens(UIDefine.Name.BattleGetSomethingSuccess);
            Assert.Equal("×2", Startup.TextAt("BattleGetSomethingSuccess/Panel/Value"));
            Assert.True(Model.Boom >= 2);
        }

        [Fact]
        public void LevelUpContinuesToTheTableItUnlocksAndUpdateVersionShowsItsText()
        {
            if (Isolated.Enter(this)) return;
            Enter();
            Open(UIDefine.Name.BattleLevelUp);
            Opens(UIDefine.Name.BattleLevelUp);
            // The level-up screen opened at level 1; ContinueGame replaces it with the table
            // screen, showing the title the table test reaches after two Right taps.
            Assert.Equal("1", Startup.TextAt("BattleLevelUp/Panel/LevelInfo/Text/Level/Value"));
            Assert.Null(GameObject.Find("BattleLevelUp/Panel/GiftInfo"));  // the gifts are red-packet rewards, hidden in this version
            Startup.Tap("BattleLevelUp/Panel/ContinueGame");
            Opens(UIDefine.Name.BattleTable);
            Assert.False(IsOpen(UIDefine.Name.BattleLevelUp));
            Assert.Equal("木纹", Startup.TextAt("BattleTable/Panel/Title"));
            Open(UIDefine.Name.BattleUpdateVersion);
            Opens(UIDefine.Name.BattleUpdateVersion);
            Assert.Equal("发现新版本，请更新", Startup.TextAt("BattleUpdateVersion/Panel/Content"));
            Startup.Tap("BattleUpdateVersion/Panel/Confirm");
            PlayerLoop.Run(0.5f);
            Assert.False(IsOpen(UIDefine.Name.BattleUpdateVersion));
        }

        [Fact]
        public void TheNewerRedCoinButtonsOpenTheirScreensAndAVideoRedCoinComesEveryFifteenSeconds()
        {
            if (Isolated.Enter(this)) return;
            Enter();
            foreach (var (button, screen) in new[] { ("SignBtn", UIDefine.Name.SevenDaySign), ("WalletBtn", UIDefine.Name.Wallet), ("CashBtn", UIDefine.Name.TiXian), ("FreeBtn", UIDefine.Name.GetRedCoin) })
            {
                Startup.Tap("BattleMain/Panel/NoScale/NewerRedCoin/" + button);
                Opens(screen);
                // Each screen is closed by signal rather than by a button, then given half a
                // second before the next tap.
                Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(screen);
                PlayerLoop.Run(0.5f);
            }
            // At least one LEGAL_MONEY request was sent while these screens were open.
            Assert.Contains(Start.Boot.Server.Received, r => r.Type == "LEGAL_MONEY");
            Startup.Tap("BattleMain/Panel/NoScale/NewerRedCoin/VideoBtn");
            // With no video red coin due the button only prompts; within 16 seconds the timed one
            // opens GetRedCoin and the button counts one.
            Assert.True(Startup.Prompted("没有红包可领取"));
            Assert.True(PlayerLoop.RunUntil(() => IsOpen(UIDefine.Name.GetRedCoin), 16f), "no timed red coin");
            Assert.Equal("x1", Startup.TextAt("BattleMain/Panel/NoScale/NewerRedCoin/VideoBtn/Text"));
        }
    }
}
