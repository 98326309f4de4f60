/*
 * Runs one session of a drop-and-merge number-cube game inside Unity. A touch drags a waiting cube
 * along x, and lifting the finger drops it into the current container under physics. When two free
 * cubes with equal values touch, the pair is merged into the next number, with score, combo and
 * progress updates. A cube that reaches the stage's maximum number raises the stage: the value
 * range shifts, the number textures are rebuilt, and a fresh container is built 25.6 units lower
 * for the cubes to fall into. Board state is written as packed integers every few seconds and
 * rebuilt from them on the next launch, and red-packet, hammer and colourful cubes change how
 * drops and merges behave.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.RedPacket;
using DataPacker;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;
using Object = UnityEngine.Object;
using com.bribevex.ChannelSDK;
using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game.Battle
{
    /// <summary>
    /// Scene-wide singleton. Init must be called after Awake; until the GameInit coroutine has
    /// built the container, fields such as cubeContain, lockedCube and Skin can still be null.
    /// </summary>
    public class BattleManager : MonoSingleton<BattleManager>
    {
        PrefabPool cubePrefabPool;
        /// <summary>
        /// Pairs a spawned cube object with its cached BattleCube component, so list code can read
        /// level and number without calling GetComponent.
        /// </summary>
        public struct Cube{
            public GameObject Prefab;
            public BattleCube CubeInfo;
            public Cube(GameObject prefab, int level, int number)
            {
                this.Prefab = prefab;
                CubeInfo = prefab.GetComponent<BattleCube>();
            }
        }
        /// <summary>
        /// Value range of the current stage. A cube's level equals its number minus NumberMin, and
        /// DropCount is the highest level a newly spawned cube can get.
        /// </summary>
        public struct Point{
            public int NumberMin;
            public int NumberMax;
            public int Level;
            public int DropCount;
            /// <summary>
            /// Stages 1 to 4 keep NumberMin at 0, so stage 3 spans 0..10. From stage 5 the window
            /// slides and always spans 11 steps: stage 6 spans 2..13 and drops levels 1 to 5.
            /// </summary>
            public Point(int level){
                Level = level;
                if(Level < 5){
                    NumberMin = 0;
                    NumberMax = level + 7;
                    DropCount = 4;
                }else{
                    NumberMin = level - 4;
                    NumberMax = level + 7;
                    DropCount = 5;
                }
            }
        }
        /// <summary>
        /// Null while no cube is waiting above the container; CreateReadyCube only spawns when this
        /// is null.
        /// </summary>
        Cube? readyCube;
        Vector3 touchPosition = Vector3.zero;
        /// <summary>
        /// True while a finger that began outside the UI is held on a ready cube. Releasing it
        /// drops the cube.
        /// </summary>
        bool isPress;
        GameObject cubeContain;
        /// <summary>
        /// Previous container during a stage change, kept until CloseContain destroys it.
        /// </summary>
        GameObject oldContain;
        GameObject camera;
        /// <summary>
        /// Free cubes in play: the ones restored from the save and the ones that were dropped.
        /// Hammer cubes and the locked cube are never added here.
        /// </summary>
        List<Cube> cubeList = new List<Cube>();

        public int CurrentSkinID = 1;
        /// <summary>
        /// The cube shown under the container with the stage's top number. CubeUnlock animates it
        /// when the stage is cleared.
        /// </summary>
        Cube lockedCube;
        bool isPause;
        bool bGameOver;

        /// <summary>
        /// Replaced as a whole on each stage change, restart or Init, because the struct's fields
        /// are fixed in its constructor.
        /// </summary>
        public Point GamePoint;
        GameObject Skin;
        /// <summary>
        /// One texture per value from NumberMin+1 to NumberMax+1, filled by GetNumberTexture. That
        /// is at most 12 entries, so 13 slots are enough.
        /// </summary>
        public Texture2D[] NumberTexture2Ds = new Texture2D[13];
        bool isInitFinished;
        private bool nextIsRedPacketCube;
        private bool isShowRedPacket;
        TextMeshPro textMeshPro;
        Camera numberCamera;
        /// <summary>
        /// Merges counted since the last committed progress save. It is only flushed while
        /// gameState is Common.
        /// </summary>
        int localProgress;
        /// <summary>
        /// Door tint per skin, indexed directly by skin id. AddNewSkin therefore needs ids from 0
        /// to 10.
        /// </summary>
        Color[] doorColors = new Color[]{
            new Color(234f/255,60f/255,131f/255),
            new Color(234f/255,60f/255,131f/255),
            new Color(232f/255,89f/255,75f/255),
            new Color(63f/255,58f/255,232f/255),
            new Color(63f/255,58f/255,232f/255),
            new Color(234f/255,87f/255,65f/255),
            new Color(51f/255,136f/255,237f/255),
            new Color(107f/255,186f/255,190f/255),
            new Color(237f/255,56f/255,86f/255),
            new Color(237f/255,56f/255,86f/255),
            new Color(237f/255,56f/255,86f/255),
        };
        private float lastSaveTime;
        /// <summary>
        /// Run once at the end of Init, so it must be set before Init is called.
        /// </summary>
        private Action _afterInitCallback;
        public void SetAfterInitCallback(Action callback)
        {
            _afterInitCallback = callback;
        }
        void Awake()
        {
            // Loads the battle camera asynchronously. GameStart's camera pan on a stage change
            // assumes this has finished.
            RInstancePrefabLoader.Load(PathUtils.BattleCameraResourcePath, true, transform, (ok2, go2) =>
            {
                if (ok2)
                {
                    camera = (GameObject)go2;
                }
            });
            textMeshPro = GetComponentInChildren<TextMeshPro>();
            numberCamera = transform.Find("NumberCamera").GetComponent<Camera>();
            // Overwrites the inspector-assigned array so textures from a previous session are not
            // kept.
            NumberTexture2Ds = new Texture2D[13];
            localProgress = 0;
            gameState = GameState.Init;
        }
        void Start(){
        }
        /// <summary>
        /// Loads saved data, derives the stage range from the saved stage, then starts building the
        /// board. isInitFinished is set right away, not when GameInit finishes, so Update handles
        /// input while readyCube may still be null.
        /// </summary>
        public void Init()
        {
            Singleton<BattleModel>.Instance.LoadData();
            GamePoint = new Point(Singleton<BattleModel>.Instance.Stage);
            StartCoroutine(GameInit());
            isInitFinished = true;
            _afterInitCallback?.Invoke();
        }
        /// <summary>
        /// The idle timer starts at 0 and only arms after the first touch. After that, every frame
        /// with more than 10 s since the last touch dispatches the guide signal again.
        /// </summary>
        float lastActionTime;
        float lastComboTime;
        int lastComboCount;
        /// <summary>
        /// Runs every frame: idle hint, touch handling, following the finger, closing the old
        /// container, autosave and the pending red-packet popup, in that order. All steps after the
        /// idle check wait for initialisation and stop while paused or after game over.
        /// </summary>
        void Update(){
            if(lastActionTime != 0 && Time.time > lastActionTime + 10)
            {
                Singleton<BattleSignalManager>.Instance.ViewSignalManager.BallSetPanelBeginnerGuidSignal.Dispatch(true, 1);
            }
            if(!isInitFinished){
                return;
            }
            if (isPause || bGameOver){
                isPress = false;
                return;
            }
            // Only the first touch is read. Its position is stored every frame for MouseFollow,
            // and any touch counts as activity that hides the guide.
            if(Input.touchCount > 0){
                var touch = Input.GetTouch(0);
                // A press only starts when the touch begins outside UI elements and a cube is
                // waiting. The aim line is tinted with the cube colour and its particles are
                // restarted.
                if(touch.phase == TouchPhase.Began && !isPress && !isPause && IsPointerOnUI()){
                    if(readyCube != null){
                        isPress = true;
                        cubeContain.transform.Find("Line").gameObject.SetActive(true);
                        var mainModule = cubeContain.transform.Find("Line").GetComponent<ParticleSystem>().main;
                        mainModule.startColor = readyCube.Value.Prefab.GetComponent<BattleCube>().color;
                        cubeContain.transform.Find("Line").GetComponent<ParticleSystem>().Stop();
                        cubeContain.transform.Find("Line").GetComponent<ParticleSystem>().Play();
                    }
                }
                touchPosition = touch.position;
                Singleton<BattleSignalManager>.Instance.ViewSignalManager.BallSetPanelBeginnerGuidSignal.Dispatch(false, 1);
                lastActionTime = Time.time;
            }else{
                // No touches this frame after a press means the finger was lifted, so the line is
                // hidden and the waiting cube is released.
                if(isPress){
                    isPress = false;
                    cubeContain.transform.Find("Line").GetComponent<ParticleSystem>().Stop();
                    cubeContain.transform.Find("Line").gameObject.SetActive(false);
                    StartCoroutine(EnableReadyCube());
                }
            }
            if (isPress){
                MouseFollow();
            }
            // Set by PointUpgrade. Once no cube is left within 3 units below the new container's
            // TopEdge, the move into the new container is finished and CloseContain runs exactly
            // once.
            if(bOpenTopEdge){
                Vector3 pos = cubeContain.transform.Find("TopEdge").position;
                int cubeCount = 0;
                foreach (Cube cube in cubeList){
                    if(cube.Prefab.transform.position.y > pos.y - 3){
                        cubeCount++;
                        break;
                    }
                }
                if(cubeCount == 0){
                    bOpenTopEdge = false;
                    CloseContain();
                }
            }
            // Autosave is held back until the saved cubes have been rebuilt, so an empty board is
            // not written over the save during startup.
            if(isCreateRecordFinish){
                BallDatasResetAuto();
            }
            ShowRedPacketDelay();
        }
        bool bOpenTopEdge;
        /// <summary>
        /// Ends a stage change. It closes the top of the new container, switches the skin to its
        /// closed variant, saves the board, destroys the old container and spawns the next waiting
        /// cube.
        /// </summary>
        private void CloseContain(){
            Singleton<BattleModel>.Instance.bCanChangeTable = true;
            cubeContain.transform.Find("TopEdge").gameObject.SetActive(true);
            Skin.transform.Find("BoxWithChannel").gameObject.SetActive(false);
            Skin.transform.Find("BoxWithoutChannel").gameObject.SetActive(true);
            BallDatasReset();
            Destroy(oldContain.gameObject);
            CreateReadyCube();
        }
        /// <summary>
        /// Returns true when the first touch is not over a UI object. Update uses this to decide
        /// whether a press may start.
        /// </summary>
        bool IsPointerOnUI()
        {
            return !EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId);
        }
        void CubeListAdd(Cube cube){
            cubeList.Add(cube);
        }
        /// <summary>
        /// Destroys the first list entry whose object matches and removes it. The loop breaks right
        /// after removing, so the foreach never continues over the changed list.
        /// </summary>
        void CubeListRemove(GameObject go){
            foreach (Cube cube in cubeList){
                if(cube.Prefab == go){
                    Object.Destroy(cube.Prefab);
                    cubeList.Remove(cube);
                    break;
                }
            }
        }
        /// <summary>
        /// Packs every restorable cube into 7 ints: number, x, y relative to the container's local
        /// y, z, and the three local Euler angles, each scaled by 100. A cube at x 1.234 is stored
        /// as 123. Cubes at or above NumberMax are skipped, because CubeLevelUpgrade takes them out
        /// of play.
        /// </summary>
        public void BallDatasReset(){
            Singleton<BattleModel>.Instance.ResetBallData();
            var list = new List<int>();
            foreach (var cube in cubeList)
            {
                if(cube.CubeInfo.level > 0 && cube.CubeInfo.number < GamePoint.NumberMax){
                    var pos = cube.CubeInfo.transform.position;
                    list.Add(cube.CubeInfo.number);
                    list.Add((int)(pos.x * 100));
                    list.Add((int)((pos.y - cubeContain.transform.localPosition.y) * 100));
                    list.Add((int)(pos.z * 100));
                    var rotation = cube.CubeInfo.transform.localEulerAngles;
                    list.Add((int)(rotation.x * 100));
                    list.Add((int)(rotation.y * 100));
                    list.Add((int)(rotation.z * 100));
                }
            }
            Singleton<BattleModel>.Instance.SaveBallData(list);
        }

        /// <summary>
        /// Saves at most once per 5 seconds of game time. It is called every frame from Update and
        /// again after each drop.
        /// </summary>
        void	BallDatasResetAuto()
        {
            if(Time.time - lastSaveTime > 5)
            {
                lastSaveTime = Time.time;
                BallDatasReset();
            }
        }

        /// <summary>
        /// Writes the label for value number, which stands for 2 to that power, into the text mesh
        /// that numberCamera renders. Values 1 and 2 show 2 and 4; larger ones show a short prefix
        /// plus a suffix for each group of ten steps.
        /// </summary>
        void SetCameraNumber(int number){
            string numberString = null;
            if(number == 1){
                numberString = "2";
            }else if(number == 2){
                numberString = "4";
            }else{
                // Traced examples: number 12 gives zeroCount 1 and leftPos 0, so "4k"; number 13
                // gives "8k"; number 10 stays "1024".
                var zeroCount = (number - 2) / 10; // 有几个0
                var leftPos = (number - 2) % 10;
                string prefixeStirng = "";
                string lastString = "";
                switch(leftPos){
                    case 0: //4
                        prefixeStirng = "4";
                        break;
                    case 1: //8
                        prefixeStirng = "8";
                        break;
                    case 2: //16
                        prefixeStirng = "16";
                        break;
                    case 3: //32
                        prefixeStirng = "32";
                        break;
                    case 4: //64
                        prefixeStirng = "64";
                        break;
                    case 5: //128
                        prefixeStirng = "128";
                        break;
                    case 6: //256
                        prefixeStirng = "256";
                        break;
                    case 7: //512
                        prefixeStirng = "512";
                        break;
                    case 8: //1024
                        prefixeStirng = "1024";
                        // From number 20 on, a leftPos of 8 is shown as "1" with one more suffix
                        // step: number 20 gives zeroCount 2, so "1m".
                        if(number > 10){
                            prefixeStirng = "1";
                            zeroCount = zeroCount + 1;
                        }
                        break;
                    case 9: //2048
                        prefixeStirng = "2048";
                        // Likewise number 21 gives "2" with zeroCount 2, so "2m". At number 11 the
                        // full "2048" is kept.
                        if(number > 11){
                            prefixeStirng = "2";
                            zeroCount = zeroCount + 1;
                        }
                        break;
                }
                // Suffix steps 0 to 6 have fixed letters. Larger steps index the letter string
                // with (zeroCount - 6) modulo its length, so step 7 uses index 1.
                if(zeroCount <= 6){
                    switch(zeroCount){
                        case 0: lastString = ""; break;
                        case 1: lastString = "k"; break;
                        case 2: lastString = "m"; break;
                        case 3: lastString = "g"; break;
                        case 4: lastString = "t"; break;
                        case (5): lastString = "p"; break;
                        case (6): lastString = "e"; break;
                    }
                }else{
                    string str = "siondulcqajbfhrvxwzy";
                    int index = (zeroCount - 6) % str.Length;
                    lastString = str[index].ToString();
                }
                numberString = prefixeStirng + lastString;
            }
            Debug.Log("numberString=" + numberString);
            textMeshPro.SetText(numberString);
        }
        GameState gameState;
        /// <summary>
        /// Startup order: the number textures must exist before cubes are set up, the container is
        /// created before the saved cubes are restored, and the waiting cube comes one second
        /// later. gameState only becomes Common at the end, so progress saves during startup stay
        /// pending.
        /// </summary>
        IEnumerator GameInit(){
            yield return StartCoroutine(GetNumberTexture());
            yield return new WaitForEndOfFrame();
            GameStart();
            CreateRecordCube();
            yield return new WaitForSeconds(1);
            CreateReadyCube();
            gameState = GameState.Common;
        }
        /// <summary>
        /// Renders every label of the current range through numberCamera and copies each one into a
        /// Texture2D. With isReady set, it also replaces the waiting cube so it picks up the new
        /// textures; callback is started as a coroutine afterwards.
        /// </summary>
        IEnumerator GetNumberTexture(bool isReady = false, IEnumerator callback = null)
        {
            // Stage 3 renders numbers 1 to 11, which is 11 textures; any stage from 5 on renders
            // 12.
            int number = GamePoint.NumberMin + 1;
            int count = 0;
            while (number <= GamePoint.NumberMax + 1){
                SetCameraNumber(number++);
                // Waiting for the end of the frame lets the camera draw the new text into its
                // target texture before it is read back.
                yield return new WaitForEndOfFrame();
                var width = numberCamera.targetTexture.width;
                var height = numberCamera.targetTexture.height;  
                Texture2D t2d = new Texture2D(width,height,TextureFormat.ARGB32,false);  
                // ReadPixels copies from the active render target, so the camera's texture is made
                // active first.
                RenderTexture.active = numberCamera.targetTexture;  
                t2d.ReadPixels(new Rect(0, 0, width, height), 0, 0);  
                t2d.Apply();
                NumberTexture2Ds[count++] = t2d;
            }
            if(isReady){
                if(readyCube != null){
                    Object.Destroy(readyCube.Value.Prefab);
                    readyCube = null;
                }
                CreateReadyCube();
            }
            yield return new WaitForEndOfFrame();
            if(callback != null){
                StartCoroutine(callback);
            }
        }
        /// <summary>
        /// Moves the waiting cube and the aim line to the touch's world x. The allowed range
        /// narrows for higher levels: level 1 is limited to ±4.3 and level 5 to ±3.96.
        /// </summary>
        void MouseFollow(){
            if(readyCube != null){
                var x = Camera.main.ScreenToWorldPoint(touchPosition).x;
                float z = readyCube.Value.Prefab.transform.GetComponent<BattleCube>().level;
                float limit = 4.3f - (z - 1) * 0.085f;
                x = (x > limit) ? limit : x;
                x = (x < -limit) ? -limit : x;
                readyCube.Value.Prefab.transform.position = new Vector3(x, readyCube.Value.Prefab.transform.position.y, readyCube.Value.Prefab.transform.position.z);
                cubeContain.transform.Find("Line").localPosition = new Vector3(x, cubeContain.transform.Find("Line").localPosition.y, cubeContain.transform.Find("Line").localPosition.z);
            }
        }
        /// <summary>
        /// Rebuilds the saved cubes and then the waiting cube, one second after it is started.
        /// </summary>
        IEnumerator	CreateRecordCubeDelay()
        {
            yield return new WaitForSeconds(1);
            CreateRecordCube();
            CreateReadyCube();
        }

        bool isCreateRecordFinish;
        /// <summary>
        /// Shows the beginner guide (type 2 on first play, 1 otherwise), then spawns a free physics
        /// cube for each saved 7-int record.
        /// </summary>
        void CreateRecordCube()
        {
            var type = 1; 
            if(Singleton<BattleModel>.Instance.First)
            {
                type = 2;
            }
            Singleton<BattleSignalManager>.Instance.ViewSignalManager.BallSetPanelBeginnerGuidSignal.Dispatch(true, type);
            if(Singleton<BattleModel>.Instance.BallDatas != null)
            {
                // Assumes the save holds whole 7-int records. Reading stops once i passes 100, so
                // at most 15 cubes (i from 0 to 98) are restored.
                for(int i = 0; i < Singleton<BattleModel>.Instance.BallDatas.Count; i += 7)
                {
                    if (i > 100)
                    {
                        break;
                    }
                    int number = Singleton<BattleModel>.Instance.BallDatas[i];
                    float posx = (float)Singleton<BattleModel>.Instance.BallDatas[i + 1] / 100;
                    float posy = (float)Singleton<BattleModel>.Instance.BallDatas[i + 2] / 100;
                    float posz = (float)Singleton<BattleModel>.Instance.BallDatas[i + 3] / 100;
                    float rotx = (float)Singleton<BattleModel>.Instance.BallDatas[i + 4] / 100;
                    float roty = (float)Singleton<BattleModel>.Instance.BallDatas[i + 5] / 100;
                    float rotz = (float)Singleton<BattleModel>.Instance.BallDatas[i + 6] / 100;
                    // Records whose number is at or above the current maximum are skipped, as are
                    // those with stored y at -100 or below.
                    if(number < GamePoint.NumberMax && posy > -100){
                        RInstancePrefabLoader.Load(PathUtils.BattleCubeResourcePath, true, transform, (ok, go) =>
                        {
                            if(ok){
                                Cube? cube = new Cube((GameObject)go, 1, 2);
                                cube.Value.Prefab.transform.parent = this.transform;
                                cube.Value.Prefab.transform.localPosition = new Vector3(posx, posy, posz);
                                cube.Value.Prefab.transform.localEulerAngles = new Vector3(rotx, roty, rotz);
                                // The level is recomputed from the current NumberMin, so a saved
                                // number 6 becomes level 4 at stage 6, where NumberMin is 2.
                                var level = number - GamePoint.NumberMin;
                                cube.Value.Prefab.transform.GetComponent<BattleCube>().SetCube(this, level, number, GamePoint.NumberMin, true);
                                cube.Value.Prefab.GetComponent<BattleCube>().freedom = true;
                                cube.Value.Prefab.GetComponent<Rigidbody>().isKinematic = false;
                                CubeListAdd(cube.Value);
                            }
                        });
                    }
                }
            }
            isCreateRecordFinish = true;
        }
        /// <summary>
        /// Spawns the next cube 6 units above the container. It is kinematic, not free, and its
        /// colliders are off so it cannot merge while it hangs there.
        /// </summary>
        void CreateReadyCube()
        {
            if(readyCube == null){
                RInstancePrefabLoader.Load(PathUtils.BattleCubeResourcePath, true, transform, (ok, go) =>
                {
                    if(ok){
                        readyCube = new Cube((GameObject)go, 1, 2);
                        readyCube.Value.Prefab.transform.parent = this.transform;
                        readyCube.Value.Prefab.transform.localPosition = cubeContain.transform.position + new Vector3(0, 6, 0);
                        readyCube.Value.Prefab.GetComponent<Rigidbody>().isKinematic = true;
                        readyCube.Value.Prefab.GetComponent<BattleCube>().freedom = false;
                        readyCube.Value.Prefab.transform.eulerAngles = new Vector3(0, 0, 0);
                        // Random level from 1 to DropCount, both included. The first play always
                        // gets level 1, and the red-packet marking is skipped on that first drop.
                        int random = UnityEngine.Random.Range(1, GamePoint.DropCount + 1);
                        var first = Singleton<BattleModel>.Instance.First;
                        if(first){
                            random = 1;
                        }
                        readyCube.Value.Prefab.transform.GetComponent<BattleCube>().SetCube(this, random, GamePoint.NumberMin + random, GamePoint.NumberMin, false);
                        SetActiveCube(readyCube.Value.Prefab.transform, false);
                        if(!first && nextIsRedPacketCube)
                        {
                            readyCube.Value.Prefab.transform.GetComponent<BattleCube>().SetRedPacketCube(this);
                        }
                    }
                });
            }
        }
        public void setIsPause(bool bol){
            isPause = bol;
        }

        /// <summary>
        /// Turns the waiting cube into a hammer; does nothing if no cube is waiting.
        /// </summary>
        public void ChangeHammerCube()
        {
            if (readyCube == null)
                return;
            readyCube.Value.Prefab.transform.GetComponent<BattleCube>().SetHammerCube(this);
        }
        public void ChangColorfullCube()
        {
            if (readyCube == null)
                return;
            readyCube.Value.Prefab.transform.GetComponent<BattleCube>().SetColorFullCube(this);
        }
        /// <summary>
        /// Releases the waiting cube into physics. A hammer gets a strong downward impulse and runs
        /// its own destroy coroutine instead of joining cubeList, so it never takes part in saves
        /// or merges. Other cubes join the list and can merge.
        /// </summary>
        public IEnumerator EnableReadyCube(){
            if(readyCube != null){
                readyCube.Value.Prefab.GetComponent<BattleCube>().freedom = true;
                readyCube.Value.Prefab.GetComponent<Rigidbody>().isKinematic = false;
                readyCube.Value.Prefab.GetComponent<Rigidbody>().AddForce(new Vector3(0, -4f, 0));
                if (readyCube.Value.Prefab.transform.GetComponent<BattleCube>().isHammer)
                {
                    readyCube.Value.Prefab.GetComponent<Rigidbody>().AddForce(new Vector3(0, -100f, 0), ForceMode.Impulse);
                    StartCoroutine(readyCube.Value.Prefab.transform.GetComponent<BattleCube>().DestoryHammer());
                }
                else
                {
                    CubeListAdd(readyCube.Value);
                }
                // Colliders are only switched on after the drop, so the cube cannot collide while
                // it is held.
                SetActiveCube(readyCube.Value.Prefab.transform, true);
                readyCube.Value.Prefab.transform.Find("Box").GetComponent<TrailRenderer>().enabled = true;
                if (readyCube.Value.Prefab.transform.GetComponent<BattleCube>().isRedPacketCube)
                {
                    // A red-packet cube has been used up once it drops, so the next spawned cube
                    // is a normal one.
                    nextIsRedPacketCube = false;
                }
                BallDatasResetAuto();
                // Cleared before the 0.2 s wait, so touches during that gap find no cube. The
                // first-play flag is only cleared after the first drop.
                readyCube = null;
                yield return new WaitForSeconds(0.2f);
                if (Singleton<BattleModel>.Instance.First)
                {
                    Singleton<BattleModel>.Instance.SetNotFirst();
                }
                CreateReadyCube();
            }
        }
        
        /// <summary>
        /// Called when two cubes touch. Both must be free and below NumberMax, and both are marked
        /// not free at once, so a second report of the same contact is ignored.
        /// </summary>
        public void CubeTogether(Transform cube1, Transform cube2){
            if(cube1.GetComponent<BattleCube>().freedom && cube2.GetComponent<BattleCube>().freedom)
            {
                if(cube1.GetComponent<BattleCube>().number < GamePoint.NumberMax && cube2.GetComponent<BattleCube>().number < GamePoint.NumberMax){
                    cube1.GetComponent<BattleCube>().freedom = false;
                    cube2.GetComponent<BattleCube>().freedom = false;
                    Transform up;
                    Transform down;
                    bool isRedPacket = false;
                    if(cube1.GetComponent<BattleCube>().isRedPacketCube || cube2.GetComponent<BattleCube>().isRedPacketCube)
                    {
                        isRedPacket = true;
                    }
                    // A red-packet or colourful cube first copies its partner's number and is
                    // always the one absorbed. Without such a cube, the higher cube is absorbed
                    // into the lower one.
                    if(cube1.GetComponent<BattleCube>().isRedPacketCube || cube1.GetComponent<BattleCube>().isColorfull)
                    {
                        cube1.GetComponent<BattleCube>().number = cube2.GetComponent<BattleCube>().number;
                        up = cube2;
                        down = cube1;
                    }else if (cube2.GetComponent<BattleCube>().isRedPacketCube || cube2.GetComponent<BattleCube>().isColorfull)
                    {
                        cube2.GetComponent<BattleCube>().number = cube1.GetComponent<BattleCube>().number;
                        up = cube1;
                        down = cube2;
                    }else if (cube1.position.y > cube2.position.y)
                    {
                        up = cube2;
                        down = cube1;
                    }else
                    {
                        up = cube1;
                        down = cube2;
                    }
                    
                    CubeDestroy(down, up, isRedPacket);
                }
            }
        }
        /// <summary>
        /// Raises the kept cube by one level, so with NumberMin 2 a level 3 cube becomes level 4,
        /// number 6. The cube is frozen and its collider is off during the 0.2 s spin and pulse, so
        /// it cannot merge again mid-animation.
        /// </summary>
        public IEnumerator CubeLevelUpgrade(Transform cubeTransform){
            int level = 0;
            int number = 0;
            if(cubeTransform != null){
                BattleCube cubeInfo = cubeTransform.GetComponent<BattleCube>();
                cubeInfo.EnterDeadLine = Time.time;
                cubeTransform.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition;
                cubeTransform.Find("Box").localScale = cubeTransform.Find("Box").localScale * 1.1f;
                cubeTransform.GetComponent<Collider>().enabled = false;
                if(cubeTransform.GetComponent<BattleCube>().isColorfull)
                {
                    cubeTransform.GetComponent<BattleCube>().isColorfull = false;
                }
                if(cubeTransform.GetComponent<BattleCube>().isRedPacketCube)
                {
                    cubeTransform.GetComponent<BattleCube>().isRedPacketCube = false;
                }
                // Special flags are cleared before this, so the merged cube is an ordinary cube of
                // the new level.
                level = cubeTransform.GetComponent<BattleCube>().level + 1;
                number = GamePoint.NumberMin + level;
                cubeTransform.GetComponent<BattleCube>().SetCube(this, level, number, GamePoint.NumberMin, false);
                
                Vector3 targetRotation = cubeTransform.eulerAngles;
                cubeTransform.DORotate(new Vector3(0, targetRotation.y + 360, 0), 0.2f, RotateMode.FastBeyond360);
                cubeTransform.DOScale(cubeTransform.localScale * 1.3f, 0.15f).SetEase(Ease.OutQuad);
                cubeTransform.DOScale(cubeTransform.localScale * 1.0f, 0.15f).SetEase(Ease.OutQuad).SetDelay(0.15f);
            }
            yield return new WaitForSeconds(0.2f);
            
            // The cube may be destroyed during the wait, so the reference is checked again before
            // scoring.
            if(cubeTransform != null){
                BattleCube cubeInfo = cubeTransform.GetComponent<BattleCube>();
                ManagerMediator.AudioManager.PlayAudio(AudioId.BrickTogethere, true);
                AllSDKManager.Vibrate();
                if(!bGameOver){
                    // Score and progress are not recorded after game over. The value saved is the
                    // cube number minus 2.
                    Singleton<BattleModel>.Instance.SaveScore(cubeInfo.number - 2);
                    localProgress++;
                    SavePrgress();
                }
                if (cubeTransform == null)
                {
                    Time.timeScale = 0;
                }
                
                cubeTransform.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
                // Merges less than 0.5 s apart continue a combo. The third merge in a row
                // dispatches the combo gold signal and plays an extra sound; a slower merge
                // restarts the count at 1.
                if((Time.time - lastComboTime) < 0.5f)
                {
                    lastComboCount++;
                    StopCoroutine(CubeCombo(lastComboCount));
                    StartCoroutine(CubeCombo(lastComboCount));
                    if(lastComboCount == 3)
                    {
                        Singleton<BattleSignalManager>.Instance.ViewSignalManager.CommboGoldSignal.Dispatch();
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Delete4, true);
                    }
                }else
                {
                    lastComboCount = 1;
                }
                    lastComboTime = Time.time;
                // Reaching the stage's maximum number starts the stage change and closes the table
                // popup. Otherwise the cube gets its collider, physics and freedom back so it can
                // merge again.
                if(number == GamePoint.NumberMax && !isPause){
                    Singleton<BattleModel>.Instance.bCanChangeTable = false;
                    if(UIModel.Instance.IsUIActive(UIDefine.Name.BattleTable)){
                        var popup = UIModel.Instance.GetActiveUI(UIDefine.Name.BattleTable) as BattleTableUIView;
                        popup.BackEvent();
                    }
                    StartCoroutine(PointUpgrade(cubeTransform));
                }else{
                    cubeTransform.GetComponent<Collider>().enabled = true;
                    cubeTransform.GetComponent<Rigidbody>().isKinematic = false;
                    cubeInfo.freedom = true;
                }
            }
        }
        /// <summary>
        /// Commits only in Common state. Merges during Init or PointUpgrade stay counted in
        /// localProgress and are added on the first save made in Common state.
        /// </summary>
        private void SavePrgress()
        {
            if(gameState == GameState.Common)
            {
                Singleton<BattleModel>.Instance.SavePrgress(Singleton<BattleModel>.Instance.Progress + localProgress);
                localProgress = 0;
            }
        }
        /// <summary>
        /// Shows the combo label for 0.4 s with a colour picked by the count. Index 0 is fully
        /// transparent, and counts of 10 or more reuse index 9.
        /// </summary>
        public IEnumerator CubeCombo(int lastComboCount){
            Color[] colors = new Color[]
            {
                new Color(1f,1f,1f,0f),
                new Color(1f,0.72f,0.04f),
                new Color(0.52f,0.84f,0.12f),
                new Color(0.02f,0.87f,0.99f),
                new Color(0.37f,0.54f,0.97f),
                new Color(0.74f,0.45f,1f),
                new Color(1f,0.33f,0.66f),
                new Color(0.02f,0.97f,0.58f),
                new Color(1f,1f,0.08f),
                new Color(1f,0.44f,0.03f),
            };
            Transform cubeCombo = cubeContain.transform.Find("CubeCombo");
            cubeCombo.gameObject.SetActive(true);
            cubeCombo.Find("Text").GetComponent<TextMeshPro>().text = "连击x" + lastComboCount.ToString();
            cubeCombo.Find("Text").GetComponent<TextMeshPro>().color = (lastComboCount < 10) ? colors[lastComboCount] : colors[9];
            cubeCombo.localScale = Vector3.one;
            cubeCombo.DOScale(Vector3.one * 1.3f, 0.2f);
            cubeCombo.DOScale(Vector3.one, 0.2f).SetDelay(0.2f);
            yield return new WaitForSeconds(0.4f);
            cubeCombo.gameObject.SetActive(false);
        }
        /// <summary>
        /// Stage change. It pauses input, takes the max cube out of the list without destroying it,
        /// advances GamePoint, drops cubes that fell below the new range, saves, rebuilds the
        /// number textures and re-levels the other cubes, then plays the door and unlock
        /// animations.
        /// </summary>
        public IEnumerator PointUpgrade(Transform cubeTransform){
            Singleton<BattleSignalManager>.Instance.ViewSignalManager.BattleSetReStartButtonRaycastSignal.Dispatch(false);
            gameState = GameState.PointUpgrade;
            bOpenTopEdge = true;

            setIsPause(true);
            // Kept alive because CubeUnlock still animates it before destroying it.
            CubeDesyroy(cubeTransform.gameObject, false);
            GamePoint = new Point(GamePoint.Level + 1);
            // Only stages from 5 slide NumberMin. Going from stage 4 to 5 moves NumberMin from 0
            // to 1, so cubes with number 1 or less are removed.
            if(GamePoint.Level > 4){
                for (int i = cubeList.Count - 1; i >= 0; i--){
                    Cube cube = cubeList[i];
                    if(cube.CubeInfo.number < GamePoint.NumberMin + 1){
                        Object.Destroy(cube.Prefab);
                        cubeList.Remove(cube);
                    }
                }
            }
            BallDatasReset();
            Singleton<BattleModel>.Instance.SaveStage(GamePoint.Level);   
            NewerRedCoinMessage.Instance.SendLevelUp();  
            
            yield return StartCoroutine(GetNumberTexture());
            // Levels are recomputed against the new NumberMin: number 5 at NumberMin 1 becomes
            // level 4.
            for (int i = cubeList.Count - 1; i >= 0; i--){
                Cube cube = cubeList[i];
                int level = cube.CubeInfo.number - GamePoint.NumberMin;
                cube.CubeInfo.SetCube(this, level, cube.CubeInfo.number, GamePoint.NumberMin, true);
            }
            cubeContain.transform.Find("Door").GetComponent<Animation>().Play("Down");
            
            CubeUnlock(cubeTransform);
            yield return new WaitForSeconds(2.5f);
            // 上弹
            if (cubeList.Count > 0)
            {
                foreach (Cube cube in cubeList)
                {
                    // Launches every remaining cube upward before the door opens, so the cubes
                    // leave the old container for the new one.
                    cube.Prefab.GetComponent<Rigidbody>().velocity = Vector3.up * 20;
                }
                yield return new WaitForSeconds(0.6f);
            }

            cubeContain.transform.Find("Door").GetComponent<Animation>().Play("Unlock");
            
            // Because cubeContain already exists, GameStart builds the next container below and
            // pans the camera to it. At this point gameState is still PointUpgrade, so the
            // SavePrgress call that follows does not commit.
            GameStart();
            SavePrgress();
            gameState = GameState.Common;
        }
        /// <summary>
        /// Spawns a tinted merge burst for 2 s. The red-packet version sits at z -3 instead of +3
        /// and also schedules the red-packet popup.
        /// </summary>
        public void CubeTogetherEffect(Vector3 position, Color color, bool isRedPacket)
        {
            string particlesName = isRedPacket ? "RedPacketTogether" : "CubeTogether";
            float zpos = isRedPacket ? -3 : 3;
            RInstancePrefabLoader.Load(PathUtils.BattlePrefabResourcePath + particlesName, true, transform, (ok, go) =>
            {
                if(ok){
                    var pointGO = go as GameObject;
                    pointGO.transform.position = position + new Vector3(0, 0, zpos);
                    var mainModule = pointGO.transform.GetComponent<ParticleSystem>().main;
                    mainModule.startColor = color;
                    Destroy(pointGO, 2f);
                    if(isRedPacket)
                    {
                        // The string overload can only start a coroutine method on this component,
                        // so ShowRedPacket must keep its name.
                        StartCoroutine("ShowRedPacket");
                    }

                }
            }, false);
        }
        /// <summary>
        /// Only sets a flag after 0.5 s. Update opens the popup on its next frame through
        /// ShowRedPacketDelay.
        /// </summary>
        public IEnumerator ShowRedPacket()
        {
            yield return new WaitForSeconds(0.5f);
            isShowRedPacket = true;
        }
        /// <summary>
        /// Runs each frame and acts once per flag. It closes the listed panels and then shows the
        /// red packet; while the level-up panel is open it queues the same steps instead. After
        /// game over the flag is simply cleared.
        /// </summary>
        public void		ShowRedPacketDelay(){
            if(isShowRedPacket){
                if(!bGameOver){
                    List<UIDefine.Name> closeArr = new List<UIDefine.Name>{
                        UIDefine.Name.BattleRestart,
                        UIDefine.Name.BattleGeXingHua,
                        UIDefine.Name.Setting,
                    };
                    foreach (var ui in closeArr)
                    {
                        if(UIModel.Instance.IsUIActive(ui))
                        {
                            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(ui);
                        }
                    }

                    if(UIModel.Instance.IsUIActive(UIDefine.Name.BattleLevelUp))
                    {
                        Singleton<BattleModel>.Instance.AddActionToList(() =>
                        {
                            Singleton<BattleModel>.Instance.StopCheckRedPackage();
                            Singleton<BattleModel>.Instance.BoomShowRedPacket();
                        });
                    }else{
                        Singleton<BattleModel>.Instance.StopCheckRedPackage();
                        Singleton<BattleModel>.Instance.BoomShowRedPacket();
                    }
                }
                isShowRedPacket = false;
            }
        }

        public void CubeRedPacketEffect(Vector3 position, Color color)
        {
            RInstancePrefabLoader.Load(PathUtils.BattlePrefabResourcePath + "RedPacketTogether", true, transform, (ok, go) =>
            {
                if(ok){
                    var pointGO = go as GameObject;
                    pointGO.transform.position = position + new Vector3(0, 0, -3);
                    var mainModule = pointGO.transform.GetComponent<ParticleSystem>().main;
                    mainModule.startColor = color;
                    Destroy(pointGO, 2f);
                }
            }, false);
        }

        /// <summary>
        /// Strips the red-packet marking from the waiting cube, only when the cube carries the
        /// spawned red-packet child, and cancels the pending red-packet spawn.
        /// </summary>
        public void RemoveRedPacketEffect()
        {
            if(readyCube != null && readyCube.Value.Prefab.transform.GetComponent<BattleCube>().isRedPacketCube && readyCube.Value.Prefab.transform.Find("RedPacketCube(Clone)")){
                readyCube.Value.Prefab.transform.Find("RedPacketCube(Clone)").gameObject.SetActive(false);
                readyCube.Value.Prefab.transform.GetComponent<BattleCube>().isRedPacketCube = false;
                nextIsRedPacketCube = false;
            }
        }
        /// <summary>
        /// Marks the next spawned cube, other than the first-play one, as a red-packet cube.
        /// </summary>
        public void CreateRedPacketCube()
        {
            nextIsRedPacketCube = true;
        }
        /// <summary>
        /// Removes the last list entry holding this object, scanning from the end. With destroy
        /// false the object stays in the scene, as PointUpgrade needs.
        /// </summary>
        public void CubeDesyroy(GameObject cube, bool destroy = true)
        {
            for(var i = cubeList.Count -1 ; i >= 0; i--){
                if(cubeList[i].Prefab == cube){
                    if(destroy){
                        Object.Destroy(cubeList[i].Prefab);
                    }
                    cubeList.Remove(cubeList[i]); 
                    break;
                }
            }
           
        }
        /// <summary>
        /// Disables the absorbed cube's colliders, makes both cubes kinematic and tweens the
        /// absorbed cube onto the kept one over 0.2 s. Only then does it remove and destroy it,
        /// start the upgrade and play the burst.
        /// </summary>
        public void CubeDestroy(Transform destroyCube, Transform upgradeCube, bool isRedPacket = false)
        {
            SetActiveCube(destroyCube, false);
            destroyCube.GetComponent<Rigidbody>().isKinematic = true;
            upgradeCube.GetComponent<Rigidbody>().isKinematic = true;
            TweenBase.DoPositionActing(destroyCube.gameObject, destroyCube.position, upgradeCube.position, 0.2f, Ease.OutQuint,0f, () =>
            {
                CubeListRemove(destroyCube.gameObject);
                StartCoroutine(CubeLevelUpgrade(upgradeCube));
                var tween = upgradeCube.GetComponent<BattleCube>().color;
                CubeTogetherEffect(upgradeCube.position, tween, isRedPacket);
            });
        }
        /// <summary>
        /// Over 1 s it grows the max cube and its trail to 1.6, hides the lock overlay and flies
        /// the cube into the locked cube. When it arrives, the locked cube takes the new stage's
        /// top number and rises toward the camera, the max cube is destroyed, and the locked cube
        /// follows 5 s later.
        /// </summary>
        public void CubeUnlock(Transform upgradeCube)
        {
            SetActiveCube(upgradeCube, false);
            upgradeCube.GetComponent<Rigidbody>().isKinematic = true;
            upgradeCube.Find("Box").DOScale(Vector3.one * 1.6f, 1);
            // Each frame the trail width is set to the box's current x scale, so the trail grows
            // with the box.
            DOTween.To(()=> upgradeCube.Find("Box").localScale.x, value => upgradeCube.Find("Box").GetComponent<TrailRenderer>().startWidth = value, 1.6f, 1);
            DOTween.To(()=> upgradeCube.Find("Box").localScale.x, value => upgradeCube.Find("Box").GetComponent<TrailRenderer>().endWidth = value, 1.6f, 1);
            lockedCube.Prefab.transform.Find("LockedCube").gameObject.SetActive(false);
            upgradeCube.DOMove(lockedCube.Prefab.transform.position, 1f).OnComplete(() =>
            {
                lockedCube.Prefab.transform.GetComponent<BattleCube>().SetCube(this, 4, GamePoint.NumberMax, GamePoint.NumberMin, true);
                // Physics and colliders are only given back after the 1 s rise, so the released
                // cube then falls freely.
                lockedCube.Prefab.transform.DOMove(lockedCube.Prefab.transform.position + new Vector3(0, 6f, -10), 1f).OnComplete(() =>
                {
                    SetActiveCube(lockedCube.Prefab.transform, true);
                    lockedCube.Prefab.GetComponent<Rigidbody>().isKinematic = false;
                });
                lockedCube.Prefab.transform.DOScale(Vector3.one * 1.5f, 1f);
                Destroy(upgradeCube.gameObject);
                Destroy(lockedCube.Prefab, 5f);
                lockedCube.Prefab.transform.GetComponent<BattleCube>().CubeRotateFrame(180);
                ManagerMediator.AudioManager.PlayAudio(AudioId.Delete2, true);
                RInstancePrefabLoader.Load(PathUtils.BattlePrefabResourcePath + "CubePointUpgrade", true, lockedCube.Prefab.transform, (ok, go) =>
                {
                });
            });
        }

        /// <summary>
        /// Switches every collider on the cube, including those on inactive children, so spawned
        /// child effects are covered too.
        /// </summary>
        public void SetActiveCube(Transform cube, bool value){
            Collider[] colliders = cube.GetComponentsInChildren<Collider>(true);
            foreach (var item in colliders)
            {
                item.enabled = value;
            }
        }
        /// <summary>
        /// Loads the skin prefab asynchronously, but tints both doors straight away; skinId must be
        /// a valid index into doorColors.
        /// </summary>
        public void AddNewSkin(int skinId, Action<bool, object> callback)
        {     
            RInstancePrefabLoader.Load(PathUtils.CombinePath(PathUtils.BattleSkinResourceBasePath, "skin" + skinId), true, transform, callback);
            cubeContain.transform.Find("Door/DoorLeft/Object001").GetComponent<MeshRenderer>().material.color = doorColors[skinId];
            cubeContain.transform.Find("Door/DoorRight/Object001").GetComponent<MeshRenderer>().material.color = doorColors[skinId];
        }

        /// <summary>
        /// Swaps in the new skin under the old skin's parent and at its position, shows the closed
        /// variant, then destroys the old one.
        /// </summary>
        public void ChangeSkin(int skinId)
        {
            AddNewSkin(skinId, (ok, obj) =>
            {
                if(ok)
                {
                    GameObject oldSkin = Skin;
                    Skin = (GameObject)obj;
                    Skin.transform.parent = oldSkin.transform.parent;
                    Skin.transform.localPosition = oldSkin.transform.localPosition;
                    Skin.transform.Find("BoxWithChannel").gameObject.SetActive(false);
                    Skin.transform.Find("BoxWithoutChannel").gameObject.SetActive(true);                            
                    if(oldSkin != null)
                    {
                        Object.Destroy(oldSkin);
                    }
                }
            });
        }
        /// <summary>
        /// Loads a container. The first call places it at the origin; later calls place it 25.6
        /// units below the current one with the top edge open. Each call also makes a new locked
        /// cube 8.75 below the container and 3 deeper in z, and attaches the selected skin.
        /// </summary>
        void GameStart(){
            RInstancePrefabLoader.Load(PathUtils.BattleContainResourcePath, true, transform, (ok1, go1) =>
            {
                if(ok1){
                    GameObject contain = (GameObject)go1;
                    contain.transform.Find("Line").gameObject.SetActive(false);
                    if(cubeContain == null){
                        contain.transform.position = Vector3.zero;
                        cubeContain = contain;
                        cubeContain.transform.Find("CubeCombo").gameObject.SetActive(false);
                        RInstancePrefabLoader.Load(PathUtils.BattleCubeResourcePath, true, transform, (ok, go) =>
                        {
                            if(ok){
                                lockedCube = new Cube((GameObject)go, 1, 2);
                                lockedCube.Prefab.transform.parent = this.transform;
                                lockedCube.Prefab.transform.localPosition = contain.transform.position + new Vector3(0, -8.75f, 3f);
                                lockedCube.Prefab.transform.eulerAngles = new Vector3(0, 0, 0);
                                lockedCube.Prefab.GetComponent<Rigidbody>().isKinematic = true;
                                lockedCube.Prefab.GetComponent<BattleCube>().freedom = false;
                                lockedCube.Prefab.transform.GetComponent<BattleCube>().SetCube(this, 4, GamePoint.NumberMax, GamePoint.NumberMin, true);
                                SetActiveCube(lockedCube.Prefab.transform, false);
                                RInstancePrefabLoader.Load(PathUtils.BattlePrefabResourcePath + "LockedCube", true, lockedCube.Prefab.transform, (ok2, go2) =>
                                {
                                });
                            }
                        });
                        AddNewSkin(Singleton<BattleModel>.Instance.SelectTable,(ok, obj) =>
                        {
                            if(ok)
                            {
                                Skin = (GameObject)obj;
                                Skin.transform.parent = contain.transform;
                                Skin.transform.localPosition = new Vector3(0, 0, 0);           
                                Skin.transform.Find("BoxWithChannel").gameObject.SetActive(false);
                                Skin.transform.Find("BoxWithoutChannel").gameObject.SetActive(true);
                            }
                        });
                    }else{
                        // The previous container is kept so CloseContain can destroy it once all
                        // cubes have fallen through.
                        oldContain = cubeContain;
                        cubeContain = contain;
                        cubeContain.transform.position = oldContain.transform.position + new Vector3(0, -25.6f, 0);
                        // Open top and the open skin variant let the cubes launched by
                        // PointUpgrade fall in from above; CloseContain restores both.
                        cubeContain.transform.Find("TopEdge").gameObject.SetActive(false);
                        cubeContain.transform.Find("CubeCombo").gameObject.SetActive(false);
                        RInstancePrefabLoader.Load(PathUtils.BattleCubeResourcePath, true, transform, (ok, go) =>
                        {
                            if(ok){
                                lockedCube = new Cube((GameObject)go, 1, 2);
                                lockedCube.Prefab.transform.parent = this.transform;
                                lockedCube.Prefab.transform.localPosition = cubeContain.transform.position + new Vector3(0, -8.75f, 3f);
                                lockedCube.Prefab.transform.eulerAngles = new Vector3(0, 0, 0);
                                lockedCube.Prefab.GetComponent<Rigidbody>().isKinematic = true;
                                lockedCube.Prefab.GetComponent<BattleCube>().freedom = false;
                                lockedCube.Prefab.transform.GetComponent<BattleCube>().SetCube(this, 4, GamePoint.NumberMax, GamePoint.NumberMin, true);
                                SetActiveCube(lockedCube.Prefab.transform, false);
                                RInstancePrefabLoader.Load(PathUtils.BattlePrefabResourcePath + "LockedCube", true, lockedCube.Prefab.transform, (ok2, go2) =>
                                {
                                });
                            }
                        });
                        
                        // After the 2 s camera pan, the stale waiting cube is removed and input is
                        // unpaused, so CloseContain can spawn a fresh cube.
                        TweenBase.DoPositionActing(camera.gameObject, camera.transform.position, cubeContain.transform.position, 2, Ease.Linear, 0, () =>{
                            if(readyCube != null){
                                Object.Destroy(readyCube.Value.Prefab);
                                readyCube = null;
                            }
                            Singleton<BattleSignalManager>.Instance.ViewSignalManager.BattleSetReStartButtonRaycastSignal.Dispatch(true);
                            setIsPause(false);
                        });
                        AddNewSkin(Singleton<BattleModel>.Instance.SelectTable,(ok, obj) =>
                        {
                            if(ok)
                            {
                                Skin = (GameObject)obj;
                                Skin.transform.parent = cubeContain.transform;
                                Skin.transform.localPosition = new Vector3(0, 0, 0);           
                                Skin.transform.Find("BoxWithChannel").gameObject.SetActive(true);
                                Skin.transform.Find("BoxWithoutChannel").gameObject.SetActive(false);
                            }
                        });
                    }
                }
            });
        }
        /// <summary>
        /// From stage 5 on, removes cubes below the current range and re-levels the rest against
        /// NumberMin. Lower stages are left untouched.
        /// </summary>
        public void GameReset(){
            if(GamePoint.Level > 4){
                for (int i = cubeList.Count - 1; i >= 0; i--){
                    Cube cube = cubeList[i];
                    if(cube.CubeInfo.number < GamePoint.NumberMin + 1){
                        Object.Destroy(cube.Prefab);
                        cubeList.Remove(cube);
                    }else{
                        int level = cube.CubeInfo.number - GamePoint.NumberMin;
                        cube.CubeInfo.SetCube(this, level, cube.CubeInfo.number, GamePoint.NumberMin, true);
                    }
                }
            }
        }
        /// <summary>
        /// Scales the Trigger child of every cube below level 7 to 10 in each axis.
        /// </summary>
        public void GameTest(){
            for (int i = cubeList.Count - 1; i >= 0; i--){
                int diff = 7;
                if(cubeList[i].CubeInfo.level < diff){
                   cubeList[i].CubeInfo.Box.Find("Trigger").localScale = Vector3.one * 10;
                }
            }
        }
        /// <summary>
        /// Clears the board for a second chance: every cube at a level a new drop could have is
        /// removed, so at stage 6 levels 1 to 5 go, then play resumes.
        /// </summary>
        public void GameContinue()
        {
            for (int i = cubeList.Count - 1; i >= 0; i--)
            {
                if (cubeList[i].CubeInfo.level <= GamePoint.DropCount)
                {
                    Object.Destroy(cubeList[i].Prefab);
                    cubeList.Remove(cubeList[i]);
                }
            }
            setIsPause(false);
            bGameOver = false;
        }
        /// <summary>
        /// Destroys all cubes, goes back to stage 1 and saves it, then rebuilds textures and the
        /// locked cube in GameRestartDelay.
        /// </summary>
        public void GameRestart(){
            for (int i = 0; i < cubeList.Count; i++){
                Object.Destroy(cubeList[i].Prefab);
            }
            cubeList.Clear();
            setIsPause(false);
            bGameOver = false;
            GamePoint = new Point(1);
            Singleton<BattleModel>.Instance.SaveStage(1);  
            StartCoroutine(GameRestartDelay());
        }
        public IEnumerator GameRestartDelay()
        {
            // isReady makes GetNumberTexture also replace the waiting cube after the textures for
            // stage 1 exist.
            yield return StartCoroutine(GetNumberTexture(true));
            yield return new WaitForEndOfFrame();
            // The old locked cube still shows the previous stage's maximum, so it is replaced with
            // one for the new range.
            Object.Destroy(lockedCube.Prefab);
            RInstancePrefabLoader.Load(PathUtils.BattleCubeResourcePath, true, transform, (ok, go) =>
            {
                if(ok){
                    lockedCube = new Cube((GameObject)go, 1, 2);
                    lockedCube.Prefab.transform.parent = this.transform;
                    lockedCube.Prefab.transform.localPosition = cubeContain.transform.position + new Vector3(0, -8.75f, 3f);
                    lockedCube.Prefab.transform.eulerAngles = new Vector3(0, 0, 0);
                    lockedCube.Prefab.GetComponent<Rigidbody>().isKinematic = true;
                    lockedCube.Prefab.GetComponent<BattleCube>().freedom = false;
                    lockedCube.Prefab.transform.GetComponent<BattleCube>().SetCube(this, 4, GamePoint.NumberMax, GamePoint.NumberMin, true);
                    SetActiveCube(lockedCube.Prefab.transform, false);
                    RInstancePrefabLoader.Load(PathUtils.BattlePrefabResourcePath + "LockedCube", true, lockedCube.Prefab.transform, (ok2, go2) =>
                    {
                    });
                }
            });
            Singleton<BattleModel>.Instance.ResetData();
            localProgress = 0;
            gameState = GameState.Common;
        }
        /// <summary>
        /// Guarded so it runs once until GameContinue or GameRestart clears bGameOver. It closes an
        /// open red-packet window before opening the end screen.
        /// </summary>
        public void GameOver(){
            if(bGameOver == false){
                bGameOver = true;
                if(RedPacketManager.Instance.CheckRedPacketUIActive())
                {
                    RedPacketManager.Instance.CloseRedEnvelopeAction.Invoke();
                }
                UISignalManager.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
                {
                    UIName = UIDefine.Name.BattleEnd
                });
                gameState = GameState.GameOver;
            }
        }
        public IEnumerator ChangeContain(GameObject contain){
            yield return new WaitForSeconds(3);
        }
        /// <summary>
        /// Stores the skin index and applies it to every listed cube, the waiting cube and the
        /// locked cube. lockedCube must already have been created.
        /// </summary>
        public void ResetCubeSkin(int index)
        {
            CurrentSkinID = index;
            var file = PathUtils.GetBattleTexturePath("Image_Ball" + index);

            foreach (Cube cube in cubeList)
            {
                cube.Prefab.transform.GetComponent<BattleCube>().ResetCubeSkin(index);
            }
            if(readyCube != null)
            {
                readyCube.Value.Prefab.transform.GetComponent<BattleCube>().ResetCubeSkin(index);
            }
            lockedCube.Prefab.transform.GetComponent<BattleCube>().ResetCubeSkin(index);
        }
        /// <summary>
        /// Session phase. Only Common lets SavePrgress commit; Init and PointUpgrade hold progress
        /// back, and GameOver is set once by GameOver.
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
    }
}
