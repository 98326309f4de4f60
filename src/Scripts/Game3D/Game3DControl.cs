/*
 * Runs the 3D ball table scene. Start subscribes handlers to named events on the NResponder
 * singleton, and each handler spawns, casts, merges, bombs or removes balls under ballContainer
 * while copying their values and positions into BallModel.Instance.BallDatas for saving. A wait
 * ball sits at the launch spot until doCastBall pushes it, and a createball event 0.4 s later asks
 * for the next one. The use handlers can put a color or bomb ball in the wait ball's place, but
 * each refuses while either special ball exists. A coroutine checks the table about once a second,
 * saves it once balls come to rest and lowers the input cover. Level success runs a timed chain of
 * tweens that raises the camera, flips the table and moves to the next level before a new wait
 * ball appears.
 */
using System.Collections;
using System.Collections.Generic;
using com.bribevex;
using com.bribevex.ChannelSDK;
using com.bribevex.Common;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using com.bribevex.Context.Game.Ball;
using com.bribevex.Context.Game3D;
using com.bribevex.Context.Game3D.constants;
using com.bribevex.Context.Game3D.manager;
using com.bribevex.Context.Game3D.responder;
public class Game3DControl : MonoBehaviour
{
    /// <summary>
    /// doCastBall and the end of the level-up sequence raise this cover. SaveCurrentData lowers it
    /// after the settled table is saved, and gameSuccesshandler lowers it at once.
    /// </summary>
    public GameObject coverObject;
    public GameObject tableObject;
    public GameObject ballContainer;
    public GameObject tableContainer;
    public GameObject shadowContainer;
    public GameObject destParticalObject;
    /// <summary>
    /// One shared bomb effect, moved to each bomb's x and z and replayed, rather than spawned per
    /// bomb.
    /// </summary>
    public GameObject bombParticalObject;
    public GameObject paticalContainer;


    /// <summary>
    /// One shared effect each for red and star rewards; rewardBuff moves it above the rewarded ball
    /// and plays it again instead of making copies.
    /// </summary>
    public GameObject particalRed;
    public GameObject particalStar;
    public GameObject BGobiect;
    /// <summary>
    /// True once the table has been saved since balls last moved. SaveCurrentData sets it false
    /// whenever it sees motion, so the next still check saves and lowers the cover.
    /// </summary>
    bool haveSaveTable = true;

    private GameObject currentBall;
    private GameObject waitBall;
    private GameObject descBall;
    /// <summary>
    /// Ten-slot pool of merge effects, allocated in InitGame and filled lazily by getEffectObject.
    /// </summary>
    private GameObject[] particalObjectArr;
    private GameObject colorRandomBall;
    private GameObject bombBall;
    /// <summary>
    /// SetTableDatas does nothing until InitGame has rebuilt the saved balls, so early saves cannot
    /// overwrite stored data with a half-built table.
    /// </summary>
    private bool HaveInit = false;
    /// <summary>
    /// Last value passed to setBallKinematic, so a repeated call with the same value skips the
    /// loop.
    /// </summary>
    private bool IsBallKinematic = false;
    /// <summary>
    /// The ball doCastBall launches, whatever its type. waitBall tracks only the normal ball from
    /// createNewBall, while colorRandomBall and bombBall track the special ones.
    /// </summary>
    private GameObject currentWaitBall;
    private GameObject currentTable;
    private Coroutine dataSaveCoroutine;
    /// <summary>
    /// Counts one-second checks in which something was moving; every fifth such check forces a
    /// save.
    /// </summary>
    private int saveFlagCount = 0;
    private GameObject successBall = null;
    /// <summary>
    /// Captured before upCameraHandler or gameSuccesshandler move the camera; the level-up sequence
    /// tweens back to it.
    /// </summary>
    Vector3 oldCameraPos;
    /// <summary>
    /// Registers every handler first, so events sent from elsewhere reach this object. ExitGame
    /// later calls clearEventListener on the same responder.
    /// </summary>
    void Start()
    {
        PrefabPool3DManager.init();
        Singleton<NResponder>.Instance.addEventListener("initgame", InitGame);
        Singleton<NResponder>.Instance.addEventListener("exitgame", ExitGame);
        Singleton<NResponder>.Instance.addEventListener("castball", doCastBall);
        Singleton<NResponder>.Instance.addEventListener("createball", createBallhandler);
        Singleton<NResponder>.Instance.addEventListener("removeball", removeBallhandler);
        Singleton<NResponder>.Instance.addEventListener("gamesuccess", gameSuccesshandler);
        Singleton<NResponder>.Instance.addEventListener("restartgame", restartGameHandler);
        Singleton<NResponder>.Instance.addEventListener("cleartable", clearTableHandler);
        Singleton<NResponder>.Instance.addEventListener("usecolorball", useColorBallHandler);
        Singleton<NResponder>.Instance.addEventListener("usebombball", useBombBallHandler);
        Singleton<NResponder>.Instance.addEventListener("playbombball", playBombBallHandler);
        Singleton<NResponder>.Instance.addEventListener("upcamera", upCameraHandler);
        Singleton<NResponder>.Instance.addEventListener("updateskin", updateSkinHandler);
        Singleton<NResponder>.Instance.addEventListener("updatetable", updateTableHandler);
        Singleton<NResponder>.Instance.addEventListener("addbuff", addBuffHandler);
        Singleton<NResponder>.Instance.addEventListener("removebuff", removeBuffHandler);
        //强制屏幕倾斜为16:9
        float r = (float)Screen.height / (float)Screen.width;
        float standard = 16.0f / 9.0f;
        LogManager.Log("分辨率,screenr=" + r + ",r=" + standard);

        // Field of view is 405·h/(16·w), which is 25.3125 times the height/width ratio. That
        // equals exactly 45 at 16:9 and grows for taller screens: a 2:1 screen (r = 2.0) gets
        // 50.625. Screens wider than 16:9 keep 45.
        if (r >= standard)
        {
            Camera.main.GetComponent<Camera>().fieldOfView = 405.0f * Screen.height / (Screen.width * 16f);
        }
        else
        {
            Camera.main.GetComponent<Camera>().fieldOfView = 45.0f;
        }
        // Only a ratio within float tolerance of 16:9 gets a 62 degree downward tilt; every other
        // screen, taller or wider, gets 65.
        Camera.main.transform.rotation = Quaternion.Euler(new Vector3(Mathf.Approximately(r, standard) ? 62 : 65, 0, 0));
        // The handle is kept so ExitGame can stop the loop.
        this.dataSaveCoroutine = StartCoroutine(SaveCurrentData());
    }
    /// <summary>
    /// Runs for the life of the scene. deltaTime adds up frame times, and the check runs once it
    /// passes one second and then resets to zero, so checks happen about once a second rather than
    /// every frame.
    /// </summary>
    private IEnumerator SaveCurrentData()
    {
        float deltaTime = 0f;
        while (true)
        {
            deltaTime += Time.deltaTime;
            if (deltaTime > 1f)
            {
                bool bReady = false;
                // Any child of ballContainer moving faster than 0.1 counts as motion. The first
                // one found is enough, and it marks the table as unsaved.
                for (int i = 0; i < ballContainer.transform.childCount; i++)
                {
                    GameObject ball = ballContainer.transform.GetChild(i).gameObject;
                    if (ball.GetComponent<Rigidbody>().velocity.magnitude > 0.1f)
                    {
                        bReady = true;
                        haveSaveTable = false;
                        break;
                    }
                }
                // Balls have settled after moving: save once, then lower the cover that doCastBall
                // raised so input can go on.
                if (!bReady && !haveSaveTable)
                {
                    SetTableDatas();
                    haveSaveTable = true;
                    coverObject.SetActive(false);
                }
                else if (bReady)
                {
                    // While balls keep moving, a save still happens on the fifth moving check
                    // (saveFlagCount runs 1 to 5, and 5 > 4 fires), so long rolls are stored about
                    // every five seconds.
                    saveFlagCount++;
                    if (saveFlagCount > 4)
                    {
                        SetTableDatas();
                        saveFlagCount = 0;
                    }
                }
                deltaTime = 0;
            }
            yield return null;
        }
    }
    /// <summary>
    /// Order matters here. Model data, skin and table come first because createDescBall and
    /// createNewBall read currentBallSkin. The wait ball is made before createOldDatas rebuilds
    /// saved balls. HaveInit is set last, so the SetTableDatas call inside createNewBall is ignored
    /// until the saved table is back in place.
    /// </summary>
    void InitGame(ArrayList arr)
    {
        Game3DModelLocator.Instance.initData();
        particalObjectArr = new GameObject[10];
        Game3DModelLocator.Instance.resetBallSkin(BallModel.Instance.SelectBall, true);
        Game3DModelLocator.Instance.resetTableModel(BallModel.Instance.SelectTable);
        createDescBall();
        // With no saved balls at level 6, one saved entry of value 1 at (-2, 0.5, 3) is added and
        // the wait ball also gets value 1. createOldDatas then builds that entry, so the guide
        // starts with a matching pair.
        if (BallModel.Instance.BallDatas.Count <= 0 && Game3DModelLocator.Instance.level == 6)
        {
            //新手引导首数字
            BallData data = new BallData(1, -2.0f, 0.5f, 3.0f);
            BallModel.Instance.BallDatas.Add(data);
            createNewBall(1);
        }
        else
        {
            createNewBall();
        }
        createOldDatas();
        initGuide();
        HaveInit = true;
    }
    /// <summary>
    /// Stops the autosave loop before anything else, then clears the responder's listeners and
    /// resets the model data.
    /// </summary>
    void ExitGame(ArrayList arr)
    {
        if (dataSaveCoroutine != null)
        {
            StopCoroutine(dataSaveCoroutine);
        }
        Singleton<NResponder>.Instance.clearEventListener();
        Game3DModelLocator.Instance.ResetData();
    }
    /// <summary>
    /// Dispatches initguide with a leading code. The code is 2 when there is no normal wait ball or
    /// no matching ball on the table. Otherwise it is 1, followed by the closest cast ball with the
    /// wait ball's value and then the wait ball's BallControl.
    /// </summary>
    void initGuide()
    {
        ArrayList arr = new ArrayList();
        if (waitBall == null)
        {
            arr.Add(2);
            Singleton<NResponder>.Instance.dispatchEvent("initguide", arr);
            return;
        }
        BallControl cc = waitBall.GetComponent<BallControl>();
        if (cc == null || cc.ballType != BallType.normal)
        {
            arr.Add(2);
            Singleton<NResponder>.Instance.dispatchEvent("initguide", arr);
            return;
        }
        BallControl currentBall = null;
        // The starting 100 is never compared against the first match, because currentBall == null
        // accepts it. Distances are squared and are only compared with each other.
        float distance = 100;
        for (int i = 0; i < ballContainer.transform.childCount; i++)
        {
            GameObject target = ballContainer.transform.GetChild(i).gameObject;
            BallControl targetCC = target.GetComponent<BallControl>();
            if (!targetCC.isNewBall && targetCC.value == cc.value)
            {
                float d = (waitBall.transform.position - target.transform.position).sqrMagnitude;
                if (currentBall == null || d < distance)
                {
                    currentBall = targetCC;
                    distance = d;
                }
            }
        }
        if (currentBall != null)
        {
            arr.Add(1);
            arr.Add(currentBall);
            arr.Add(cc);
            Singleton<NResponder>.Instance.dispatchEvent("initguide", arr);
        }
        else
        {
            arr.Add(2);
            Singleton<NResponder>.Instance.dispatchEvent("initguide", arr);
        }
    }
    /// <summary>
    /// Swaps the waiting ball for a color ball at the launch position, and does nothing while a
    /// color or bomb ball already exists. The new ball gets a BallControl added at runtime, is
    /// kinematic until cast and is flagged new so table scans skip it. It becomes currentWaitBall,
    /// so doCastBall launches it.
    /// </summary>
    private void useColorBallHandler(ArrayList arr)
    {
        if (colorRandomBall != null || bombBall != null)
        {
            return;
        }
        colorRandomBall = PrefabPool3DManager.createPrefab(Game3DConfig.prefabRandomBallPath);
        if (colorRandomBall != null)
        {
            BallControl ballCC = colorRandomBall.AddComponent<BallControl>();
            colorRandomBall.transform.parent = ballContainer.transform;
            colorRandomBall.transform.position = Game3DModelLocator.Instance.getWaitBallPos(colorRandomBall);
            colorRandomBall.GetComponent<BallControl>().setShadowObj(PrefabPool3DManager.createPrefab(Game3DConfig.prefabShadowPath));
            colorRandomBall.GetComponent<BallControl>().shadowObj.transform.parent = shadowContainer.transform;
            if (colorRandomBall != null)
            {
                // The normal wait ball is destroyed so only the color ball sits at the launch
                // spot; createNewBall refuses to make another while colorRandomBall is set.
                deleteBall(waitBall);
            }
            colorRandomBall.GetComponent<Rigidbody>().isKinematic = true;
            ballCC.isNewBall = true;
            ballCC.ballType = BallType.color;
            Game3DModelLocator.Instance.waitBall = colorRandomBall;

            currentWaitBall = colorRandomBall;
        }
    }

    /// <summary>
    /// Same swap as useColorBallHandler, but with the bomb prefab, whose BallControl comes with it.
    /// addRedBuff also calls this with a null arr when the next ball should be a bomb.
    /// </summary>
    private void useBombBallHandler(ArrayList arr)
    {
        if (bombBall != null || colorRandomBall != null)
        {
            return;
        }
        bombBall = PrefabPool3DManager.createPrefab(Game3DConfig.prefabBombBallPath);
        if (bombBall != null)
        {
            BallControl ballCC = bombBall.GetComponent<BallControl>();
            bombBall.transform.parent = ballContainer.transform;
            bombBall.transform.position = Game3DModelLocator.Instance.getWaitBallPos(bombBall);
            bombBall.GetComponent<BallControl>().setShadowObj(PrefabPool3DManager.createPrefab(Game3DConfig.prefabShadowPath));
            bombBall.GetComponent<BallControl>().shadowObj.transform.parent = shadowContainer.transform;
            if (bombBall != null)
            {
                deleteBall(waitBall);
            }
            bombBall.GetComponent<Rigidbody>().isKinematic = true;
            ballCC.isNewBall = true;
            ballCC.ballType = BallType.bomb;
            Game3DModelLocator.Instance.waitBall = bombBall;
            currentWaitBall = bombBall;
        }
    }
    /// <summary>
    /// 播放炸弹动画
    /// </summary>
    /// <param name="arr"></param>
    private void playBombBallHandler(ArrayList arr)
    {
        LogManager.Log("播放炸弹特效");
        //------------球球通知炸弹闪现效果------------
        bombBall = arr[0] as GameObject;
        GameObject ballEffect = bombParticalObject;
        ballEffect.SetActive(true);
        ballEffect.transform.parent = paticalContainer.transform;
        // The shared bomb effect keeps its own height and takes the bomb's x and z.
        ballEffect.transform.position = new Vector3(bombBall.transform.position.x, ballEffect.transform.position.y, bombBall.transform.position.z);
        ballEffect.GetComponent<ParticleSystem>().Play();
        //------------球球通知炸弹闪现效果------------
        int levelFrom = Game3DModelLocator.Instance.numberTo - 2;
        LogManager.LogWarning("当前等级", Game3DModelLocator.Instance.level);
        LogManager.LogWarning("最小等级", Game3DModelLocator.Instance.numberFrom);
        LogManager.LogWarning("最大等级", Game3DModelLocator.Instance.numberTo);
        LogManager.LogWarning("判断等级", levelFrom);

        for (int i = 0; i < ballContainer.transform.childCount; i++)
        {
            GameObject ball = ballContainer.transform.GetChild(i).gameObject;
            BallControl cc = ball.GetComponent<BallControl>();
            if (!cc.isNewBall)
            {
                // Reach is a squared distance under 8, which is about 2.83 units.
                if ((bombBall.transform.position - ball.transform.position).sqrMagnitude < 8)
                {
                    if (cc.value >= levelFrom)
                    {
                        Rigidbody rigidbody = ball.GetComponent<Rigidbody>();
                        Vector3 moveVector = ball.transform.position - bombBall.transform.position;
                        // The force scales with the offset, so balls further out within the radius
                        // get a bigger push along the line from the bomb.
                        rigidbody.AddForce(moveVector * 700);
                        LogManager.LogWarning("蹦走", cc.value);
                    }
                    else
                    {
                        ballEffect = getEffectObject();
                        ballEffect.transform.parent = paticalContainer.transform;
                        ballEffect.transform.position = ball.transform.position;
                        ballEffect.GetComponent<ParticleSystem>().Play();
                        if (cc.buffType != BallBuffType.empty)
                        {
                            // A destroyed ball's buff is rewarded before deleteBall clears it.
                            rewardBuff(cc.buffType, ball);
                        }
                        deleteBall(ball);
                        // deleteBall detaches the ball at once, so the next child moves into index
                        // i; stepping back stops it from being skipped.
                        i--;
                        LogManager.LogWarning("炸碎", cc.value);
                    }
                }
            }
        }
        // The touched ball is destroyed only when its value is below levelFrom, and it gets no
        // buff reward here.
        GameObject targetball = arr[1] as GameObject;
        if (targetball != null && targetball.GetComponent<BallControl>().value < levelFrom)
        {
            ballEffect = getEffectObject();
            ballEffect.transform.parent = paticalContainer.transform;
            ballEffect.transform.position = targetball.transform.position;
            ballEffect.GetComponent<ParticleSystem>().Play();
            deleteBall(targetball);
        }
        rewardBuff((BallBuffType)arr[2], bombBall);
        // bombBall is cleared afterwards so the use handlers and createNewBall accept new balls
        // again.
        deleteBall(bombBall);
        bombBall = null;
    }
    /// <summary>
    /// Destroys every cast ball and keeps balls still flagged new, such as the wait ball. The index
    /// steps back after each removal because deleteBall detaches the child at once.
    /// </summary>
    void clearTableHandler(ArrayList arr)
    {
        for (int i = 0; i < ballContainer.transform.childCount; i++)
        {
            GameObject ball = ballContainer.transform.GetChild(i).gameObject;
            if (!ball.GetComponent<BallControl>().isNewBall)
            {
                deleteBall(ball);
                i--;
            }
        }
    }
    /// <summary>
    /// Saves 6 through SaveCurrentNum, resets model data and destroys every ball in the container
    /// plus the wait ball. It also clears the special-ball fields and isSuccess, since either would
    /// make createNewBall return early. The last SetTableDatas stores the new table.
    /// </summary>
    void restartGameHandler(ArrayList arr)
    {
        BallModel.Instance.SaveCurrentNum(6);
        Game3DModelLocator.Instance.initData();
        // Always removes child 0. Because deleteBall detaches it, childCount drops on each pass
        // and the loop ends once the container is empty.
        while (ballContainer.transform.childCount > 0)
        {
            GameObject ball = (GameObject)ballContainer.transform.GetChild(0).gameObject;
            deleteBall(ball);
        }
        deleteBall(waitBall);
        waitBall = null;
        colorRandomBall = null;
        bombBall = null;
        Game3DModelLocator.Instance.isSuccess = false;
        createDescBall();
        createNewBall();
		SetTableDatas();
    }
    /// <summary>
    /// Rebuilds the visible balls with the current skin. A normal wait ball keeps its value, and a
    /// color ball is left alone. The table is saved before clearTableHandler destroys the cast
    /// balls, so createOldDatas rebuilds them from positions taken just now.
    /// </summary>
    private void updateSkinHandler(ArrayList arr)
    {
        deleteBall(descBall);
        descBall = null;
        createDescBall();
        int defaultValue = 0;
        if (colorRandomBall == null && waitBall != null)
        {
            defaultValue = waitBall.GetComponent<BallControl>().value;
            deleteBall(waitBall);
            waitBall = null;
            createNewBall(defaultValue);
        }
        SetTableDatas();
        clearTableHandler(null);
        createOldDatas();
    }

    /// <summary>
    /// Replaces the table model with currentTableModel's prefab and loads the background material
    /// for the int in arr[0].
    /// </summary>
    private void updateTableHandler(ArrayList arr)
    {
        if (currentTable != null)
        {
            // Detached before Destroy so the table container no longer lists it for the rest of
            // this frame.
            currentTable.transform.parent = null;
            Destroy(currentTable);
        }
        currentTable = PrefabPool3DManager.createPrefab(Game3DModelLocator.Instance.currentTableModel.PrefabPath);
        currentTable.transform.parent = tableContainer.transform;
        Renderer r = BGobiect.GetComponent<Renderer>();
        int index = (int)arr[0];
        r.sharedMaterial = Resources.Load<Material>(Game3DConfig.getBGMaterialPath(index));
    }
    /// <summary>
    /// Spawns one ball per saved entry, with the current skin, its stored value and position, and a
    /// shadow. Sleep is called so the restored ball does not start out moving.
    /// </summary>
    void createOldDatas()
    {
        foreach (var data in BallModel.Instance.BallDatas)
        {
            GameObject oldBall = PrefabPool3DManager.createPrefab(Game3DModelLocator.Instance.currentBallSkin.PrefabPath);
            oldBall.transform.parent = ballContainer.transform;
            oldBall.GetComponent<BallControl>().setValue(data.Num, false);
            oldBall.GetComponent<Rigidbody>().Sleep();
            oldBall.transform.position = new Vector3(data.X, data.Y, data.Z);
            oldBall.GetComponent<BallControl>().setShadowObj(PrefabPool3DManager.createPrefab(Game3DConfig.prefabShadowPath));
            oldBall.GetComponent<BallControl>().shadowObj.transform.parent = shadowContainer.transform;
        }
    }
    /// <summary>
    /// Clears the given buff from every cast ball that carries it; empty is ignored.
    /// </summary>
    private void removeBuffHandler(ArrayList arr)
    {
        BallBuffType type = (BallBuffType)arr[0];
        if (type == BallBuffType.empty)
        {
            return;
        }
        for (int i = 0; i < ballContainer.transform.childCount; i++)
        {
            GameObject target = ballContainer.transform.GetChild(i).gameObject;
            BallControl cc = target.GetComponent<BallControl>();
            if (!cc.isNewBall && cc.buffType == type)
            {
                cc.setBuff(BallBuffType.empty);
            }
        }
    }
    /// <summary>
    /// arr[0] is the buff type. Star reads its target count from arr[1]. Red gets its count from
    /// the number of children: one per full 20, plus one. Example: 45 children give (45 - 5) / 20 +
    /// 1 = 3, and 0 children give 1. The count includes the wait ball.
    /// </summary>
    private void addBuffHandler(ArrayList arr)
    {
        BallBuffType type = (BallBuffType)arr[0];
        if (type == BallBuffType.empty)
        {
            return;
        }
        int total = ballContainer.transform.childCount;
        int setCount = 0;
        switch (type)
        {
            case BallBuffType.star:
                setCount = (int)arr[1];
                addStarBuff(setCount);
                break;
            case BallBuffType.red:
                setCount = (total - total % 20) / 20 + 1;
                addRedBuff(setCount);
                break;
        }
    }

    /// <summary>
    /// Tops stars up to count rather than adding count more. Existing stars on cast balls are
    /// counted first, then empty normal balls get stars in child order until the total reaches
    /// count. Example: count 3 with 1 star present adds at most 2.
    /// </summary>
    private void addStarBuff(int count)
    {
        //add count stars
        //检查场上有多少个star
        BallControl ballCc;
        int currentCount = 0;
        for (int i = 0; i < ballContainer.transform.childCount; i++)
        {
            GameObject target = ballContainer.transform.GetChild(i).gameObject;
            ballCc = target.GetComponent<BallControl>();
            if (!ballCc.isNewBall && ballCc.buffType == BallBuffType.star)
            {
                currentCount++;
            }
        }
        if (currentCount >= count)
        {
            return;
        }
        for (int i = 0; i < ballContainer.transform.childCount; i++)
        {
            GameObject target = ballContainer.transform.GetChild(i).gameObject;
            ballCc = target.GetComponent<BallControl>();
            if (!ballCc.isNewBall && ballCc.buffType == BallBuffType.empty && ballCc.ballType == BallType.normal)
            {
                ballCc.setBuff(BallBuffType.star);
                currentCount++;
                if (currentCount >= count)
                {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Makes at most one new red table ball per call, and only after two gates pass. The first gate
    /// is the red-packet flags on the model. The second is a cooldown since LastGetRedPacketTime of
    /// GetAppRedTime() scaled by 1000. Existing red balls, and color balls turned red here, count
    /// toward the target first.
    /// </summary>
    private void addRedBuff(int count)
    {
        if (BallModel.Instance.IsAllRedpcketHide || BallModel.Instance.IsNewHongbaonbi)
        {
            return;
        }

        if ((ManagerMediator.SystemTimeManager.ServerTime - BallModel.Instance.LastGetRedPacketTime) < (ConfigManager.AppInfoConfig.GetAppRedTime() * 1000))
        {
            return;
        }

        // The attempt time is stored as soon as the gates pass, even if no ball is changed
        // afterwards.
        BallModel.Instance.LastGetRedPacketBallTime = ManagerMediator.SystemTimeManager.ServerTime;
        //add count rebpackets
        //检查场上有多少个红包
        BallControl ballCc;
        int currentCount = 0;
        for (int i = 0; i < ballContainer.transform.childCount; i++)
        {
            GameObject target = ballContainer.transform.GetChild(i).gameObject;
            ballCc = target.GetComponent<BallControl>();
            if (!ballCc.isNewBall)
            {
                if (ballCc.buffType == BallBuffType.red)
                {
                    currentCount++;
                }
                else
                {
                    if (ballCc.ballType == BallType.color)//彩虹球也变红包球
                    {
                        ballCc.setBuff(BallBuffType.red);
                        currentCount++;
                    }
                }
            }
        }
        if (currentCount >= count)
        {
            return;
        }
        // When isBomb says the next ball should be a bomb, the bomb wait ball carries the red buff
        // instead of a table ball.
        if (Game3DModelLocator.Instance.isBomb(ballContainer.transform.childCount))
        {   //下一个为炸弹球

            this.useBombBallHandler(null);
            this.currentWaitBall.GetComponent<BallControl>().setBuff(BallBuffType.red);
            return;
        }
        // Among cast, normal, buff-free balls moving no faster than 0.5, this picks the one with
        // the lowest value. On a tie the earlier child is kept, because only a strictly lower
        // value replaces it.
        BallControl candidateToAddReadBuffBall = null;
        for (int i = 0; i < ballContainer.transform.childCount; i++)
        {
            GameObject target = ballContainer.transform.GetChild(i).gameObject;
            ballCc = target.GetComponent<BallControl>();
            if (!ballCc.isNewBall && ballCc.buffType == BallBuffType.red)
            {
                continue;
            }
            if (!ballCc.isNewBall && ballCc.buffType == BallBuffType.empty && ballCc.ballType == BallType.normal)
            {
                if (target.GetComponent<Rigidbody>().velocity.magnitude > 0.5f)
                {
                    //速度大于0.5不能做为候选
                    continue;
                }
                if (candidateToAddReadBuffBall == null)
                {
                    //取出候选节点
                    candidateToAddReadBuffBall = ballCc;
                }
                else
                {
                    //取出优先级更小的节点成为候选节点
                    if (candidateToAddReadBuffBall.value > ballCc.value)
                    {
                        candidateToAddReadBuffBall = ballCc;
                    }
                }
            }
        }
        if (candidateToAddReadBuffBall != null)
        {
            // The position and kinematic state are copied before deleteBall destroys the chosen
            // ball, so the replacement takes its exact place.
            Vector3 targetPosition = new Vector3(candidateToAddReadBuffBall.gameObject.transform.position.x,
                candidateToAddReadBuffBall.gameObject.transform.position.y,
                candidateToAddReadBuffBall.gameObject.transform.position.z);
            bool isKinematic = candidateToAddReadBuffBall.gameObject.GetComponent<Rigidbody>().isKinematic;
            deleteBall(candidateToAddReadBuffBall.gameObject);
            candidateToAddReadBuffBall = null;
            // The replacement is a color ball with a red buff, flagged as not new so scans and
            // saves treat it as a table ball.
            GameObject ball = PrefabPool3DManager.createPrefab(Game3DConfig.prefabRandomBallPath);
            ball.GetComponent<Rigidbody>().isKinematic = isKinematic;
            if (ball != null)
            {
                BallControl ballCC = ball.AddComponent<BallControl>();
                ball.transform.parent = ballContainer.transform;
                ball.transform.position = targetPosition;
                ball.GetComponent<BallControl>().setShadowObj(PrefabPool3DManager.createPrefab(Game3DConfig.prefabShadowPath));
                ball.GetComponent<BallControl>().shadowObj.transform.parent = shadowContainer.transform;
                ballCC.isNewBall = false;
                ballCC.setBuff(BallBuffType.red);
                ballCC.ballType = BallType.color;
            }
        }
    }

    /// <summary>
    /// Freezes or releases every cast ball; the wait ball is skipped and keeps its own state.
    /// </summary>
    void setBallKinematic(bool value)
    {
        if (value != IsBallKinematic)
        {
            for (int i = 0; i < ballContainer.transform.childCount; i++)
            {
                GameObject ball = ballContainer.transform.GetChild(i).gameObject;
                if (!ball.GetComponent<BallControl>().isNewBall)
                {
                    ball.GetComponent<Rigidbody>().isKinematic = value;
                }
            }
        }
        IsBallKinematic = value;
    }
    /// <summary>
    /// Reuses descBall when it exists, otherwise spawns one with the current skin. It is parented
    /// to this object rather than ballContainer, so container loops, saves and clears never see it.
    /// It is kinematic, sits at (0, 1.1, destPosZ) and shows the current level.
    /// </summary>
    void createDescBall()
    {
        if (descBall == null)
        {
            descBall = PrefabPool3DManager.createPrefab(Game3DModelLocator.Instance.currentBallSkin.PrefabPath);
        }
        if (descBall != null)
        {
            descBall.transform.parent = this.transform;
            descBall.transform.position = new Vector3(0, 1.1f, Game3DConfig.destPosZ);
            descBall.GetComponent<Rigidbody>().isKinematic = true;
            BallControl cc = descBall.GetComponent<BallControl>();
            cc.setValue(Game3DModelLocator.Instance.level, true);
            cc.IsDescBall = true;
        }
    }
    /// <summary>
    /// Spawns the normal wait ball unless one exists, the level-up sequence is running, or a color
    /// or bomb ball is waiting. It starts 1.5 units below the launch position and tweens up over
    /// 0.1 s, staying kinematic until cast. Its value is defaultvalue when positive, otherwise
    /// getNewValue.
    /// </summary>
    void createNewBall(int defaultvalue = 0)
    {
        if (waitBall != null || Game3DModelLocator.Instance.isSuccess)
        {
            return;
        }
        if (colorRandomBall != null || bombBall != null)
        {
            return;
        }
        waitBall = PrefabPool3DManager.createPrefab(Game3DModelLocator.Instance.currentBallSkin.PrefabPath);

        if (waitBall != null)
        {
            waitBall.transform.parent = ballContainer.transform;
            Vector3 targetPos = Game3DModelLocator.Instance.getWaitBallPos(waitBall);
            waitBall.transform.position = new Vector3(targetPos.x, targetPos.y - 1.5f, targetPos.z);
            BallControl ballCc = waitBall.GetComponent<BallControl>();//初始化属性
            ballCc.reset();
            waitBall.GetComponent<Rigidbody>().isKinematic = true;
            if (defaultvalue > 0)
            {
                ballCc.setValue(defaultvalue, true);
            }
            else
            {
                ballCc.setValue(Game3DModelLocator.Instance.getNewValue(), true);
            }
            ballCc.setShadowObj(PrefabPool3DManager.createPrefab(Game3DConfig.prefabShadowPath));
            ballCc.shadowObj.transform.parent = shadowContainer.transform;
            Game3DModelLocator.Instance.waitBall = waitBall;
            currentWaitBall = waitBall;
            waitBall.transform.DOMove(targetPos, 0.1f);
        }
		// Runs even if the prefab did not spawn; SetTableDatas itself returns early before init or
		// during success.
		SetTableDatas();
    }
	/// <summary>
	/// Rewrites BallDatas from the cast balls under ballContainer and saves it; new balls such as
	/// the wait ball are left out. It is skipped before InitGame finishes and while isSuccess is
	/// set, because the level-up sequence moves balls with tweens.
	/// </summary>
	void SetTableDatas()
    {
        if (!HaveInit)
        {
            return;
        }
        if (Game3DModelLocator.Instance.isSuccess)
        {
            return;
        }
        if (BallModel.Instance.BallDatas == null)
        {
            BallModel.Instance.BallDatas = new List<BallData>();
        }
        while (BallModel.Instance.BallDatas.Count > ballContainer.transform.childCount)//始终让Vo里的数量==ballContainer的子个数
        {
            BallModel.Instance.BallDatas.Remove(BallModel.Instance.BallDatas[0]);
        }
        // After clearing, each cast ball is appended in child order, so the saved list holds one
        // entry per cast ball.
        BallModel.Instance.BallDatas.Clear();
        for (int i = 0; i < ballContainer.transform.childCount; i++)
        {
            GameObject ball = ballContainer.transform.GetChild(i).gameObject;
            BallControl cc = ball.GetComponent<BallControl>();
            if (!cc.isNewBall)
            {
                Rigidbody rigidbody = ball.GetComponent<Rigidbody>();
                // Saving also releases any frozen cast ball, so balls made kinematic elsewhere
                // return to physics after every save.
                if (rigidbody.isKinematic)
                {
                    rigidbody.isKinematic = false;
                }
                if (i < BallModel.Instance.BallDatas.Count)//有的话就更新
                {
                    BallModel.Instance.BallDatas[i].Num = cc.value;
                    BallModel.Instance.BallDatas[i].X = ball.transform.position.x;
                    BallModel.Instance.BallDatas[i].Y = ball.transform.position.y;
                    BallModel.Instance.BallDatas[i].Z = ball.transform.position.z;
                }
                else
                {//没有的话就新增
                    BallModel.Instance.BallDatas.Add(
                        new BallData(cc.value, ball.transform.position.x,
                        ball.transform.position.y,
                        ball.transform.position.z));
                }

            }
        }
        BallModel.Instance.SaveBallData();
    }
    /// <summary>
    /// Launches currentWaitBall with a force of arr[0] times 1500. It raises the cover until
    /// SaveCurrentData sees the table settle, and marks the ball as moving and no longer new so
    /// scans and saves include it. Every wait-ball reference is cleared, which lets createNewBall
    /// run when the createball event arrives 0.4 s later.
    /// </summary>
    void doCastBall(ArrayList arr)
    {
        if (currentWaitBall == null)
        {//提前发射，还没出球
            return;
        }
        coverObject.SetActive(true);
        Game3DModelLocator.Instance.ClickCount = 0;
        currentBall = currentWaitBall;
        Rigidbody rigidbody = currentBall.GetComponent<Rigidbody>();
        Vector3 v = (Vector3)arr[0];
        rigidbody.isKinematic = false;
        rigidbody.AddForce(v * 1500);
        BallControl cc = currentBall.GetComponent<BallControl>();
        cc.haveColid = true;
        cc.isMoving = true;
        cc.isNewBall = false;
        currentWaitBall = null;
        waitBall = null;
        Game3DModelLocator.Instance.waitBall = null;
        colorRandomBall = null;
        bombBall = null;
        // Cast balls frozen by setBallKinematic(true) are released so the launched ball can hit
        // them.
        if (IsBallKinematic)
        {
            setBallKinematic(false);
        }
        StartCoroutine(DelayCall());
    }
    IEnumerator DelayCall()
    {
        yield return new WaitForSeconds(0.4f);
        Singleton<NResponder>.Instance.dispatchEvent("createball", null);
    }
    void createBallhandler(ArrayList arr)
    {
        createNewBall();
    }


    /// <summary>
    /// Returns the first pooled effect that is not playing, or spawns one into the first empty
    /// slot. When all ten slots are busy it spawns an extra effect that is not stored and so is
    /// never reused.
    /// </summary>
    private GameObject getEffectObject()
    {
        for (int i = 0; i < particalObjectArr.Length; i++)
        {
            GameObject eff = particalObjectArr[i];

            if (eff != null)
            {
                if (!eff.GetComponent<ParticleSystem>().isPlaying)
                {
                    return eff;
                }
            }
            else
            {
                eff = PrefabPool3DManager.createPrefab(Game3DConfig.prefabCombineEffectPath);
                particalObjectArr[i] = eff;
                return eff;
            }
        }
        GameObject ball = PrefabPool3DManager.createPrefab(Game3DConfig.prefabCombineEffectPath);
        return ball;
    }
    /// <summary>
    /// 球碰撞区域销毁事件
    /// </summary>
    /// <param name="arr"></param>
    void removeBallhandler(ArrayList arr)
    {
        if (arr.Count > 0)
        {
            AllSDKManager.Vibrate();
            GameObject ball = (GameObject)arr[0];
            Vector3 combinePosition = (Vector3)arr[1];
            rewardBuff((BallBuffType)arr[2], ball);
            rewardBuff((BallBuffType)arr[3], ball);
            GameObject effect = getEffectObject();
            effect.transform.parent = paticalContainer.transform;
            effect.transform.position = combinePosition;
            effect.GetComponent<ParticleSystem>().Play();
            // Detaching here keeps this ball out of the save that createBallhandler can trigger
            // below, before deleteBall runs.
            ball.transform.parent = null;
            Game3DModelLocator.Instance.addOneClick();
            BallControl cc = ball.GetComponent<BallControl>();
            if (cc.ballType == BallType.color)
            {
                colorRandomBall = null;
            }
            // If the removed ball was the unlaunched wait ball, the wait slots are cleared and a
            // replacement is made at once instead of waiting for a cast.
            if (cc.isNewBall)
            {
                waitBall = null;
                currentWaitBall = null;
                Game3DModelLocator.Instance.waitBall = null;
                createBallhandler(null);
            }
            deleteBall(ball);
			SetTableDatas();
        }
    }
    /// <summary>
    /// Red plays the red effect 1.1 above the ball and shows the red packet 1.2 s later. Star plays
    /// the star effect 2 above the ball, calls AddItem(1, 20) on the model and plays a sound. Empty
    /// does nothing.
    /// </summary>
    private void rewardBuff(BallBuffType type, GameObject ballobj)
    {
        if (BallBuffType.empty == type)
        {
            return;
        }
        if (BallBuffType.red == type)
        {
            particalRed.SetActive(true);
            particalRed.transform.position = new Vector3(ballobj.transform.position.x, ballobj.transform.position.y
             + 1.1f, ballobj.transform.position.z);
            particalRed.GetComponent<ParticleSystem>().Play();
            StartCoroutine(DelayCallRewardBuff(type));
        }
        else if (BallBuffType.star == type)
        {
            particalStar.SetActive(true);
            particalStar.transform.position = new Vector3(ballobj.transform.position.x, ballobj.transform.position.y
            + 2f, ballobj.transform.position.z);
            particalStar.GetComponent<ParticleSystem>().Play();
            BallModel.Instance.AddItem(1, 20);
            ManagerMediator.AudioManager.PlayAudio(AudioId.GoldBoom);
        }
    }
    IEnumerator DelayCallRewardBuff(BallBuffType type)
    {
        yield return new WaitForSeconds(1.2f);
        if (type == BallBuffType.red)
        {
            BallModel.Instance.ShowRedPacketOnBall();
        }
    }

    /// <summary>
    /// Starts the level-up sequence only once, since isSuccess blocks repeats, new wait balls and
    /// saves until DelayCallNextLevel clears it. The success ball in arr[0] is frozen and tweened
    /// to (0, 7, destPosZ) over 1.5 s while the camera backs off 8 units. The camera's previous
    /// position is kept for the return.
    /// </summary>
    void gameSuccesshandler(ArrayList arr)
    {
        if (arr.Count > 0 && !Game3DModelLocator.Instance.isSuccess)
        {
            Game3DModelLocator.Instance.isSuccess = true;
            BallSignalManager.Instance.ViewSignalManager.BallSetPanelStateSignal.Dispatch(false);
            coverObject.SetActive(false);
            if (waitBall)
            {
                deleteBall(waitBall);
                waitBall = null;
            }
            successBall = (GameObject)arr[0];
            LogManager.Log("游戏成功", successBall);
            successBall.GetComponent<Rigidbody>().isKinematic = true;
            successBall.transform.DOMove(new Vector3(0, 7f, Game3DConfig.destPosZ), 1.5f);
            oldCameraPos = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, Camera.main.transform.position.z);
            Camera.main.transform.DOMove(getCameraDistancePos(8), 1.0f);
            descBall.SetActive(false);
            StartCoroutine(DelayCallNextLevel());
        }
    }
    void upCameraHandler(ArrayList arr)
    {
        // arr[0] must be a boxed float. The camera tweens to the raised spot over 0.5 s, and its
        // previous position is kept in oldCameraPos.
        float distance = (float)arr[0];
        Vector3 newCameraPos = getCameraDistancePos(distance);

        oldCameraPos = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, Camera.main.transform.position.z);

        Camera.main.transform.DOMove(newCameraPos, 0.5f);
    }
    /// <summary>
    /// Moves the camera along the line through the table and the camera so that its height rises by
    /// the distance. Example: camera (0, 10, -10), table at the origin, distance 8 give perY 0 and
    /// perZ -1, so the result is (0, 18, -18). Camera and table must differ in height, since both
    /// ratios divide by that difference.
    /// </summary>
    Vector3 getCameraDistancePos(float disatnce)
    {
        Vector3 stndLookPos = tableObject.transform.position;//球桌位置
        Vector3 cameraPos = Camera.main.transform.position;//摄像机位置

        float disatnceY = cameraPos.y + disatnce;
        float perY = (cameraPos.x - stndLookPos.x) / (cameraPos.y - stndLookPos.y);
        float perZ = (cameraPos.z - stndLookPos.z) / (cameraPos.y - stndLookPos.y);
        float newX = cameraPos.x + perY * disatnce;
        float newZ = cameraPos.z + perZ * disatnce;
        return new Vector3(newX, disatnceY, newZ);
    }
    /// <summary>
    /// The waits add up to 7.2 s before the cover returns. The success ball sinks into the display
    /// spot, the table bounces while balls fly up, the table flips, the level advances and the
    /// balls drop. The camera tweens back, and after 3 s control and a wait ball return.
    /// </summary>
    IEnumerator DelayCallNextLevel()
    {
        yield return new WaitForSeconds(1.2f);
        Vector3 cubeDistancePos = new Vector3(0, -1f, Game3DConfig.destPosZ);
        successBall.transform.DOMove(cubeDistancePos, 0.6f);
        ManagerMediator.AudioManager.PlayAudio(AudioId.BallLevelUp);
        yield return new WaitForSeconds(0.15f);
        destParticalObject.SetActive(true);
        destParticalObject.GetComponent<ParticleSystem>().Play();
        AllSDKManager.Vibrate();
        yield return new WaitForSeconds(0.6f);
        deleteBall(successBall);
        // Shadows are parented to the table so they ride its 2-unit bounce; afterwards they go
        // back to this object and stay hidden while the table flips.
        shadowContainer.transform.parent = tableObject.transform;
        tableObject.transform.DOMove(new Vector3(0, 2, 0), 0.2f);
        yield return new WaitForSeconds(0.15f);
        tableObject.transform.DOMove(new Vector3(0, 0, 0), 0.3f);
        ballFlyTop();
        ManagerMediator.AudioManager.PlayAudio(AudioId.Table);
        yield return new WaitForSeconds(0.5f);
        shadowContainer.transform.parent = this.transform;
        shadowContainer.SetActive(false);
        // Reads the z component of the rotation quaternion. When it is 0 the table turns to 180
        // degrees about z, otherwise back to 0, so each level flips it.
        int x = tableObject.transform.rotation.z == 0 ? 180 : 0;
        tableObject.transform.DORotate(new Vector3(0, 0, x), 0.5f);//0.5
        yield return new WaitForSeconds(0.6f);
        shadowContainer.SetActive(true);
        // The level advances while balls are still frozen up high; ballFlyDown then lets them drop
        // onto the flipped table.
        gotoNextLevel();
        ballFlyDown();
        Camera.main.transform.DOMove(oldCameraPos, 1);
        yield return new WaitForSeconds(3f);
        // isSuccess must be false before createNewBall below, which otherwise returns at once.
        Game3DModelLocator.Instance.isSuccess = false;
        BallSignalManager.Instance.ViewSignalManager.BallSetPanelStateSignal.Dispatch(true);
        BallModel.Instance.IsSuccess = false;
        // Progress is incremented on the model and the new value is saved.
        BallModel.Instance.SavePrgress(++BallModel.Instance.Progress);
        if (waitBall)
        {
            waitBall.SetActive(true);
        }
        else
        {
            createNewBall();
        }
        yield return new WaitForSeconds(1f);
        coverObject.SetActive(true);
    }
    /// <summary>
    /// Lifts each cast ball over 0.4 s to a height from 10 to 14 and freezes it. The height uses
    /// integer math: Random.Range(0, 100) gives 0 to 99, so 5 * r / 100 is 0 to 4. For example, r
    /// 37 gives 185 / 100 = 1 and a height of 11.
    /// </summary>
    void ballFlyTop()
    {
        for (int i = 0; i < ballContainer.transform.childCount; i++)
        {
            GameObject ball = ballContainer.transform.GetChild(i).gameObject;
            if (!ball.GetComponent<BallControl>().isNewBall)
            {
                float y = 10f + 5 * Random.Range(0, 100) / 100;
                ball.transform.DOMove(new Vector3(ball.transform.position.x, y, ball.transform.position.z), 0.4f);
                ball.GetComponent<Rigidbody>().isKinematic = true;
            }
        }
    }
    void ballFlyDown()
    {
        for (int i = 0; i < ballContainer.transform.childCount; i++)
        {
            GameObject ball = ballContainer.transform.GetChild(i).gameObject;
            if (!ball.GetComponent<BallControl>().isNewBall)
            {
                ball.GetComponent<Rigidbody>().isKinematic = false;
            }
        }
    }
    /// <summary>
    /// Saves and sets level + 1, reports it and updates the display ball. Every normal ball below
    /// the new numberFrom is raised to numberFrom, and other normal balls get setValue with their
    /// own value. Unlike most loops here, this one also covers new balls.
    /// </summary>
    void gotoNextLevel()
    {
        BallModel.Instance.SaveCurrentNum(Game3DModelLocator.Instance.level + 1);
        NewerRedCoinMessage.Instance.SendLevelUp();
        Game3DModelLocator.Instance.setLevel(Game3DModelLocator.Instance.level + 1);
        AllSDKManager.DataReport(@"level", Game3DModelLocator.Instance.level.ToString());
        descBall.SetActive(true);
        descBall.GetComponent<BallControl>().setValue(Game3DModelLocator.Instance.level, true);
        descBall.transform.parent = this.transform;

        for (int i = 0; i < ballContainer.transform.childCount; i++)
        {
            BallControl cc = ballContainer.transform.GetChild(i).gameObject.GetComponent<BallControl>();
            if (cc.ballType == BallType.normal)
            {//等级提升id小于最小id 则id=minid
                if (cc.value < Game3DModelLocator.Instance.numberFrom)
                {
                    cc.setValue(Game3DModelLocator.Instance.numberFrom, false);
                }
                else
                {
                    cc.setValue(cc.value, false);
                }
            }
        }
    }
    /// <summary>
    /// A null ball is ignored. The shadow is destroyed and any buff is cleared through setBuff
    /// before the ball goes. Detaching matters because Destroy only takes effect at the end of the
    /// frame, so loops that step an index back or wait for childCount to drop would otherwise still
    /// see the dying ball.
    /// </summary>
    void deleteBall(GameObject ball)
    {
        if (ball == null)
        {
            return;
        }
        BallControl cc = ball.GetComponent<BallControl>();
        if (cc.shadowObj)
        {
            Destroy(cc.shadowObj);
            cc.shadowObj = null;
        }
        if (cc.buffType != BallBuffType.empty)
        {
            cc.setBuff(BallBuffType.empty);
        }
        ball.transform.parent = null;
        Destroy(ball);
    }
    // Update is called once per frame
    void Update()
    {

    }

}
