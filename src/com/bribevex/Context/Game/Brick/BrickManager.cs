/*
 * Runs the drop-and-merge cube game: it loads the camera, container, skin and a locked goal cube,
 * restores saved cubes, and spawns a ready cube that the player drags sideways by touch and drops
 * into the box on release. Released cubes are kept in cubeList. When CubeTogether is given two
 * matching cubes, one is tweened into the other and removed, and CubeLevelUpgrade raises the
 * survivor one level, updating score, progress and combos. When the survivor reaches the stage's
 * NumberMax, PointUpgrade runs: GamePoint is reset, the goal cube is unlocked, a new container is
 * built 29 units lower and the camera moves to it. Update waits until no cube is near that
 * container's top edge, then CloseContain destroys the old one. Prefabs come through
 * RInstancePrefabLoader callbacks, so readyCube, lockedCube, Skin and cubeContain are set inside
 * callbacks, not at the call site.
 */
using System;
using System.Collections;
using UnityEngine;
using DG.Tweening;
using com.bribevex.SDK;
using com.bribevex.Common;
using System.Collections.Generic;
using com.bribevex.ChannelSDK;
using com.bribevex.Context.UI;
using UnityEngine.EventSystems;

namespace com.bribevex.Context.Game.Brick
{
    /// <summary>
    /// 游戏初始化 别的场景空间脚本
    /// </summary>
    public class BrickManager : MonoSingleton<BrickManager>
    {
        private PrefabPool cubePrefabPool;

        /// <summary>
        /// Screen-space position of the first touch, refreshed on every frame that has a touch;
        /// MouseFollow converts it to world X at depth 20.
        /// </summary>
        private UnityEngine.Vector3 touchPosition = UnityEngine.Vector3.zero;

        /// <summary>
        /// Pairs a spawned cube GameObject with its BrickCube component. The component is fetched
        /// once here, so CubeInfo stays tied to that object for the life of the struct.
        /// </summary>
        public struct Cube
        {
            public GameObject Prefab;

            public BrickCube CubeInfo;

            public Cube(GameObject prefab, int level, int number)
            {
                this.Prefab = prefab;
                this.CubeInfo = Prefab.GetComponent<BrickCube>();
            }
        }

        /// <summary>
        /// Number range and drop size for one stage. A cube's number is always NumberMin plus its
        /// level, and a cube whose number reaches NumberMax ends the stage.
        /// </summary>
        public struct Point
        {
            public int NumberMin;

            public int NumberMax;

            public int Level;

            public int DropCount;

            public Point(int level)
            {
                this.Level = level;

                // Early stages start numbering at 0. For example, level 3 gives numbers 0 to 10
                // and drops levels 1 to 4.
                if (this.Level < 5)
                {
                    this.NumberMin = 0;
                    this.NumberMax = level + 7;
                    this.DropCount = 4;
                }
                else
                {
                    // From level 5 on, the range slides up with the stage and stays 11 wide. For
                    // example, level 6 gives NumberMin 2 and NumberMax 13, and drop levels 1 to 5
                    // become numbers 3 to 7.
                    this.NumberMin = level - 4;
                    this.NumberMax = level + 7;
                    this.DropCount = 5;
                }
            }
        }

        /// <summary>
        /// SavePrgress writes accumulated progress only in Common, so progress gained during Init,
        /// PointUpgrade or GameOver waits in localProgress.
        /// </summary>
        private enum GameState
        {
            [System.ComponentModel.Description("初始化")]
            Init = 0,
            [System.ComponentModel.Description("正常")]
            Common = 1,
            [System.ComponentModel.Description("关卡升级")]
            PointUpgrade = 2,
            [System.ComponentModel.Description("游戏死亡")]
            GameOver = 3,
        }

        /// <summary>
        /// 游戏中当前场景要生成的小球
        /// </summary>
        private Cube? readyCube;

        /// <summary>
        /// 盒子中的小球
        /// </summary>
        private List<Cube> cubeList = new List<Cube>();

        /// <summary>
        /// True while a touch that began over the play area is steering the ready cube. Lifting all
        /// fingers while it is true releases the cube.
        /// </summary>
        private bool isPress;

        /// <summary>
        /// World X of the touch, taken at depth 0 on each Moved phase. MouseFollow subtracts it
        /// from the depth-20 conversion of touchPosition.
        /// </summary>
        private float mousePositionX;

        public int CurrentSkinID = 1;


        /// <summary>
        /// 盛放的容器
        /// </summary>
        private GameObject cubeContain;

        /// <summary>
        /// Holds the previous stage's container from a repeat GameStart until CloseContain destroys
        /// it.
        /// </summary>
        private GameObject oldContain;

        private GameObject camera;

        /// <summary>
        /// The goal cube shown below the container at NumberMax. It is recreated by GameStart and
        /// GameRestart, and CubeUnlock animates it away at a stage upgrade.
        /// </summary>
        private Cube lockedCube;

        /// <summary>
        /// When set, Update drops any press and skips input, and CubeLevelUpgrade will not start a
        /// stage upgrade.
        /// </summary>
        private bool isPause;

        /// <summary>
        /// Current stage ranges. Init must set this before GameStart, because the locked cube and
        /// ready cube read NumberMax, NumberMin and DropCount from it.
        /// </summary>
        private Point GamePoint;

        private GameObject Skin;

        /// <summary>
        /// Keeps Update from touching cubeContain or readyCube before Init has run.
        /// </summary>
        private bool isInitFinished;

        /// <summary>
        /// Makes the next CreateReadyCube mark its cube as a red packet cube, except in the
        /// first-play tutorial. Releasing a red packet cube clears it.
        /// </summary>
        private bool nextIsRedPacketCube;


        /// <summary>
        /// 暂停展示红包
        /// </summary>
        private bool isShowRedPacket;

        /// <summary>
        /// Time of the last autosave; BallDatasResetAuto writes at most once every five seconds.
        /// </summary>
        private float lastSaveTime;

        private System.Action _afterInitCallback;

        /// <summary>
        /// Set by PointUpgrade. While true, Update checks whether cubes are still near the new
        /// container's top edge before closing it.
        /// </summary>
        private bool bOpenTopEdge;

        /// <summary>
        /// Stays 0 until the first touch, so the idle hint in Update only appears after the player
        /// has touched at least once.
        /// </summary>
        private float lastActionTime;

        /// <summary>
        /// Time of the previous level upgrade. A new upgrade within 0.5 seconds of it counts as a
        /// combo.
        /// </summary>
        private float lastComboTime;

        /// <summary>
        /// Length of the current combo chain. It is 1 after an isolated upgrade and grows by one
        /// for each upgrade that follows within 0.5 seconds.
        /// </summary>
        private int lastComboCount;

        private Coroutine comboCoroutine;

        private bool bGameOver;

        /// <summary>
        /// Upgrades counted since the last save of progress. It is flushed into BrickModel progress
        /// only when gameState is Common.
        /// </summary>
        private int localProgress;

        private GameState gameState;

        /// <summary>
        /// Gates the autosave in Update until CreateRecordCube has finished its pass, so the
        /// periodic save never runs before the saved cubes have been requested.
        /// </summary>
        private bool isCreateRecordFinish;

        /// <summary>
        /// Door tint per skin id, read as doorColors[skinId] in AddNewSkin. Only ids 0 to 7 index
        /// into it; any other id throws.
        /// </summary>
        private Color[] doorColors = {
            new Color(193 / 255f, 102 / 255f, 94 / 255f),
            new Color(227 / 255f, 68 / 255f, 24 / 255f),
            new Color(242 / 255f, 184 / 255f, 160 / 255f),
            new Color(134 / 255f, 221 / 255f, 121 / 255f),
            new Color(85 / 255f, 155 / 255f, 199 / 255f),
            new Color(199 / 255f, 120 / 255f, 85 / 255f),
            new Color(219 / 255f, 94 / 255f, 69 / 255f),
            new Color(73 / 255f, 116 / 255f, 142 / 255f)
        };

        /// <summary>
        /// 设置初始化后回调函数
        /// </summary>
        public void SetAfterInitCallback(System.Action callback)
        {
            // Only one callback is kept; a later call replaces the earlier one. Init invokes it
            // once, after setup has started.
            _afterInitCallback = callback;
        }

        /// <summary>
        /// 界面初始化
        /// </summary>
        void Awake()
        {
            // The camera prefab is parented to this manager. GameStart later tweens it to each new
            // container, so it must have loaded before the first stage upgrade.
            RInstancePrefabLoader.Load(PathUtils.BrickCameraResourcePath, true, transform, (ok2, go2) =>
            {
                if (ok2)
                {
                    this.camera = (UnityEngine.GameObject)go2;
                }
            });
            this.localProgress = 0;
            this.gameState = GameState.Init;
        }

        void Start()
        {

        }

        public void Init()
        {
            // Loads stored data first, so Stage, BallDatas, First and SelectTable are available to
            // the steps below.
            Singleton<BrickModel>.Instance.LoadData();

            // Builds the stage ranges from the stored stage before GameStart, which needs
            // NumberMax for the locked cube.
            this.GamePoint = new Point(Singleton<BrickModel>.Instance.Stage);

            this.GameStart();
            // Restoring runs as a coroutine that waits a second, so the container from GameStart
            // can be in place before cubes and the ready cube are created.
            this.StartCoroutine(CreateRecordCube());

            this.isInitFinished = true;

            // Runs right after setup begins, while the loader callbacks and the restore coroutine
            // may still be pending.
            _afterInitCallback?.Invoke();
        }

        void Update()
        {
            //十秒不操作，提示玩家
            if (this.lastActionTime != 0 && Time.time > lastActionTime + 10)
            {
                // Once ten seconds pass without a touch, the hint signal is sent again on every
                // frame until the next touch resets lastActionTime.
                Singleton<BrickSignalManager>.Instance.ViewSignalManager.BallSetPanelBeginnerGuidSignal.Dispatch(true, 1);
            }

            if (!isInitFinished)
            {
                return;
            }

            #region 鼠标事件
            // While paused or after game over, a press in progress is dropped without releasing
            // the ready cube.
            if (this.isPause || this.bGameOver)
            {
                this.isPress = false;
                return;
            }

            //手机端
            if (Input.touchCount > 0)
            {
                Touch touch = Input.GetTouch(0);

                //触摸开始
                if (touch.phase == TouchPhase.Began && !isPress && !this.isPause && this.IsPointerOnUI() && this.readyCube != null)
                {
                    // A press starts only on a new touch that is not over UI, while no other press
                    // is active and a ready cube exists. The guide line is shown and its particles
                    // are restarted in the ready cube's colour.
                    this.isPress = true;
                    this.cubeContain.transform.Find("Line").gameObject.SetActive(true);
                    var main = this.cubeContain.transform.Find("Line").GetComponent<ParticleSystem>().main;
                    main.startColor = this.readyCube.Value.Prefab.GetComponent<BrickCube>().color;
                    this.cubeContain.transform.Find("Line").GetComponent<ParticleSystem>().Stop();
                    this.cubeContain.transform.Find("Line").GetComponent<ParticleSystem>().Play();
                }
                //按住移动
                if (touch.phase == TouchPhase.Moved)
                {
                    // Only Moved phases update this X value, so a touch held still leaves the last
                    // value in place.
                    mousePositionX = UnityEngine.Camera.main.ScreenToWorldPoint(touch.position).x;
                }

                // Every frame with a touch refreshes the screen position, hides the hint and
                // restarts the ten-second idle timer.
                touchPosition = touch.position;

                Singleton<BrickSignalManager>.Instance.ViewSignalManager.BallSetPanelBeginnerGuidSignal.Dispatch(false, 1);
                this.lastActionTime = Time.time;
            }
            else
            {
                //抬起来
                if (isPress)
                {
                    // Release happens on the first frame with no touches at all. The guide line is
                    // hidden and the ready cube is dropped by EnableReadyCube.
                    this.isPress = false;
                    this.cubeContain.transform.Find("Line").GetComponent<ParticleSystem>().Stop();
                    this.cubeContain.transform.Find("Line").gameObject.SetActive(false);

                    this.StartCoroutine(this.EnableReadyCube());
                }
            }

            if (isPress)
            {
                this.MouseFollow();
            }

            #endregion

            //关卡升级后  往上方移动
            if (bOpenTopEdge)
            {
                // Top-edge check after a stage upgrade: the container is closed only when no cube
                // sits higher than three units below its TopEdge.
                Vector3 topPos = this.cubeContain.transform.Find("TopEdge").position;

                // count is only 0 or 1, because the loop breaks at the first cube found near the
                // edge.
                int count = 0;
                foreach (var item in cubeList)
                {
                    if (item.Prefab.transform.position.y > topPos.y - 3)
                    {
                        count++;
                        break;
                    }
                }

                if (count == 0)
                {
                    this.bOpenTopEdge = false;
                    this.CloseContain();
                }
            }

            // Autosave starts only after saved cubes have been restored, and then runs at most
            // every five seconds.
            if (isCreateRecordFinish)
            {
                this.BallDatasResetAuto();
            }

            // Runs every frame so that a red packet queued by ShowRedPacket is shown on the next
            // Update.
            this.ShowRedPacketDelay();
        }

        /// <summary>
        /// 关卡升级后隐藏上一个关卡 显示最新关卡
        /// </summary>
        private void CloseContain()
        {
            // Runs once the cubes have fallen clear of the new container. It lets the table be
            // changed again and restores the top edge hidden by GameStart.
            Singleton<BrickModel>.Instance.bCanChangeTable = true;

            this.cubeContain.transform.Find("TopEdge").gameObject.SetActive(true);
            ((Transform)this.Skin.transform.Find("BoxWithChannel")).gameObject.SetActive(false);
            ((Transform)this.Skin.transform.Find("BoxWithoutChannel")).gameObject.SetActive(true);

            // Saves positions after the move, so saved heights refer to the new container.
            BallDatasReset();

            // Destroying the old container also destroys the skin that GameStart parented to it.
            Destroy(this.oldContain.gameObject);
            // Makes a ready cube for the new stage. PointUpgrade's camera tween has already
            // discarded any old one.
            this.CreateReadyCube();
        }
        /// <summary>
        /// 没有点击到ui上而误点到摄影机引起的点击
        /// </summary>
        /// <returns></returns>
        private bool IsPointerOnUI()
        {
            // Returns true when the first touch is not over a UI element, so presses on UI panels
            // do not grab the ready cube. It reads touch 0 and so needs at least one active touch.
            return !EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId);
        }

        private void CubeListAdd(Cube cube)
        {
            this.cubeList.Add(cube);
        }

        private void CubeListRemove(GameObject go)
        {
            // Destroys and removes the first entry whose GameObject matches. Returning right after
            // Remove keeps the foreach from advancing over the changed list.
            foreach (var item in this.cubeList)
            {
                if (item.Prefab == go)
                {
                    Destroy(item.Prefab);
                    this.cubeList.Remove(item);
                    return;
                }
            }
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        public void BallDatasReset()
        {
            // Clears the stored ball data, then writes a fresh list built from cubeList.
            Singleton<BrickModel>.Instance.ResetBallData();

            List<int> ballDatas = new List<int>();

            foreach (var item in this.cubeList)
            {
                int level = item.CubeInfo.level;
                int number = item.CubeInfo.number;

                // Skips level-0 cubes and cubes already at NumberMax. The ready cube and hammer
                // cubes are never in cubeList, so they are never saved.
                if (level > 0 && number < this.GamePoint.NumberMax)
                {
                    Vector3 pos = item.CubeInfo.transform.position;

                    ballDatas.Add(number);
                    // Each cube takes seven ints: number, position x, y, z, then local rotation x,
                    // y, z, all scaled by 100 and truncated. For example, x = 1.237 is stored as
                    // 123.
                    ballDatas.Add((int)(pos.x * 100));
                    // Height is saved minus the container's local Y, so it is relative to the
                    // current container.
                    ballDatas.Add((int)((pos.y - cubeContain.transform.localPosition.y) * 100));
                    ballDatas.Add((int)(pos.z * 100));

                    Vector3 rot = item.CubeInfo.transform.localEulerAngles;

                    ballDatas.Add((int)(rot.x * 100));
                    ballDatas.Add((int)(rot.y * 100));
                    ballDatas.Add((int)(rot.z * 100));
                }
            }
            // The flat list holds seven ints per cube, the format CreateRecordCube reads back.
            Singleton<BrickModel>.Instance.SaveBallData(ballDatas);
        }

        private void BallDatasResetAuto()
        {
            // Throttles saving. Calls within five seconds of the last save do nothing.
            if (Time.time - lastSaveTime > 5.0f)
            {
                lastSaveTime = Time.time;
                BallDatasReset();
            }
        }

        /// <summary>
        /// 随着鼠标拖动
        /// </summary>
        private void MouseFollow()
        {
            if (this.readyCube != null)
            {
                // Offset between the touch's current world X at depth 20 and the X taken on the
                // last Moved phase. For example, 6.2 - 1.0 = 5.2 is clamped to 4 below.
                float distance = UnityEngine.Camera.main.ScreenToWorldPoint(new Vector3(touchPosition.x, touchPosition.y, 20)).x - mousePositionX;
                // Limits horizontal travel to -4 to 4 world units, keeping the ready cube above
                // the box.
                distance = (distance > 4) ? 4 : distance;
                distance = (distance < -4) ? -4 : distance;
                // Only X changes; the ready cube keeps its spawn height and depth. The guide line
                // follows to the same X in local space.
                this.readyCube.Value.Prefab.transform.position = new Vector3(distance, this.readyCube.Value.Prefab.transform.position.y, this.readyCube.Value.Prefab.transform.position.z);
                this.cubeContain.transform.Find("Line").localPosition = new Vector3(distance, this.cubeContain.transform.Find("Line").localPosition.y, this.cubeContain.transform.Find("Line").localPosition.z);
            }
        }

        /// <summary>
        /// 从本地读取球信息 生成场景的小球
        /// </summary>
        /// <returns></returns>
        private IEnumerator CreateRecordCube()
        {
            // The one-second delay gives the container loaded in Init time to arrive before cubes
            // are placed in it.
            yield return new WaitForSeconds(1);

            int step = 1;

            // First-time players get tutorial step 2 instead of step 1.
            if (Singleton<BrickModel>.Instance.First)
            {
                step = 2;
            }

            Singleton<BrickSignalManager>.Instance.ViewSignalManager.BallSetPanelBeginnerGuidSignal.Dispatch(true, step);

            if (Singleton<BrickModel>.Instance.BallDatas != null)
            {
                // Reads seven-int records. Each record's six following ints must exist, so a short
                // final record would read past the end of the list.
                for (int i = 0; i < Singleton<BrickModel>.Instance.BallDatas.Count; i = i + 7)
                {
                    //读取的小球可以生成
                    if (i > 100)
                    {
                        // Caps restoring at 15 cubes, the records starting at indices 0, 7, up to
                        // 98; index 105 breaks.
                        break;
                    }

                    // Positions and angles were stored times 100 and are divided back here. For
                    // example, 123 becomes 1.23.
                    int number = Singleton<BrickModel>.Instance.BallDatas[i];
                    float posx = Singleton<BrickModel>.Instance.BallDatas[i + 1] / 100.0f;
                    float posy = Singleton<BrickModel>.Instance.BallDatas[i + 2] / 100.0f;
                    float posz = Singleton<BrickModel>.Instance.BallDatas[i + 3] / 100.0f;

                    float rotx = Singleton<BrickModel>.Instance.BallDatas[i + 4] / 100.0f;
                    float roty = Singleton<BrickModel>.Instance.BallDatas[i + 5] / 100.0f;
                    float rotz = Singleton<BrickModel>.Instance.BallDatas[i + 6] / 100.0f;


                    // Skips cubes at or above the current NumberMax and records with a height of
                    // -100 or lower.
                    if (number < this.GamePoint.NumberMax && posy > -100)
                    {
                        RInstancePrefabLoader.Load(PathUtils.BrickCubeResourcePath, true, this.transform, (ok, go) =>
                        {
                            if (ok)
                            {
                                Cube cube = new Cube((GameObject)go, 1, 2);
                                cube.Prefab.transform.parent = this.transform;
                                cube.Prefab.transform.localPosition = new Vector3(posx, posy, posz);
                                cube.Prefab.transform.localEulerAngles = new Vector3(rotx, roty, rotz);
                                //重新生成关卡 让小球不受到力的影响
                                cube.Prefab.GetComponent<Rigidbody>().isKinematic = true;
                                // Physics stays off while SetCube applies the cube's look and
                                // values, and is turned back on below.
                                cube.Prefab.GetComponent<BrickCube>().freedom = false;

                                // The level is the offset from the stage floor. For example,
                                // number 7 at stage 6 (NumberMin 2) restores as level 5.
                                int level = number - this.GamePoint.NumberMin;
                                cube.Prefab.transform.GetComponent<BrickCube>().SetCube(this, level, number , true);
                                cube.Prefab.GetComponent<BrickCube>().freedom = true;
                                // Restored cubes become dynamic again and are added to cubeList,
                                // so they can merge and be saved.
                                cube.Prefab.GetComponent<Rigidbody>().isKinematic = false;

                                this.CubeListAdd(cube);
                            }
                        });
                    }
                }
            }
            // Runs after the loop has only requested the cube loads, so restored cubes may still
            // be arriving when the ready cube is made.
            this.CreateReadyCube();
            this.isCreateRecordFinish = true;

            // Game state becomes Common here, so SavePrgress starts writing progress once
            // restoring has been requested.
            this.gameState = GameState.Common;
        }

        /// <summary>
        /// 生成游戏中当前场景要生成的小球
        /// </summary>
        private void CreateReadyCube()
        {
            // Does nothing while a ready cube already exists. Callers clear readyCube first when
            // they want a new one.
            if (this.readyCube == null)
            {
                RInstancePrefabLoader.Load(PathUtils.BrickCubeResourcePath, true, this.transform, (ok, go) =>
                {
                    if (ok)
                    {
                        this.readyCube = new Cube((GameObject)go, 1, 2);
                        this.readyCube.Value.Prefab.transform.parent = this.transform;

                        // Spawns 5.5 units above the container's world position, tilted -10
                        // degrees on X.
                        this.readyCube.Value.Prefab.transform.localPosition = this.cubeContain.transform.position + new Vector3(0, 5.5f, 0);

                        this.readyCube.Value.Prefab.transform.eulerAngles = new Vector3(-10, 0, 0);




                        //生成开始关卡 让小球不受到力的影响
                        this.readyCube.Value.Prefab.GetComponent<Rigidbody>().isKinematic = true;
                        this.readyCube.Value.Prefab.GetComponent<BrickCube>().freedom = false;

                        //鼠标点击可动的位置
                        this.readyCube.Value.Prefab.transform.eulerAngles = new Vector3(-10, 0, 0);

                        // Random.Range with integers excludes the upper bound, so the level is 1
                        // to DropCount. For example, DropCount 5 gives 1 to 5.
                        int level = UnityEngine.Random.Range(1, this.GamePoint.DropCount + 1);
                        // The first-play tutorial always drops level 1 and never a red packet
                        // cube.
                        bool isFirst = (bool)Singleton<BrickModel>.Instance.First;

                        if (isFirst)
                        {
                            level = 1;
                        }

                        // number = NumberMin + level. For example, level 3 at stage 6 (NumberMin
                        // 2) gets number 5.
                        this.readyCube.Value.Prefab.transform.GetComponent<BrickCube>().SetCube(this, level, this.GamePoint.NumberMin + level , false);


                        //禁点击
                        this.SetActiveCube(this.readyCube.Value.Prefab.transform, false);

                        // Turns the cube into a red packet only after SetCube, so SetRedPacketCube
                        // works on a fully set cube.
                        if (!isFirst && this.nextIsRedPacketCube)
                        {
                            this.readyCube.Value.Prefab.transform.GetComponent<BrickCube>().SetRedPacketCube(this);
                        }

                    }
                });
            }
        }

        /// <summary>
        /// 暂停游戏等
        /// </summary>
        /// <param name="bol"></param>
        public void setIsPause(bool bol)
        {
            this.isPause = bol;
        }


        /// <summary>
        /// 使用过程 换炸弹
        /// </summary>
        public void ChangeHammerCube()
        {
            // Does nothing when there is no ready cube, for example while the next one is still
            // loading.
            if (this.readyCube == null)
            {
                return;
            }

            this.readyCube.Value.Prefab.transform.GetComponent<BrickCube>().SetHammerCube(this);
        }

        /// <summary>
        /// 使用过程 换万能球
        /// </summary>
        public void ChangColorfullCube()
        {
            // Like ChangeHammerCube, this only changes a ready cube that already exists.
            if (this.readyCube == null)
            {
                return;
            }

            this.readyCube.Value.Prefab.transform.GetComponent<BrickCube>().SetColorFullCube(this);
        }

        /// <summary>
        /// 释放球
        /// </summary>
        /// <returns></returns>
        public IEnumerator EnableReadyCube()
        {
            // Drops the ready cube. Calls made while no ready cube exists do nothing.
            if (this.readyCube != null)
            {
                this.readyCube.Value.Prefab.GetComponent<BrickCube>().freedom = true;
                this.readyCube.Value.Prefab.GetComponent<Rigidbody>().isKinematic = false;

                // Frees the cube and gives it a small downward push.
                this.readyCube.Value.Prefab.GetComponent<Rigidbody>().AddForce(new Vector3(0, -2, 0));

                //炸弹需要生成就销毁
                if (this.readyCube.Value.Prefab.transform.GetComponent<BrickCube>().isHammer)
                {
                    // A hammer gets a strong downward impulse and runs its own destroy coroutine.
                    // It is never added to cubeList, so it is never saved or merged through the
                    // list.
                    readyCube.Value.Prefab.GetComponent<Rigidbody>().AddForce(new Vector3(0, -100, 0), ForceMode.Impulse);
                    this.StartCoroutine(this.readyCube.Value.Prefab.transform.GetComponent<BrickCube>().DestoryHammer());
                }
                else
                {
                    // Only non-hammer cubes join cubeList, where merging, saving and GameContinue
                    // can find them.
                    this.CubeListAdd(this.readyCube.Value);
                }

                // Turns colliders back on, because CreateReadyCube disabled them so the held cube
                // would not collide.
                SetActiveCube(this.readyCube.Value.Prefab.transform, true);

                // Dropping a red packet cube uses up the pending red packet flag.
                if (this.readyCube.Value.Prefab.GetComponent<BrickCube>().isRedPacketCube)
                {
                    this.nextIsRedPacketCube = false;
                }

                BallDatasResetAuto();

                // Cleared before the wait, so a new press cannot start and a second release cannot
                // drop the same cube during the 0.2 seconds.
                this.readyCube = null;

                yield return new WaitForSeconds(0.2f);

                // The tutorial flag is cleared only after the first drop has completed.
                if (Singleton<BrickModel>.Instance.First)
                {
                    Singleton<BrickModel>.Instance.SetNotFirst();
                }

                // Starts the next ready cube 0.2 seconds after release.
                this.CreateReadyCube();
            }
        }

        /// <summary>
        /// Same release sequence as EnableReadyCube, but it waits two seconds before dropping and
        /// one second before making the next cube.
        /// </summary>
        public IEnumerator EnableReadyCubeTest()
        {
            yield return new WaitForSeconds(2);

            if (this.readyCube.HasValue)
            {
                this.readyCube.Value.Prefab.GetComponent<BrickCube>().freedom = true;
                this.readyCube.Value.Prefab.GetComponent<Rigidbody>().isKinematic = false;

                this.readyCube.Value.Prefab.GetComponent<Rigidbody>().AddForce(new Vector3(0, -2, 0));

                //炸弹需要生成就销毁
                if (this.readyCube.Value.Prefab.transform.GetComponent<BrickCube>().isHammer)
                {
                    readyCube.Value.Prefab.GetComponent<Rigidbody>().AddForce(new Vector3(0, -100, 0), ForceMode.Impulse);
                    this.StartCoroutine(this.readyCube.Value.Prefab.transform.GetComponent<BrickCube>().DestoryHammer());
                }
                else
                {
                    this.CubeListAdd(this.readyCube.Value);
                }

                SetActiveCube(this.readyCube.Value.Prefab.transform, true);

                if (this.readyCube.Value.Prefab.GetComponent<BrickCube>().isRedPacketCube)
                {
                    this.nextIsRedPacketCube = false;
                }

                BallDatasResetAuto();

                this.readyCube = null;

                yield return new WaitForSeconds(1);

                if (Singleton<BrickModel>.Instance.First)
                {
                    Singleton<BrickModel>.Instance.SetNotFirst();
                }

                this.CreateReadyCube();
            }
        }

        /// <summary>
        /// 两个球合并
        /// </summary>
        /// <param name="cube1"></param>
        /// <param name="cube2"></param>
        public void CubeTogether(Transform cube1, Transform cube2)
        {
            // Merges only when both cubes are free and both numbers are below NumberMax. Cubes at
            // NumberMax and cubes already merging are ignored.
            if (cube1.GetComponent<BrickCube>().freedom &&
                cube2.GetComponent<BrickCube>().freedom &&
                cube1.GetComponent<BrickCube>().number < this.GamePoint.NumberMax &&
                cube2.GetComponent<BrickCube>().number < this.GamePoint.NumberMax)
            {
                // Clearing freedom on both cubes at once means later calls for either cube are
                // ignored until the merge finishes.
                cube1.GetComponent<BrickCube>().freedom = false;
                cube2.GetComponent<BrickCube>().freedom = false;

                Transform leftCube;
                Transform rightCube;

                bool isRedPacket = false;

                // If either cube is a red packet cube, the merge effect is the red packet one and
                // the red packet is shown later.
                if (cube1.GetComponent<BrickCube>().isRedPacketCube || cube2.GetComponent<BrickCube>().isRedPacketCube)
                {
                    isRedPacket = true;
                }

                // A red packet or colourful cube copies the other cube's number and is the one
                // removed. The other cube is the one upgraded.
                if (cube1.GetComponent<BrickCube>().isRedPacketCube || cube1.GetComponent<BrickCube>().isColorfull)
                {
                    cube1.GetComponent<BrickCube>().number = cube2.GetComponent<BrickCube>().number;
                    leftCube = cube2;
                    rightCube = cube1;
                }
                else if (cube2.GetComponent<BrickCube>().isRedPacketCube || cube2.GetComponent<BrickCube>().isColorfull)
                {
                    cube2.GetComponent<BrickCube>().number = cube1.GetComponent<BrickCube>().number;
                    leftCube = cube1;
                    rightCube = cube2;
                }
                else
                {    //高处的小球会移动到低处的小球
                    // Otherwise the higher cube is tweened into the lower one and the lower one is
                    // upgraded.
                    if (cube1.position.y > cube2.position.y)
                    {
                        leftCube = cube2;
                        rightCube = cube1;
                    }
                    else
                    {
                        leftCube = cube1;
                        rightCube = cube2;
                    }
                }

                // Argument order is destroyed cube first, then upgraded cube.
                this.CubeDestroy(rightCube, leftCube, isRedPacket);
            }
        }

        /// <summary>
        /// 方块等级升级
        /// </summary>
        /// <param name="cubeTransform"></param>
        /// <returns></returns>
        public IEnumerator CubeLevelUpgrade(Transform cubeTransform)
        {
            // Takes the BrickCube once, so the score read after the wait uses the same component.
            BrickCube brickCube = cubeTransform.GetComponent<BrickCube>();

            // Sets the component's EnterDeadLine to the current time when the upgrade starts.
            brickCube.EnterDeadLine = Time.time;

            // Freezes position and disables the collider during the effect, so the cube cannot
            // move or trigger another merge mid-upgrade.
            cubeTransform.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
            // Each upgrade enlarges the Box child by 10 percent, and the growth stacks. For
            // example, two upgrades give 1.21 times the original scale.
            cubeTransform.Find("Box").localScale = cubeTransform.Find("Box").localScale * 1.1f;
            cubeTransform.GetComponent<BrickCube>().CubeRotateFrame(3);
            cubeTransform.GetComponent<Collider>().enabled = false;

            if (cubeTransform.GetComponent<BrickCube>().isColorfull)
            {
                cubeTransform.GetComponent<BrickCube>().isColorfull = false;
            }

            if (cubeTransform.GetComponent<BrickCube>().isRedPacketCube)
            {
                cubeTransform.GetComponent<BrickCube>().isRedPacketCube = false;
            }

            // Moves up one level and derives the number from the stage floor. For example, level 4
            // at stage 6 (NumberMin 2) becomes level 5, number 7.
            int grade = cubeTransform.GetComponent<BrickCube>().level + 1;
            int numUpgrade = this.GamePoint.NumberMin + grade;

            cubeTransform.GetComponent<BrickCube>().SetCube(this, grade, numUpgrade , false);

            // Pushes nearby rigidbodies within radius 3 with impulse 2. The upward lift scales
            // with each neighbour's Box X scale times 1.3.
            Collider[] colliders = Physics.OverlapSphere(cubeTransform.position, 3);
            foreach (Collider collider in colliders)
            {
                if (collider.GetComponent<Rigidbody>())
                {
                    float s = collider.transform.Find("Box").localScale.x * 1.3f;
                    collider.GetComponent<Rigidbody>().AddExplosionForce(2, cubeTransform.position, 3, s, ForceMode.Impulse);
                }
            }

            // Score, sound and combo are handled after a 0.2-second pause.
            yield return new WaitForSeconds(0.2f);

            ManagerMediator.AudioManager.PlayAudio(AudioId.BrickTogethere, true);
            AllSDKManager.Vibrate();

            if (!this.bGameOver)
            {
                // No score or progress is counted after game over.
                Singleton<BrickModel>.Instance.SaveScore(brickCube.number - 2);

                //积累征服度
                this.localProgress = this.localProgress + 1;
                // Adds progress locally. It is written only if gameState is Common, and is
                // otherwise kept for a later call.
                this.SavePrgress();
            }


            // Unfreezes position before the cube either rises again or goes into PointUpgrade.
            cubeTransform.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;

            //是0.5秒内 更新连击次数
            if (Time.time - lastComboTime < 0.5)
            {
                // Chains within 0.5 seconds. For example, three quick upgrades give counts 1, 2,
                // 3, and the third fires the combo-gold signal.
                lastComboCount++;
                if (this.comboCoroutine != null)
                {
                    // Only one combo display runs; a newer combo stops the previous display
                    // coroutine.
                    this.StopCoroutine(this.comboCoroutine);
                }
                this.comboCoroutine = this.StartCoroutine(CubeCombo(lastComboCount));

                // The gold signal fires only when the count equals 3 exactly, not at every later
                // step.
                if (lastComboCount == 3)
                {
                    Singleton<BrickSignalManager>.Instance.ViewSignalManager.CommboGoldSignal.Dispatch();
                    ManagerMediator.AudioManager.PlayAudio(AudioId.Delete4, true);
                }
            }
            else
            {
                // An upgrade more than 0.5 seconds after the previous one starts a new chain at 1,
                // without showing a combo.
                lastComboCount = 1;
            }

            // Updated on every upgrade, so the 0.5-second window is measured from the most recent
            // one.
            lastComboTime = Time.time;


            // Reaching NumberMax while not paused ends the stage. While paused, the cube just
            // returns to play at max value.
            if (numUpgrade == this.GamePoint.NumberMax && !isPause) //显示吃星星界面
            {
                // Blocks table changes until CloseContain allows them again, and closes the table
                // UI if it is open.
                Singleton<BrickModel>.Instance.bCanChangeTable = false;

                if (Singleton<UIModel>.Instance.IsUIActive(UIDefine.Name.BrickTable))
                {
                    ((BrickTableUIView)Singleton<UIModel>.Instance.GetActiveUI(UIDefine.Name.BrickTable)).BackEvent();
                }

                // The collider stays disabled on this path, so the max cube cannot merge again
                // before PointUpgrade takes it.
                this.StartCoroutine(PointUpgrade(cubeTransform));

            }
            else
            {
                // Otherwise the cube rejoins play: collider on, physics on, free to merge, with an
                // upward push of 120.
                cubeTransform.GetComponent<Collider>().enabled = true;
                cubeTransform.GetComponent<Rigidbody>().isKinematic = false;//开启重力
                cubeTransform.GetComponent<BrickCube>().freedom = true;

                cubeTransform.GetComponent<Rigidbody>().AddForce(Vector3.up * 120);
            }
        }

        /// <summary>
        /// 保存存到本地的征服度
        /// </summary>
        private void SavePrgress()
        {
            // Writes only in Common state. At other times localProgress keeps counting and is
            // flushed by a later call in Common.
            if (this.gameState == GameState.Common)
            {
                Singleton<BrickModel>.Instance.SavePrgress(Singleton<BrickModel>.Instance.Progress + this.localProgress);
                this.localProgress = 0;
            }
        }

        /// <summary>
        /// 连击展示
        /// </summary>
        /// <param name="lastComboCount"></param>
        /// <returns></returns>
        public IEnumerator CubeCombo(int lastComboCount)
        {
            // Colour per combo count. Index 0 is transparent and is never used, because displays
            // start at count 2.
            Color[] colors = {
                  new Color(1f, 1f, 1f, 0f),
                  new Color(1f, 0.72f, 0.04f),
                  new Color(0.52f, 0.84f, 0.12f),
                  new Color(0.02f, 0.87f, 0.99f),
                  new Color(0.37f, 0.54f, 0.97f),
                  new Color(0.74f, 0.45f, 1f),
                  new Color(1f, 0.33f, 0.66f),
                  new Color(0.02f, 0.97f, 0.58f),
                  new Color(1f, 1f, 0.08f),
                  new Color(1f, 0.44f, 0.03f)
            };

            var cubeCombo = this.cubeContain.transform.Find("CubeCombo");
            cubeCombo.gameObject.SetActive(true);
            //Text的
            cubeCombo.Find("Text").GetComponent<TMPro.TextMeshPro>().text = "连击x" + lastComboCount;
            // Counts of 10 or more all use the last colour.
            cubeCombo.Find("Text").GetComponent<TMPro.TextMeshPro>().color = lastComboCount < 10 ? colors[lastComboCount] : colors[9];
            //动画
            cubeCombo.localScale = Vector3.one;
            // Scales to 1.3 over 0.2 seconds, then back to 1 over the next 0.2 seconds. The panel
            // is hidden after 0.4 seconds.
            cubeCombo.DOScale(Vector3.one * 1.3f, 0.2f);
            cubeCombo.DOScale(Vector3.one, 0.2f).SetDelay(0.2f);

            yield return new WaitForSeconds(0.4f);

            cubeCombo.gameObject.SetActive(false);
        }

        /// <summary>
        /// 等级升级
        /// </summary>
        /// <param name="cubeTransform"></param>
        /// <returns></returns>
        public IEnumerator PointUpgrade(Transform cubeTransform)
        {
            // Stage-upgrade sequence. It hides the restart button, and GameStart's camera tween
            // callback shows it again.
            Singleton<BrickSignalManager>.Instance.ViewSignalManager.BrickSetRestartButtonSignalSignal.Dispatch(false);

            // Keeps SavePrgress from writing while the stage changes.
            this.gameState = GameState.PointUpgrade;

            // Starts Update's top-edge check, which closes the old container once cubes fall
            // clear.
            this.bOpenTopEdge = true;

            // Pauses input. The camera tween at the end of GameStart unpauses it.
            this.setIsPause(true);

            // Takes the max cube out of cubeList without destroying it, because CubeUnlock still
            // animates it.
            this.CubeDesyroy(cubeTransform.gameObject, false);

            // Moves to the next stage first, so CubeUnlock and GameStart read the new NumberMax
            // and NumberMin.
            this.GameReset(this.GamePoint.Level + 1);

            //等级升级消息记录
            NewerRedCoinMessage.Instance.SendLevelUp();
            // Plays the door's Down animation, and 0.4 seconds later the unlock starts.
            cubeContain.transform.Find("Door").GetComponent<Animation>().Play("Down");

            yield return new WaitForSeconds(0.4f);

            // The unlock animation runs on tweens. The 2.5-second wait covers it.
            this.CubeUnlock(cubeTransform);

            yield return new WaitForSeconds(2.5f);

            // Remaining cubes are thrown upward at speed 20, with a 0.6-second wait, only if any
            // exist.
            if (this.cubeList.Count > 0)
            {
                foreach (var item in this.cubeList)
                {
                    // Remaining cubes get an upward speed of 20.
                    item.Prefab.GetComponent<Rigidbody>().velocity = Vector3.up * 20;
                }
                yield return new WaitForSeconds(0.6f);
            }
            // Plays the door's Unlock animation before the next container is built.
            cubeContain.transform.Find("Door").GetComponent<Animation>().Play("Unlock");

            //游戏继续开始
            this.GameStart();
            // Called while gameState is still PointUpgrade; the next line sets Common.
            this.SavePrgress();
            this.gameState = GameState.Common;
        }

        /// <summary>
        /// 消失特效
        /// </summary>
        /// <param name="position"></param>
        /// <param name="color"></param>
        public void CubeTogetherEffect(Vector3 position, Color color, bool isRedPacket)
        {
            // Red packet merges use a different effect prefab, placed 3 units toward negative Z
            // instead of positive Z.
            string prefabPath = isRedPacket ? "RedPacketTogether" : "CubeTogether";
            float zpos = isRedPacket ? -3 : 3;

            RInstancePrefabLoader.Load(PathUtils.BrickPrefabResourcePath + prefabPath, true, this.transform, (ok, go) =>
            {
                if (ok)
                {
                    GameObject cubeTogether = (GameObject)go;
                    cubeTogether.transform.position = position + new Vector3(0, 0, zpos);
                    var mainTogether = cubeTogether.transform.GetComponent<ParticleSystem>().main;
                    mainTogether.startColor = color;
                    // The effect is destroyed after 2 seconds. For red packets it also starts the
                    // delayed red packet display.
                    Destroy(cubeTogether, 2);

                    if (isRedPacket)
                    {
                        // Started by method name, which requires ShowRedPacket to stay a coroutine
                        // on this component.
                        StartCoroutine("ShowRedPacket");
                    }
                }
            });
        }

        /// <summary>
        /// 洗准备好再打开red
        /// </summary>
        /// <returns></returns>
        public IEnumerator ShowRedPacket()
        {
            // Only sets a flag after half a second; Update then calls ShowRedPacketDelay.
            yield return new WaitForSeconds(0.5f);
            this.isShowRedPacket = true;
        }

        /// <summary>
        /// 打开红包延迟展示，当游戏界面都没关上时，展示不了
        /// </summary>
        public void ShowRedPacketDelay()
        {
            // Consumes the flag set by ShowRedPacket. It is cleared whether or not the packet is
            // shown, so game over discards it.
            if (this.isShowRedPacket)
            {
                if (!this.bGameOver)
                {

                    // Closes these panels if open before showing the red packet.
                    List<UIDefine.Name> nameList = new List<UIDefine.Name>();
                    nameList.Add(UIDefine.Name.BrickRestart);
                    nameList.Add(UIDefine.Name.BrickGeXingHua);
                    nameList.Add(UIDefine.Name.Setting);


                    foreach (UIDefine.Name name in nameList)
                    {
                        if (Singleton<UIModel>.Instance.IsUIActive(name))
                        {
                            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(name);
                        }
                    }

                    if (Singleton<UIModel>.Instance.IsUIActive(UIDefine.Name.BrickLevelUp))
                    {
                        // If the level-up panel is open, showing is queued through BrickModel's
                        // action list instead of happening now.
                        Singleton<BrickModel>.Instance.AddActionToList(() =>
                        {
                            Singleton<BrickModel>.Instance.StopCheckRedPackage();
                            Singleton<BrickModel>.Instance.BoomShowRedPacket();
                        });
                    }
                    else
                    {
                        Singleton<BrickModel>.Instance.StopCheckRedPackage();
                        Singleton<BrickModel>.Instance.BoomShowRedPacket();
                    }
                }
                // Clearing here keeps the packet from being shown again on later frames.
                this.isShowRedPacket = false;
            }
        }

        /// <summary>
        /// 红包消失特效
        /// </summary>
        /// <param name="position"></param>
        /// <param name="color"></param>
        public void CubeRedPacketEffect(Vector3 position, Color color)
        {
            // Same loading and timed destroy as the red packet branch of CubeTogetherEffect,
            // without queuing the red packet display.
            RInstancePrefabLoader.Load(PathUtils.BrickPrefabResourcePath + "RedPacketTogether", true, this.transform, (ok, go) =>
            {
                if (ok)
                {
                    GameObject cubeTogether = (GameObject)go;
                    cubeTogether.transform.position = position + new Vector3(0, 0, -3);
                    var mainTogether = cubeTogether.transform.GetComponent<ParticleSystem>().main;
                    mainTogether.startColor = color;
                    Destroy(cubeTogether, 2);
                }
            });
        }


        #region  红包球

        /// <summary>
        /// 开局没拿红包 广告看完需要移除红包效果
        /// </summary>
        public void RemoveRedPacketEffect()
        {
            // Acts only when the ready cube is a red packet cube that has a child named
            // RedPacketCube(Clone). It hides that child and clears both red packet flags.
            if (this.readyCube != null && this.readyCube.Value.Prefab.GetComponent<BrickCube>().isRedPacketCube &&
                this.readyCube.Value.Prefab.transform.Find("RedPacketCube(Clone)"))
            {
                this.readyCube.Value.Prefab.transform.Find("RedPacketCube(Clone)").gameObject.SetActive(false);
                this.readyCube.Value.Prefab.GetComponent<BrickCube>().isRedPacketCube = false;
                this.nextIsRedPacketCube = false;
            }
        }

        /// <summary>
        /// 注意调用顺序 调用结束后需在调用ShowRedPacketDelay才能展示
        /// </summary>
        public void CreateRedPacketCube()
        {
            // Only sets a flag. The next CreateReadyCube applies it, and a red packet is shown
            // only after that cube merges and ShowRedPacketDelay runs.
            this.nextIsRedPacketCube = true;
        }

        #endregion

        #region 小球  删除 等级提升 解锁
        /// <summary>
        //删除小球
        /// </summary> 
        public void CubeDesyroy(GameObject cube, bool destroy = true)
        {
            // Scans from the end and removes the first match. With destroy false the GameObject
            // stays, as PointUpgrade needs.
            for (int i = this.cubeList.Count - 1; i >= 0; i--)
            {
                if (this.cubeList[i].Prefab == cube)
                {
                    if (destroy)
                    {
                        Destroy(this.cubeList[i].Prefab);
                    }

                    // Returning after the first removal keeps the indices valid.
                    this.cubeList.Remove(this.cubeList[i]);
                    return;
                }
            }
        }

        /// <summary>
        /// 小球合并
        /// </summary>
        /// <param name="destroyCube">被合并的球（即将被销毁的）</param>
        /// <param name="upgradeCube">提升等级的球（将留下来的）</param>
        public void CubeDestroy(Transform destroyCube, Transform upgradeCube, bool isRedPacket = false)
        {
            //两个球合并的过程中 让被合并的球不受力 过场动画
            this.SetActiveCube(destroyCube, false);
            // The destroyed cube loses physics and colliders. The upgraded cube is kinematic, so
            // neither moves during the 0.2-second tween.
            upgradeCube.GetComponent<Rigidbody>().isKinematic = true;
            // After the tween, the destroyed cube is removed and destroyed, the survivor's upgrade
            // starts, and the effect plays at the survivor's position.
            destroyCube.gameObject.DoPositionActing(destroyCube.position, upgradeCube.position, 0.2f, Ease.OutQuint, 0, () =>
            {
                this.CubeListRemove(destroyCube.gameObject);
                this.StartCoroutine(this.CubeLevelUpgrade(upgradeCube));
                this.CubeTogetherEffect(upgradeCube.position, upgradeCube.GetComponent<BrickCube>().color, isRedPacket);
            });
        }

        /// <summary>
        /// 小球解锁
        /// </summary>
        /// <param name="upgradeCube">升级到最高的小球</param>
        public void CubeUnlock(Transform upgradeCube)
        {
            // The max cube becomes inert and grows its Box to 1.6 times over one second while it
            // flies to the locked cube.
            this.SetActiveCube(upgradeCube, false);
            upgradeCube.GetComponent<Rigidbody>().isKinematic = true;


            upgradeCube.Find("Box").DOScale(Vector3.one * 1.6f, 1);

            // Hides the locked cube's lock overlay before the max cube reaches it.
            lockedCube.Prefab.transform.Find("LockedCube").gameObject.SetActive(false);

            upgradeCube.DOMove(lockedCube.Prefab.transform.position, 1).OnComplete(() =>
            {
                // Runs after GameReset, so the unlocked cube takes the new stage's NumberMax. For
                // example, going from stage 3 to 4 it shows 11.
                lockedCube.Prefab.transform.GetComponent<BrickCube>().SetCube(this, 4, this.GamePoint.NumberMax, true);
                lockedCube.Prefab.transform.DOMove(lockedCube.Prefab.transform.position + new Vector3(0, 6, -10), 1).OnComplete(() =>
                {
                    // After moving up 6 and toward the camera by 10, the unlocked cube becomes
                    // dynamic and is launched upward at speed 10.
                    this.SetActiveCube(lockedCube.Prefab.transform, true);
                    lockedCube.Prefab.GetComponent<Rigidbody>().velocity = Vector3.up * 10;
                });
                // The max cube is destroyed now. The unlocked cube is destroyed after five
                // seconds, by which time GameStart has made a new locked cube.
                Destroy(upgradeCube.gameObject);
                Destroy(lockedCube.Prefab, 5);
                lockedCube.Prefab.transform.GetComponent<BrickCube>().CubeRotateFrame(60);

                ManagerMediator.AudioManager.PlayAudio(AudioId.Delete2, true);
                // Attaches the CubePointUpgrade effect to the unlocked cube.
                RInstancePrefabLoader.Load(PathUtils.BrickPrefabResourcePath + "CubePointUpgrade", true, lockedCube.Prefab.transform, (ok, go) =>
                 {
                 });
            });
        }

        public void SetActiveCube(Transform cube, bool value)
        {
            // true makes the cube dynamic and turns on every collider, including those on inactive
            // children. false makes it kinematic and turns them off.
            cube.GetComponent<Rigidbody>().isKinematic = !value;

            foreach (Collider box in cube.GetComponentsInChildren<Collider>(true))
            {
                box.enabled = value;
            }
        }
        #endregion

        #region 生成墙和容器 升级时需要 Skin 皮肤

        public void AddNewSkin(int skinId, Action<bool, object> callback)
        {
            // Loads the skin named skin plus the id. The door tint below is set at once, before
            // the loader callback.
            RInstancePrefabLoader.Load(PathUtils.CombinePath(PathUtils.BrickSkinResourceBasePath, "skin" + skinId),
            true, this.transform, callback);

            //改变门的颜色
            this.cubeContain.transform.Find("Door/DoorLeft/Object001").GetComponent<MeshRenderer>().material.color = doorColors[skinId];
            // Needs cubeContain to exist and skinId to be within doorColors.
            this.cubeContain.transform.Find("Door/DoorRight/Object001").GetComponent<MeshRenderer>().material.color = doorColors[skinId];
        }

        /// <summary>
        /// Replaces the current skin. The new skin takes the old one's parent and local position,
        /// and the old one is destroyed.
        /// </summary>
        public void ChangeSkin(int skinId)
        {
            this.AddNewSkin(skinId, (ok, obj) =>
            {
                if (ok)
                {
                    GameObject pre = this.Skin;
                    this.Skin = (GameObject)obj;
                    // Reads pre.transform, so a skin must already be loaded when this callback
                    // runs.
                    this.Skin.transform.parent = pre.transform.parent;
                    this.Skin.transform.localPosition = pre.transform.localPosition;

                    ((Transform)this.Skin.transform.Find("BoxWithChannel")).gameObject.SetActive(false);
                    ((Transform)this.Skin.transform.Find("BoxWithoutChannel")).gameObject.SetActive(true);

                    if (pre != null)
                    {
                        GameObject.Destroy(pre);
                    }
                }
            });
        }
        #endregion

        #region 游戏进入  容器生成  解锁 游戏重新开始  游戏继续 失败  游戏暂停  升级时的的动画

        public void GameStart()
        {
            // Builds a container. The first call sets up the starting stage; later calls build the
            // next stage's container below the current one.
            RInstancePrefabLoader.Load(PathUtils.BrickContainResourcePath, true, this.transform, (ok1, go1) =>
            {
                if (ok1)
                {
                    GameObject contain = (GameObject)go1;

                    // The guide line stays hidden until a press starts.
                    contain.transform.Find("Line").gameObject.SetActive(false);

                    // First call: container at the origin, no camera move, no pause changes.
                    if (cubeContain == null)
                    {
                        contain.transform.position = Vector3.zero;   //游戏启动容器到position=（0，0，0）的地方
                        this.cubeContain = contain;

                        this.cubeContain.transform.Find("CubeCombo").gameObject.SetActive(false);



                        //生成上锁小球 不然第一次死的以后 解锁会没有
                        RInstancePrefabLoader.Load(PathUtils.BrickCubeResourcePath, true, this.transform, (ok, go) =>
                        {
                            if (ok)
                            {
                                // Locked goal cube: placed 9.75 units below and 3 units behind the
                                // container and tilted 30 degrees, kinematic, not free, colliders
                                // off, showing the stage's NumberMax.
                                this.lockedCube = new Cube((GameObject)go, 1, 2);
                                this.lockedCube.Prefab.transform.parent = this.transform;
                                this.lockedCube.Prefab.transform.localPosition = contain.transform.position + new Vector3(0, -9.75f, 3);
                                this.lockedCube.Prefab.transform.eulerAngles = new Vector3(30, 0, 0);

                                //重新生成关卡 让小球不受到力的影响
                                this.lockedCube.Prefab.GetComponent<Rigidbody>().isKinematic = true;
                                this.lockedCube.Prefab.GetComponent<BrickCube>().freedom = false;


                                this.lockedCube.Prefab.transform.GetComponent<BrickCube>().SetCube(this, 4, this.GamePoint.NumberMax, true);

                                this.SetActiveCube(this.lockedCube.Prefab.transform, false);
                                // Adds the LockedCube overlay as a child, which CubeUnlock later
                                // hides.
                                RInstancePrefabLoader.Load(PathUtils.BrickPrefabResourcePath + "LockedCube", true, this.lockedCube.Prefab.transform, (ok2, go2) =>
                                {
                                });
                            }
                        });

                        // The starting skin hides the channel box, so the box is closed.
                        this.AddNewSkin(Singleton<BrickModel>.Instance.SelectTable, (ok, obj) =>
                        {
                            if (ok)
                            {
                                this.Skin = (GameObject)obj;
                                this.Skin.transform.parent = contain.transform;
                                this.Skin.transform.localPosition = new Vector3(0, 0, 0);

                                ((Transform)this.Skin.transform.Find("BoxWithChannel")).gameObject.SetActive(false);
                                ((Transform)this.Skin.transform.Find("BoxWithoutChannel")).gameObject.SetActive(true);
                            }
                        });
                        // Stops here, so the rest of the method runs only for stage-upgrade
                        // containers.
                        return;
                    }

                    // Keeps the old container for CloseContain to destroy after cubes have fallen
                    // into the new one.
                    this.oldContain = cubeContain;

                    this.cubeContain = contain;
                    // New container sits 29 units below the old one, with its top edge off so
                    // cubes can fall into it.
                    this.cubeContain.transform.position = this.oldContain.transform.position + new Vector3(0, -29, 0);
                    this.cubeContain.transform.Find("TopEdge").gameObject.SetActive(false);
                    this.cubeContain.transform.Find("CubeCombo").gameObject.SetActive(false);

                    //生成上锁小球 不然第一次死的以后 解锁会没有
                    RInstancePrefabLoader.Load(PathUtils.BrickCubeResourcePath, true, this.transform, (ok, go) =>
                    {
                        if (ok)
                        {
                            // The previous locked cube is not destroyed here; CubeUnlock's
                            // five-second timer removes it.
                            this.lockedCube = new Cube((GameObject)go, 1, 2);
                            this.lockedCube.Prefab.transform.parent = this.transform;
                            this.lockedCube.Prefab.transform.localPosition = cubeContain.transform.position + new Vector3(0, -9.75f, 3);
                            this.lockedCube.Prefab.transform.eulerAngles = new Vector3(30, 0, 0);

                            //重新生成关卡 让小球不受到力的影响
                            this.lockedCube.Prefab.GetComponent<Rigidbody>().isKinematic = true;
                            this.lockedCube.Prefab.GetComponent<BrickCube>().freedom = false;

                            lockedCube.Prefab.transform.GetComponent<BrickCube>().SetCube(this, 4, this.GamePoint.NumberMax, true);
                            this.SetActiveCube(this.lockedCube.Prefab.transform, false);
                            RInstancePrefabLoader.Load(PathUtils.BrickPrefabResourcePath + "LockedCube", true, this.lockedCube.Prefab.transform, (ok2, go2) =>
                            {

                            });
                        }
                    });

                    //摄影机 移动至cubeContain的位置
                    this.camera.gameObject.DoPositionActing(this.camera.transform.position, this.cubeContain.transform.position, 2, Ease.Linear, 0, () =>
                    {
                        // When the two-second camera tween ends, any ready cube is discarded,
                        // input is unpaused and the restart button returns.
                        if (this.readyCube != null)
                        {
                            Destroy(this.readyCube.Value.Prefab);
                            this.readyCube = null;
                        }
                        setIsPause(false);
                        Singleton<BrickSignalManager>.Instance.ViewSignalManager.BrickSetRestartButtonSignalSignal.Dispatch(true);
                    });

                    // The upgrade skin shows the channel box until CloseContain switches it back.
                    this.AddNewSkin(Singleton<BrickModel>.Instance.SelectTable, (ok, obj) =>
                    {
                        if (ok)
                        {
                            this.Skin = (GameObject)obj;
                            this.Skin.transform.parent = cubeContain.transform;
                            this.Skin.transform.localPosition = new Vector3(0, 0, 0);

                            ((Transform)this.Skin.transform.Find("BoxWithChannel")).gameObject.SetActive(true);
                            ((Transform)this.Skin.transform.Find("BoxWithoutChannel")).gameObject.SetActive(false);
                        }
                    });
                }
            });
        }

        /// <summary>
        /// 等级升级时 改变等级
        /// </summary>
        /// <param name="point"></param>
        public void GameReset(int point)
        {
            // Saves ball data right after replacing GamePoint, so cubes at or above the new
            // NumberMax are left out of the save.
            this.GamePoint = new Point(point);
            this.BallDatasReset();
            Singleton<BrickModel>.Instance.SaveStage(point);

            // Only stages above 4 raise NumberMin, so cubes can fall off the bottom of the range
            // only there.
            if (this.GamePoint.Level > 4)
            {
                //判断小球是否应该销毁
                for (int i = this.cubeList.Count - 1; i >= 0; i--)
                {
                    Cube cube = this.cubeList[i];
                    //应该销毁
                    if (cube.CubeInfo.number < this.GamePoint.NumberMin + 1)
                    {
                        // Cubes at or below the new floor are destroyed. For example, moving to
                        // stage 6 (NumberMin 2) removes numbers 0 to 2.
                        Destroy(cube.Prefab);
                        this.cubeList.Remove(cube);
                    }
                    else
                    {
                        // Surviving cubes keep their number but get a new level. For example,
                        // number 5 at NumberMin 2 becomes level 3.
                        int level = cube.CubeInfo.number - this.GamePoint.NumberMin;
                        cube.CubeInfo.SetCube(this, level, cube.CubeInfo.number, true);
                    }
                }
            }
        }

        public void GameContinue()
        {
            //清除 dropCount 及以下等级的小球
            for (int i = this.cubeList.Count - 1; i >= 0; i--)
            {
                // Continuing removes every cube whose level is within the drop range. For example,
                // at DropCount 4, levels 1 to 4 go and level 5 and above stay.
                if (this.cubeList[i].CubeInfo.level <= this.GamePoint.DropCount)
                {
                    Destroy(this.cubeList[i].Prefab);
                    this.cubeList.Remove(this.cubeList[i]);
                }
            }
            // Unpauses and clears game over so Update accepts input again.
            this.setIsPause(false);
            this.bGameOver = false;
        }

        public void GameRestart()
        {
            //清空小球 数据归0 小球生成
            for (int i = 0; i < cubeList.Count; i++)
            {
                // Destroys every cube and clears the list, then starts again at stage 1 (numbers 0
                // to 8, drop levels 1 to 4).
                Destroy(this.cubeList[i].Prefab);
            }

            this.cubeList.Clear();
            this.setIsPause(false);
            this.bGameOver = false;
            this.GamePoint = new Point(1);

            Singleton<BrickModel>.Instance.SaveStage(1);

            if (this.readyCube != null)
            {
                Destroy(this.readyCube.Value.Prefab);
                this.readyCube = null;
            }

            // Makes the ready cube after GamePoint is reset, so its level and number come from
            // stage 1.
            this.CreateReadyCube();
            // Recreated below with stage 1's NumberMax under the current container.
            Destroy(this.lockedCube.Prefab);

            RInstancePrefabLoader.Load(PathUtils.BrickCubeResourcePath, true, this.transform, (ok, go) =>
            {
                if (ok)
                {
                    this.lockedCube = new Cube((GameObject)go, 1, 2);
                    this.lockedCube.Prefab.transform.parent = this.transform;
                    this.lockedCube.Prefab.transform.localPosition = cubeContain.transform.position + new Vector3(0, -9.75f, 3);
                    this.lockedCube.Prefab.transform.eulerAngles = new Vector3(30, 0, 0);

                    //重新生成关卡 让小球不受到力的影响
                    this.lockedCube.Prefab.GetComponent<Rigidbody>().isKinematic = true;
                    this.lockedCube.Prefab.GetComponent<BrickCube>().freedom = false;

                    lockedCube.Prefab.transform.GetComponent<BrickCube>().SetCube(this, 4, this.GamePoint.NumberMax, true);
                    this.SetActiveCube(this.lockedCube.Prefab.transform, false);

                    RInstancePrefabLoader.Load(PathUtils.BrickPrefabResourcePath + "LockedCube", true, this.lockedCube.Prefab.transform, (ok2, go2) =>
                    {

                    });
                }
            });

            // Resets stored model data and local progress, and sets Common so progress saving
            // resumes.
            Singleton<BrickModel>.Instance.ResetData();
            this.localProgress = 0;
            this.gameState = GameState.Common;
        }

        public void GameOver()
        {
            // Runs once per loss. Repeat calls do nothing until GameContinue or GameRestart clears
            // bGameOver.
            if (!this.bGameOver)
            {
                this.bGameOver = true;

                Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
                {
                    UIName = UIDefine.Name.BrickEnd
                });
                // Stops progress saving. Update also ignores input because bGameOver is set.
                gameState = GameState.GameOver;
            }
        }

        public IEnumerator ChangeContain(GameObject contain)
        {
            yield return new WaitForSeconds(3);
        }

        /// <summary>
        /// 皮肤重置
        /// </summary>
        /// <param name="index"></param>
        public void ResetCubeSkin(int index)
        {
            // Stores the id, then re-skins each cube in cubeList, the ready cube if one exists,
            // and the locked cube.
            this.CurrentSkinID = index;

            string imagePath = PathUtils.GetBrickTexturePath("Image_Ball" + index);

            foreach (var item in this.cubeList)
            {
                item.Prefab.transform.GetComponent<BrickCube>().ResetCubeSkin(index);
            }

            if (this.readyCube != null)
            {
                this.readyCube.Value.Prefab.transform.GetComponent<BrickCube>().ResetCubeSkin(index);
            }

            // Needs the locked cube to have been created.
            this.lockedCube.Prefab.transform.GetComponent<BrickCube>().ResetCubeSkin(index);
        }

        #endregion
    }
}
