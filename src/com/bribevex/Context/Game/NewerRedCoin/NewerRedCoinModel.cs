/*
 * Keeps the red coin feature's player state and helpers in one singleton. Init loads BaseInfo from
 * PlayerPrefs JSON, or makes a fresh one, then builds the wallet rows and reward lists and loads
 * the guide. Each BaseInfo setter writes it back to PlayerPrefs, and the free and video count
 * setters also dispatch a red dot refresh. Login values such as player ID and tokens live in
 * separate PlayerPrefsSystem keys. Red dot checks read playerInfo and table data, while the ad
 * helpers drive native, interstitial and rewarded video ads through the channel SDK, sharing the
 * _isNeedShowNative flag and the _nativeBg object.
 */
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.Context.Game.Ball;
using com.bribevex.Context.Game.Battle;
using com.bribevex.Context.Game.Brick;
using com.bribevex.Context.UI;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.NewerRedCoin
{
    public class NewerRedCoinModel : Singleton<NewerRedCoinModel>,IModelSingleton
    {
        /// <summary>
        /// Server-side player data. The red dot checks below read its taskList, intData,
        /// intListData and longData, and expect it to be set before they run.
        /// </summary>
        public BallPlayerInfo playerInfo;
        /// <summary>
        /// Local copy of BaseInfo, stored as JSON under the BASE_INFO PlayerPrefs key by SaveData
        /// and also uploaded by SaveBaseInfo.
        /// </summary>
        public BaseInfo baseInfo;
        /// <summary>
        /// Filled by LoadWalletCashData with only the PiggyBankLevel rows whose money is not zero.
        /// </summary>
        public List<TableTemplatePiggyBankLevel> walletCashData;
        /// <summary>
        /// When this is at least 0.3, GetTiXianRedDotState lights the dot without checking anything
        /// else.
        /// </summary>
        public float LingHuaMoney;
        public int curChargeID;
        public int curSelectIndex;
        public List<int> freeRecRedMoneyList;
        public List<int> videoRecRedMoneyList;
        public int curTiXianTabType;
        public int curWalletTiXianType;
        public int signState = 7;

        public float curTime;
        public float curOnlineTime;
        public bool isTenSign = true;
        public bool isSevenSign = true;
        public List<BallPlayerInfo.RedCoinRecord> redCoinRecrodArray = new List<BallPlayerInfo.RedCoinRecord>();
        public bool isCanStartFire = true;
        public bool isWorkTimeCountDown = true;
        public bool isShowRedCoinView = true;

        /// <summary>
        /// These cache the last value read by the matching Get method. Each Get refreshes its field
        /// from PlayerPrefsSystem, so the fields are not the source of truth.
        /// </summary>
        private int firstLoginState;
        private int isShowRedView;
        private int isNeedInit;
        private string playerID;
        private string openId;
        private string accessToken;
        private string avatar;
        private string nickName;

        public enum CashOutType
        {
            SIGN_IN,    //签到
            APPOINTMENT,    //预约
            EVERYDAY,   //每日
            PIGGY_BANK, //纸币
            NORMAL,     //正常
            Zhao_Shang, //招商
            EMPTY,      //空
            LINGHUAQIAN,    //零花钱
            REDMONEY    //红包金币
        }

        public enum ItemType
        {
            EMPTY,  //空
            GOLD,   //金币
            REDPACKET,  //红包
            FREETANK,
            RED_PACK_CHIP,//红包碎片
            PHONE_CHIP    //手机碎片
        }

        public enum TaskType
        {
            Default,
            RECEIVE_VIDEO_MONEY, //视频提取红包
            DO_WORK,     //打工观看视频次数
            PASS_LEVEL,     //累计过关次数
            USE_PROP        //累计使用道具次数
        }

        public enum VideoType
        {
            TASK,
            PAPER_MONEY_VIDEO,
            PAPER_MONEY_FREE_VIDEO,
            NORMAL,
            VIDEO_BUTTON,
            SIGN,
            MOTIVATION_VIDEO,
            SIGN_VIDEO,
            WORK_ADD_TIME,
        }


        /// <summary>
        /// Used when no saved data exists. freeRedCoinNum is set to 5 here as well as by the field
        /// initializer in BaseInfo.
        /// </summary>
        private void InitBaseInfo()
        {
            baseInfo = new BaseInfo();
            baseInfo.freeRedCoinNum = 5;
        }

        void LoadData()
        {
            // The literal "null" is the default when the key is absent, so it marks a first run
            // and leads to a fresh BaseInfo.
            string jsonContent = PlayerPrefs.GetString("BASE_INFO", "null");
            if (jsonContent == "null")
            {
                InitBaseInfo();
            }else
            {
                // If the JSON fails to parse, the error is only written to the console and
                // baseInfo is left unchanged.
                try
                {
                    baseInfo = JsonUtility.FromJson<BaseInfo>(jsonContent);
                }
                catch (System.Exception err)
                {
                    System.Console.WriteLine(err);
                }
            }
            // Table and guide loading run on both paths, after baseInfo is settled.
            LoadWalletCashData();
            LoadRandomMoneyData();
            Singleton<GuideManager>.Instance.LoadGuide();
        }

        public void MessageInit()
        {
            NewerRedCoinMessage.Instance.Init();
        }

        /// <summary>
        /// Stamps lastRecFreeRedTime with the server time first so the uploaded JSON carries it. It
        /// then sends the JSON through NewerRedCoinMessage and stores it locally.
        /// </summary>
        public void SaveBaseInfo()
        {
            // This call already saves locally once; SaveData at the end saves again after the
            // upload is sent.
            SetLastFreeRecRedTime(ManagerMediator.SystemTimeManager.ServerTime);
            string jsonContent = JsonUtility.ToJson(baseInfo);
            NewerRedCoinMessage.Instance.SendClientData(jsonContent);
            SaveData();
        }

        private void SaveData()
        {
            string jsonContent = JsonUtility.ToJson(baseInfo);
            PlayerPrefs.SetString("BASE_INFO", jsonContent);
        }

        /// <summary>
        /// Adds the brick and battle stages to the ball count and subtracts 8; for example 3 + 3 +
        /// 2 - 8 gives 0.
        /// </summary>
        public int GetGrade()
        {
            int grade = Singleton<BrickModel>.Instance.Stage + Singleton<BattleModel>.Instance.Stage + Singleton<BallModel>.Instance.CurrentNum - 8;
            return grade;
        }

        public int GetFreeRecRedNum()
        {
            return baseInfo.freeRedCoinNum;
        }
        
        /// <summary>
        /// Each setter that changes freeRedCoinNum or videoRedCoinNum dispatches its red dot
        /// refresh signal before saving. Listeners read the new in-memory value, and storage is
        /// updated right after.
        /// </summary>
        public void SetFreeRecRedNum(int _num)
        {
            baseInfo.freeRedCoinNum = _num;
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshFreeRedDotSignal.Dispatch();
            SaveData();
        }

        public void AddFreeRecRedNum(int _num)
        {
            baseInfo.freeRedCoinNum += _num;
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshFreeRedDotSignal.Dispatch();
            SaveData();
        }

        public int GetVideoRecRedNum()
        {
            return baseInfo.videoRedCoinNum;
        }

        public void SetVideoRecRedNum(int _num)
        {
            baseInfo.videoRedCoinNum = _num;
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshVideoRedDotSignal.Dispatch();
            SaveData();
        }
        
        public void AddVideoRecRedNum(int _num)
        {
            baseInfo.videoRedCoinNum += _num;
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshVideoRedDotSignal.Dispatch();
            SaveData();
        }

        public int GetVideoRecCount()
        {
            return baseInfo.videoRecCount;
        }

        /// <summary>
        /// The counter and time setters from here on change baseInfo and save at once, but send no
        /// signal.
        /// </summary>
        public void AddVideoRecCount(int _num)
        {
            baseInfo.videoRecCount += _num;
            SaveData();
        }

        public int GetVideoCloseCount()
        {
            return baseInfo.videoCloseCount;
        }

        public void AddVideoCloseCount(int _num)
        {
            baseInfo.videoCloseCount += _num;
            SaveData();
        }


        public void SetLastFreeRecRedTime(long _time)
        {
            baseInfo.lastRecFreeRedTime = _time;
            SaveData();
        }

        public void ReSetOnlineTime()
        {
            baseInfo.onlineTime = 0;
            SaveData();
        }

        /// <summary>
        /// Only bumps the in-memory value. It reaches PlayerPrefs with the next call that runs
        /// SaveData, which writes all of baseInfo.
        /// </summary>
        public void AddOnlineTime()
        {
            baseInfo.onlineTime++;
        }

        public long GetOnlineTime()
        {
            return baseInfo.onlineTime;
        }
        
        public void SetWalletTenVideoTime(long _time)
        {
            baseInfo.walletTenVideoTime = _time;
            SaveData();
        }

        public long GetWalletTenVideoTime()
        {
            return baseInfo.walletTenVideoTime;
        }

        /// <summary>
        /// Each Get accessor in this group reads its own PlayerPrefsSystem key. When the key is
        /// missing, it writes the default (an empty string or 0) so the key exists from then on,
        /// and returns that default.
        /// </summary>
        public string GetPlayerID()
        {
            if (Singleton<PlayerPrefsSystem>.Instance.HasPref("playerID"))
            {
                playerID = Singleton<PlayerPrefsSystem>.Instance.GetString("playerID");
            }
            else
            {
                playerID = "";
                Singleton<PlayerPrefsSystem>.Instance.SetString("playerID", playerID);
            }
            return playerID;
        }

        /// <summary>
        /// The setters write straight to PlayerPrefsSystem without touching the cached field, which
        /// is refreshed on the next Get.
        /// </summary>
        public void SetPlayerID(string _playerID)
        {
            Singleton<PlayerPrefsSystem>.Instance.SetString("playerID", _playerID);
        }

        public string GetAccessToken()
        {
            if (Singleton<PlayerPrefsSystem>.Instance.HasPref("accessToken"))
            {
                accessToken = Singleton<PlayerPrefsSystem>.Instance.GetString("accessToken");
            }
            else
            {
                accessToken = "";
                Singleton<PlayerPrefsSystem>.Instance.SetString("accessToken", accessToken);
            }
            return accessToken;
        }

        public void SetAccessToken(string _accessToken)
        {
            Singleton<PlayerPrefsSystem>.Instance.SetString("accessToken", _accessToken);
        }

        public int GetFirstLoginState()
        {
            if (Singleton<PlayerPrefsSystem>.Instance.HasPref("firstLoginState"))
            {
                firstLoginState = Singleton<PlayerPrefsSystem>.Instance.GetInt("firstLoginState");
            }
            else
            {
                firstLoginState = 0;
                Singleton<PlayerPrefsSystem>.Instance.SetInt("firstLoginState",firstLoginState);
            }
            return firstLoginState;
        }
        public void SetFirstLoginState(int _firstLoginState)
        {
            Singleton<PlayerPrefsSystem>.Instance.SetInt("firstLoginState",_firstLoginState);
        }
        public int GetIsNeetInit()
        {
            if (Singleton<PlayerPrefsSystem>.Instance.HasPref("isNeedInit"))
            {
                isNeedInit = Singleton<PlayerPrefsSystem>.Instance.GetInt("isNeedInit");
            }
            else
            {
                isNeedInit = 0;
                Singleton<PlayerPrefsSystem>.Instance.SetInt("isNeedInit",isNeedInit);
            }
            return isNeedInit;
        }
        public void SetIsNeedInit(int _isNeedInit)
        {
            Singleton<PlayerPrefsSystem>.Instance.SetInt("isNeedInit",_isNeedInit);
        }
        public string GetOpenId()
        {
            if (Singleton<PlayerPrefsSystem>.Instance.HasPref("openId"))
            {
                openId = Singleton<PlayerPrefsSystem>.Instance.GetString("openId");
            }
            else
            {
                openId = "";
                Singleton<PlayerPrefsSystem>.Instance.SetString("openId", openId);
            }
            return openId;
        }
        public void SetOpenId(string _openId)
        {
            Singleton<PlayerPrefsSystem>.Instance.SetString("openId", _openId);
        }

        public string GetAvater()
        {
            if (Singleton<PlayerPrefsSystem>.Instance.HasPref("avatar"))
            {
                avatar = Singleton<PlayerPrefsSystem>.Instance.GetString("avatar");
            }
            else
            {
                avatar = "";
                Singleton<PlayerPrefsSystem>.Instance.SetString("avatar", avatar);
            }
            return avatar;
        }
        public void SetAvatar(string _avatar)
        {
            Singleton<PlayerPrefsSystem>.Instance.SetString("avatar", _avatar);
        }
        public string GetNickName()
        {
            if (Singleton<PlayerPrefsSystem>.Instance.HasPref("nickName"))
            {
                nickName = Singleton<PlayerPrefsSystem>.Instance.GetString("nickName");
            }
            else
            {
                nickName = "";
                Singleton<PlayerPrefsSystem>.Instance.SetString("nickName", nickName);
            }
            return nickName;
        }
        public void SetNickName(string _nickName)
        {
            Singleton<PlayerPrefsSystem>.Instance.SetString("nickName", _nickName);
        }
        public int GetIsShowRedView()
        {
            if (Singleton<PlayerPrefsSystem>.Instance.HasPref("isShowRedView"))
            {
                isShowRedView = Singleton<PlayerPrefsSystem>.Instance.GetInt("isShowRedView");
            }
            else
            {
                isShowRedView = 0;
                Singleton<PlayerPrefsSystem>.Instance.SetInt("isShowRedView", isShowRedView);
            }
            return isShowRedView;
        }
        public void SetIsShowRedView(int _isShowRedView)
        {
            Singleton<PlayerPrefsSystem>.Instance.SetInt("isShowRedView", _isShowRedView);
        }

        /// <summary>
        /// Does nothing when the app reports IsNextVersion. Otherwise it marks that a native ad is
        /// wanted and shows it at posy if one is ready. If not, it loads one and shows it in the
        /// callback only if the flag is still set, so a CleanNative call in between cancels the
        /// late show.
        /// </summary>
        public void ShowNative(int posy = -300)
        {
            if (com.bribevex.Common.ConfigManager.AppInfoConfig.IsNextVersion())
            {
                return;
            }
            
            _isNeedShowNative = true;
            if (ChannelSDK.IdiomSDKManager.readyNative())
            {
                ChannelSDK.IdiomSDKManager.isShowNative = true;
                ChannelSDK.IdiomSDKManager.showNative(posy);
            }
            else
            {
                ChannelSDK.IdiomSDKManager.loadNative(() =>
                {
                    if (_isNeedShowNative)
                    {
                        ChannelSDK.IdiomSDKManager.isShowNative = true;
                        ChannelSDK.IdiomSDKManager.showNative(posy);
                    }
                });
            }
            // Hides any background panel left by ShowBgNative, because this method shows the ad
            // alone.
            _nativeBg?.SetActive(false);
        }

        /// <summary>
        /// Places the background panel at bgPosy before the IsNextVersion check, so the panel
        /// appears even when the ad is skipped. After the ad is shown, directly or in the load
        /// callback, the panel is placed again.
        /// </summary>
        public void ShowBgNative(int posy = 200, float bgPosy = -200)
        {
            LoadNativeBg(new Vector2(0, bgPosy));

            if (com.bribevex.Common.ConfigManager.AppInfoConfig.IsNextVersion())
            {
                return;
            }

            _isNeedShowNative = true;
            if (ChannelSDK.IdiomSDKManager.readyNative())
            {
                ChannelSDK.IdiomSDKManager.isShowNative = true;
                ChannelSDK.IdiomSDKManager.showNative(posy);
                LoadNativeBg(new Vector2(0, bgPosy));
            }
            else
            {
                ChannelSDK.IdiomSDKManager.loadNative(() =>
                {
                    if (_isNeedShowNative)
                    {
                        ChannelSDK.IdiomSDKManager.isShowNative = true;
                        ChannelSDK.IdiomSDKManager.showNative(posy);
                        LoadNativeBg(new Vector2(0, bgPosy));
                    }
                });
            }
        }
        
        /// <summary>
        /// Background panel instance, created once by LoadNativeBg and after that only shown, moved
        /// or hidden.
        /// </summary>
        public GameObject _nativeBg = null;
        /// <summary>
        /// Set by the show methods and cleared by CleanNative. The load callbacks read it to decide
        /// whether the ad is still wanted.
        /// </summary>
        public bool _isNeedShowNative = false;
        /// <summary>
        /// Reuses the existing panel by activating and moving it. Otherwise it loads the prefab
        /// under the UITop canvas and positions it when the load reports success; on failure
        /// _nativeBg stays null, so a later call loads again.
        /// </summary>
        public void LoadNativeBg(Vector2 vt2)
        {
            if (_nativeBg != null)
            {
                com.bribevex.SDK.GameObjectHelper.SetActiveSilent(_nativeBg, true);
                _nativeBg.transform.GetComponent<RectTransform>().anchoredPosition = vt2;
            }
            else
            {
                com.bribevex.SDK.RInstancePrefabLoader.Load(com.bribevex.Common.PathUtils.TowerNativeResourcePath, true,Singleton<UIModel>.Instance.Canvases[com.bribevex.Common.SortingLayerType.UITop.ToString()].transform, (bool isOk, Object go) =>
                {
                    if (isOk){
                        _nativeBg = (GameObject)go;
                        _nativeBg.transform.GetComponent<RectTransform>().anchoredPosition = vt2;
                    }
                });
            }
        }

        /// <summary>
        /// Clears the native ad and starts loading the next one only when an ad is on screen. The
        /// wanted flag and the panel are reset in every case.
        /// </summary>
        public void CleanNative()
        {
            if (ChannelSDK.IdiomSDKManager.isShowNative)
            {
                ChannelSDK.IdiomSDKManager.isShowNative = false;
                ChannelSDK.IdiomSDKManager.cleanNative();
                ChannelSDK.IdiomSDKManager.loadNative();
            }
            _isNeedShowNative = false;
            _nativeBg?.SetActive(false);
        }

        /// <summary>
        /// Resets the image to its sprite's native size, then scales the other side to keep the
        /// aspect ratio. For example, a 200 by 100 image with targetLength 400 on width becomes 400
        /// by 200.
        /// </summary>
        public void SetImageNativeRatioSize(Image image, float targetLength, bool isWidth = true)
        {
            image.SetNativeSize();
            var rect = image.rectTransform.rect;
            if (isWidth)
            {
                var width = rect.width;
                var height = (rect.height * targetLength) / width;
                image.rectTransform.sizeDelta = new Vector2(targetLength,height);
            }
            else
            {
                var height = rect.height;
                var width = (rect.width * targetLength) / height;
                image.rectTransform.sizeDelta = new Vector2(width,targetLength);
            }
        }

        /// <summary>
        /// When an interstitial is ready, it reports key and value and shows the ad, passing
        /// showSuccess on. Otherwise it logs, starts a load for later, and calls showFail at once
        /// if one is given.
        /// </summary>
        public void ShowInterstitialAd(System.Action showSuccess = null, System.Action showFail = null,string key = "show",string value = "closeRed")
        {
            if (ChannelSDK.IdiomSDKManager.readyInterstitialAd())
            {
                ChannelSDK.AllSDKManager.FullScreenReport(key, value);
                ChannelSDK.IdiomSDKManager.showInterstitialAd(showSuccess);
            }
            else
            {
                LogManager.Log("====dont have interstitialAd====");
                ChannelSDK.IdiomSDKManager.loadInterstitialAd();
                if (showFail != null)
                {
                    showFail();
                }
            }
        }
        
        /// <summary>
        /// On the SDK's success callback it sends a video message with type and 0, handing
        /// successfunc to SendVideo instead of calling it here. failfunc goes straight to the SDK.
        /// </summary>
        public void ShowVideNormal(System.Action successfunc,System.Action failfunc,string reportValue,VideoType type = VideoType.NORMAL)
        {
            ChannelSDK.IdiomSDKManager.ShowVideo(() =>
            {
                NewerRedCoinMessage.Instance.SendVideo(type, 0, successfunc);
            }, failfunc, "rewardSuccess", reportValue);
        }


        /// <summary>
        /// Loads baseInfo, the tables and the guide through LoadData.
        /// </summary>
        public void Init()
        {
            LoadData();
        }

        public void Clear()
        {

        }

        public void OnLoadData()
        {

        }

        public void OnHumanLoginBefore()
        {

        }

        public void OnHumanLogin()
        {

        }

        public void OnHumanLoginAfter()
        {

        }

        public void AfterEnterHallScene()
        {

        }

        public void Tick(float deltaTimeInSecond)
        {

        }

        /// <summary>
        /// Rebuilds the list on each call and keeps the table rows in the order
        /// TableTemplatesForeach gives them.
        /// </summary>
        public void LoadWalletCashData()
        {

            walletCashData = new List<TableTemplatePiggyBankLevel>();
            ManagerMediator.DataManager.TableTemplatesForeach<TableTemplatePiggyBankLevel>((TableTemplatePiggyBankLevel tableRow) =>
            {
                if (tableRow.money!=0)
                {
                    walletCashData.Add(tableRow);
                }
            });
        }
        
        public void LoadRandomMoneyData()
        {
            freeRecRedMoneyList = new List<int>();
            videoRecRedMoneyList = new List<int>();

            // i runs from 0 to 10, giving 11 values from 1000 to 2000 in steps of 100.
            for (int i = 0; i <= 10; i++)
            {
                var minNum = 1000;
                freeRecRedMoneyList.Add(minNum+ 100*i);
            }

            // i runs from 0 to 16, giving 17 values from 150 to 198 in steps of 3.
            for (int i = 0; i <= 16; i++)
            {
                var minNum = 150;
                videoRecRedMoneyList.Add(minNum+ 3*i);
            }
        }

        /// <summary>
        /// Checks the first four taskList entries, and any entry with status 1 lights the dot. A
        /// non-empty list is expected to hold at least four entries.
        /// </summary>
        public bool GetPlanRedDotState()
        {
            if (playerInfo.taskList.Count == 0)
            {
                return false;
            }
            for (int i = 0; i < 4; i++)
            {
                if (playerInfo.taskList[i].status == 1)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Entries 4 to 8 of taskList pair with PiggyBankWork rows 1 to 5. An entry with a
        /// non-empty time counts once the stored online time reaches that row's taskTime. A
        /// non-empty list is expected to hold at least nine entries.
        /// </summary>
        public bool GetWorkRedDotState()
        {
            if (playerInfo.taskList.Count == 0)
            {
                return false;
            }
            for (int i = 0; i < 5; i++)
            {
                TableTemplatePiggyBankWork table = ManagerMediator.DataManager.GetTableData<TableTemplatePiggyBankWork>(i+1);
                if (playerInfo.taskList[i + 4].time!="" && GetOnlineTime() >= table.taskTime)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Uses the same pairing as GetWorkRedDotState, but returns true while a started job has
        /// not yet reached its taskTime.
        /// </summary>
        public bool IsWorking()
        {
            if (playerInfo.taskList.Count == 0)
            {
                return false;
            }
            for (int i = 0; i < 5; i++)
            {
                TableTemplatePiggyBankWork table = ManagerMediator.DataManager.GetTableData<TableTemplatePiggyBankWork>(i + 1);
                if (playerInfo.taskList[i + 4].time != "" && GetOnlineTime() < table.taskTime)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Uses the same test as GetWorkRedDotState.
        /// </summary>
        public bool IsWorkCanRec()
        {
            if (playerInfo.taskList.Count == 0)
            {
                return false;
            }
            for (int i = 0; i < 5; i++)
            {
                TableTemplatePiggyBankWork table = ManagerMediator.DataManager.GetTableData<TableTemplatePiggyBankWork>(i + 1);
                if (playerInfo.taskList[i + 4].time != "" && GetOnlineTime() >= table.taskTime)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when either the cash sign status or the red pack coin sign status is 0.
        /// </summary>
        public bool GetSignRedDotState()
        {
            if (playerInfo.intData.cashSignStatus == 0 || playerInfo.intData.redPackCoinSignStatus == 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Lit while paperMoneyFreeCount is under 3 or paperMoneyVideoCount is under 10, or when
        /// the plan or work dot is lit.
        /// </summary>
        public bool GetWalletRedDotState()
        {
            if (playerInfo.intData.paperMoneyFreeCount < 3 ||playerInfo.intData.paperMoneyVideoCount < 10 || GetPlanRedDotState() || GetWorkRedDotState())
            {
                return true;
            }
            return false;
        }

        public bool GetTiXianRedDotState()
        {
            if (LingHuaMoney >= 0.3f)
            {
                return true;
            }
            // Counts the payments whose ID matches a ListRedCoin row's chargeID. The result picks
            // the next tier to check.
            var count = 0;
            for (int i = 0; i < playerInfo.intListData.paymentList.Count; i++)
            {
                ManagerMediator.DataManager.TableTemplatesForeach<TableTemplateListRedCoin>((TableTemplateListRedCoin tableRow) =>
                {
                    if (playerInfo.intListData.paymentList[i] == tableRow.chargeID)
                    {
                        count++;
                    }
                });
            }


            // The row with ID count + 1 is the next tier. With count 2, row 3 is read, and the dot
            // lights if redPackCoin is at least money * 10000 (5000 for money 0.5) and the
            // clock-in and video counts meet that row's values.
            var nextIndex = count + 1;
            TableTemplateListRedCoin cashtable = ManagerMediator.DataManager.GetTableData<TableTemplateListRedCoin>(nextIndex);
            // nextIndex < 11 limits the check to rows 1 through 10, so it applies only while count
            // is at most 9.
            if (nextIndex < 11 && playerInfo.longData.redPackCoin >= cashtable.money * 10000 && playerInfo.intData.clockInCount >= cashtable.clockInDay && playerInfo.intData.videoCount >= cashtable.videoCount)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Counts the payments whose table row has money 0.3; GetTiXianSecondCount does the same
        /// for 0.5.
        /// </summary>
        public int GetTiXianFirstCount()
        {
            var count = 0;
            for (int i = 0; i < playerInfo.intListData.paymentList.Count; i++)
            {
                ManagerMediator.DataManager.TableTemplatesForeach<TableTemplateListRedCoin>((TableTemplateListRedCoin tableRow) =>
                {
                    if (playerInfo.intListData.paymentList[i] == tableRow.chargeID && tableRow.money == 0.3f)
                    {
                        count++;
                    }
                });
            }
            return count;
        }

        public int GetTiXianSecondCount()
        {
            var count = 0;
            for (int i = 0; i < playerInfo.intListData.paymentList.Count; i++)
            {
                ManagerMediator.DataManager.TableTemplatesForeach<TableTemplateListRedCoin>((TableTemplateListRedCoin tableRow) =>
                {
                    if (playerInfo.intListData.paymentList[i] == tableRow.chargeID && tableRow.money == 0.5f)
                    {
                        count++;
                    }
                });
            }
            return count;
        }

        /// <summary>
        /// Sorts the given list in place by ascending id.
        /// </summary>
        public void SortTaskList(List<BallPlayerInfo.Work> _taskList)
        {
            _taskList.Sort((BallPlayerInfo.Work x, BallPlayerInfo.Work y) =>
            {
                return x.id.CompareTo(y.id);
            });
        }

        /// <summary>
        /// True only when the top active UI is one of the four main game screens.
        /// </summary>
        public bool IsTopUIMain()
        {
            if (Singleton<UIModel>.Instance.GetTopActiveUI().UIName == UIDefine.Name.MainGame 
                || Singleton<UIModel>.Instance.GetTopActiveUI().UIName == UIDefine.Name.BallMain
                || Singleton<UIModel>.Instance.GetTopActiveUI().UIName == UIDefine.Name.BrickMain
                || Singleton<UIModel>.Instance.GetTopActiveUI().UIName == UIDefine.Name.BattleMain)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Scales _basicValue by where the screen's height-to-width ratio sits between 16:9 (giving
        /// 0) and 18:9 (giving the full value). A 2340 by 1080 screen has a ratio of about 2.167,
        /// so it returns 1.75 times the value; ratios outside that range extrapolate.
        /// </summary>
        public float GetGuideOffset(float _basicValue)
        {
            float nowRatio = Screen.height / (float)Screen.width;
            const float baseMinRatio = 16 / 9f;
            const float baseMaxRatio = 18f / 9;
            return _basicValue * (nowRatio - baseMinRatio) / (baseMaxRatio - baseMinRatio);
        }
    }
}
