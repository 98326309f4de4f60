/*
 * Acts as the client-side message hub for the red-packet game server. The public Send methods each
 * build one outgoing CG request and send it, and DispatchMessage turns each incoming payload into
 * a typed GC response. DispatchMessage first reads errorCode from a base parse: any nonzero code
 * goes to HandleError, and otherwise the message Type string picks a response class and its
 * HandleMessage overload. Those overloads copy server values into the NewerRedCoinModel
 * singleton's playerInfo and then dispatch UI refresh signals. Some also send a follow-up request,
 * such as login after a WeChat login reply or a sign reward after a sign reply. Init must run once
 * before use, and a small listener table lets a caller attach a one-shot callback to the VIDEO
 * reply.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using com.bribevex.ChannelSDK;
using com.bribevex.Common;
using com.bribevex.Context.Game.NewerRedCoin;
using com.bribevex.Context.UI;
using com.bribevex.SDK.Http;
using UnityEngine;

namespace com.bribevex.Common
{
    /// <summary>
    /// A MonoBehaviour, so it lives on a scene object and is reached through the static Instance
    /// rather than constructed directly.
    /// </summary>
    public class NewerRedCoinMessage : MonoBehaviour
    {
        /// <summary>
        /// 发送过来微信 code
        /// </summary>
        public string code = "";
        /// <summary>
        /// 连接平台错误信息
        /// </summary>
        public int errorCode;

        /// <summary>
        /// Set by the first instance to run Awake; later instances leave it pointing at that first
        /// one.
        /// </summary>
        public static NewerRedCoinMessage Instance;
        /// <summary>
        /// Static flag that stays false until a LOGIN reply has been handled; the network error
        /// handler installed by Init uses it to choose between retrying WeChat login and showing a
        /// plain failure prompt.
        /// </summary>
        public static bool IsInitSuccess = false;
        public string PlayerId;

        /// <summary>
        /// 是否已经初始化了
        /// </summary>
        private bool isInit = false;

        // 是否打印log
        public bool isOpenLog = false;

        /// <summary>
        /// 红包服务器地址
        /// </summary>
        public string Url = "";

        /// <summary>
        /// 重连次数
        /// </summary>
        int _reconnectTimes = 0;

        #region 消息处理列表

        /// <summary>
        /// Plain callbacks keyed by message path, such as "VIDEO". AddListener overwrites an
        /// existing entry, so each path holds at most one callback, and HandleError empties the
        /// whole table.
        /// </summary>
        Dictionary<string, Action> msgHandleDic = new Dictionary<string, Action>();

        /// <summary>
        /// Callbacks that take the parsed response. InvokeListener checks this table before
        /// msgHandleDic and uses it only when a non-null response is passed.
        /// </summary>
        Dictionary<string, Action<NewerRedCoinGCBase>> msgHandleDicPara = new Dictionary<string, Action<NewerRedCoinGCBase>>();

        #endregion

        /// <summary>
        /// Keeps the first registered instance; a second copy of this component does not replace
        /// Instance and is not destroyed here.
        /// </summary>
        private void Awake()
        {
            // Early return means a duplicate object's Awake leaves the existing singleton
            // untouched.
            if (Instance != null) return;
            Instance = this;
        }

        /// <summary>
        /// Must be called before any request is sent, because it initialises NetworkManager and
        /// reads the server base URL into Url.
        /// </summary>
        public void Init()
        {
            // The guard stops a second call from initialising NetworkManager again and from adding
            // the error handler a second time, which would otherwise run the reconnect logic twice
            // per failure.
            if (isInit) return;
            NetworkManager.Init();
         
            // The flag is set before the handler is attached, so a call made from inside the
            // handler chain would still return at the guard.
            isInit = true;
            // Runs on every network error reported by NetworkManager. It first clears the waiting
            // overlay and the raycast blocker so the UI is usable again.
            NetworkManager.errorHandlerAction += () =>
            {
                Singleton<UIModel>.Instance.IsShowWaitServerResponse = false;

                Singleton<UIModel>.Instance.UIBlockRaycastShow = false;
                // The reconnect path applies only before login has succeeded and while the main
                // game UI is not open; in all other cases the player just gets a failure prompt.
                if (!IsInitSuccess&&!Singleton<UIModel>.Instance.IsUIActive(UIDefine.Name.MainGame))
                {
                    // Counts failed attempts before login. Example: the first failure takes the
                    // count from 0 to 1 and retries WeChat login at once; the second makes it 2
                    // and shows a message box instead. Nothing in this class lowers the count, so
                    // every later failure before login also shows the box.
                    _reconnectTimes++;
                    if(_reconnectTimes >= 2)
                    {
                        // Opens MessageBox1 in Reconnect mode; the WeChat login retry is passed as
                        // the box's callback, so it runs from the box rather than automatically.
                        Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
                        {
                            UIName = UIDefine.Name.MessageBox1,
                            ShowParams = new OpenMessageBoxCommand.CommandParam[] {new OpenMessageBoxCommand.CommandParam(MessageBoxDictType.Reconnect, () => {
                                SDKInteractionManager.weixinLogin();
                            })}
                        });
                    }
                    else SDKInteractionManager.weixinLogin();
                }
                else
                {
                    Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("网络连接失败!");
                }
            };
            // Url is read last, after the handler is attached; code that reads Url before Init
            // runs sees the empty default.
            Url = ConfigManager.AppInfoConfig.ServerBaseURL;
        }
        
        /// <summary>
        /// 发送微信登录
        /// </summary>
        /// <param name="code"></param>
        public void SendWeChatLogin(string code)
        {
            // Remembers the code on this instance before sending, so it can be read back after the
            // reply arrives.
            this.code = code;
            new CGWeixinLogin(code).SendMessage();
        }
        
        /// <summary>
        /// 微信提现请求
        /// </summary>
        public void SendWeChatCash(int _chargeId) => new CGWeChatCash(_chargeId).SendMessage();


        public void SendLoginMsg() => new CGPlayerLogin().SendMessage();

        /// <summary>
        /// Sends the same request type as SendSevenDaySign but with an argument of 1. Both replies
        /// arrive as "SIGN", and the sign handler tells them apart by the model's signState, not by
        /// anything in the reply.
        /// </summary>
        public void SendTenDaySign() => new CGSevenDaySign(1).SendMessage();

        public void SendSevenDaySign() => new CGSevenDaySign().SendMessage();


        /// <summary>
        /// The sign handler also calls this automatically after a red-packet sign, passing the sign
        /// day count from the reply as the reward id.
        /// </summary>
        public void SendSignReward(int _rewardId) => new CGSignReward(_rewardId).SendMessage();

        // 发送升级
        public void SendLevelUp() => new CGLevelUp().SendMessage();
        /// <summary>
        /// 角色数据存储
        /// </summary>
        /// <param name="_data">数据基础格式为JSON</param>
        public void SendClientData(string _data) => new CGClientData(_data).SendMessage();

        /// <summary>
        /// 金币免费领取
        /// </summary>
        public void SendWalletFreeReward() => new CGWalletFreeReward().SendMessage();

        /// <summary>
        /// 广告统计
        /// </summary>
        /// <param name="_videoType">广告类型</param>
        /// <param name="_taskId">任务ID</param>
        public void SendVideo(NewerRedCoinModel.VideoType _videoType, int _taskId = 0, Action successfunc = null )
        {
            // The callback is stored before the listener is registered and the request goes out,
            // so a reply cannot arrive to an empty slot. A second SendVideo before the first reply
            // overwrites both the stored callback and the listener, so the earlier callback never
            // runs.
            _videoAction = successfunc;
            CGVideo cgVideo = new CGVideo(_videoType, _taskId);
            // AddListener replaces any existing "VIDEO" entry. The video reply handler removes
            // this entry after every VIDEO reply, whatever the video type.
            AddListener("VIDEO", ReceiveVideoResult);
            cgVideo.SendMessage();
        }
        // 广告完成回调
         Action _videoAction;
        /// <summary>
        /// Runs the callback passed to SendVideo, at most once, and clears it so a later VIDEO
        /// reply cannot run it again. It is reached only through the "VIDEO" listener, and the
        /// video handler invokes that listener only for the NORMAL and VIDEO_BUTTON types.
        /// </summary>
        void ReceiveVideoResult()
        {
            _videoAction?.Invoke();
            _videoAction = null;
        }

        /// <summary>
        /// 发送任务(开始打工)
        /// </summary>
        /// <param name="_taskId">任务ID</param>
        public void SendWork(int _taskId) => new CGStartWork(_taskId).SendMessage();

        /// <summary>
        /// 发送任务奖励
        /// </summary>
        /// <param name="_taskId">任务ID</param>
        public void SendWorkOrPlanReward(int _taskId) => new CGWorkOrPlanReward(_taskId).SendMessage();

        /// <summary>
        /// 发送获取红包
        /// </summary>
        public void SendGetRedCoinWay(long _coin, string _reason) => new CGGetRedCoinWay(_coin, _reason).SendMessage();


        public void SendGetRedCoinRecord() => new CGGetRedCoinRecord().SendMessage();


        public void SendUseBomb() => new CGUseBomb().SendMessage();

        /// <summary>
        /// 领取零花钱免费次数
        /// </summary>
        public void SendLegalMoney() => new CGLegalMoney().SendMessage();

        public void SendClockIn() => new CGClockIn().SendMessage();
        
        /// <summary>
        /// 处理发送过来消息
        /// </summary>
        /// <param name="message">发送过来数据</param>
        public void DispatchMessage(Message message)
        {
            // Decodes the raw payload bytes into the JSON text that both parses below read.
            string messageStr = Encoding.Default.GetString(message.Payload);
            // A first parse into the base type reads only the shared fields, mainly errorCode,
            // before the message type is known.
            NewerRedCoinGCBase gcbase = JsonUtility.FromJson<NewerRedCoinGCBase>(messageStr);
            // The field is overwritten on every message, so after a successful reply it holds 0.
            errorCode = gcbase.errorCode;
            // Any nonzero code stops processing here: no typed handler runs, and HandleError
            // clears the plain listeners, so a pending VIDEO callback is dropped as well.
            if(errorCode!=0)
            {
                HandleError(errorCode);
                return;
            }
            // The same JSON text is parsed a second time into the response class for this Type. A
            // Type with no case below is ignored without any prompt.
            switch (message.Type)
            {
                case "juniorWeixinLogin":
                    GCWeixinLogin gcWeChat = JsonUtility.FromJson<GCWeixinLogin>(messageStr);
                    HandleMessage(gcWeChat);
                    break;
                case "juniorWeixinCash":
                    GCWeChatCash gcWeChatCash = JsonUtility.FromJson<GCWeChatCash>(messageStr);
                    HandleMessage(gcWeChatCash);
                    break;
                case "LOGIN":
                    GCBallLogin gcPlayerInfo = JsonUtility.FromJson<GCBallLogin>(messageStr);
                    HandleMessage(gcPlayerInfo);
                    break;
                case "SIGN":
                    GCSevenDaySign gcSevenDaySign = JsonUtility.FromJson<GCSevenDaySign>(messageStr);
                    HandleMessage(gcSevenDaySign);
                    break;
                case "SIGN_REWARD":
                    GCSignReward gcSignReward = JsonUtility.FromJson<GCSignReward>(messageStr);
                    HandleMessage(gcSignReward);
                    break;
                case "PAPER_MONEY_FREE":
                    GCWalletFreeReward gCWalletFreeReward = JsonUtility.FromJson<GCWalletFreeReward>(messageStr);
                    HandleMessage(gCWalletFreeReward);
                    break;
                case "VIDEO":
                    GCVideo gCVideo = JsonUtility.FromJson<GCVideo>(messageStr);
                    HandleMessage(gCVideo);
                    break;
                case "TASK_WORK":
                    GCWork gCWork = JsonUtility.FromJson<GCWork>(messageStr);
                    HandleMessage(gCWork);
                    break;
                case "TASK_REWARD":
                    GCWorkOrPlanReward gCWorkOrPlanReward = JsonUtility.FromJson<GCWorkOrPlanReward>(messageStr);
                    HandleMessage(gCWorkOrPlanReward);
                    break;
                case "RED_PACK_COIN":
                    GCGetRedCoinWay gCGetRedCoinWay = JsonUtility.FromJson<GCGetRedCoinWay>(messageStr);
                    HandleMessage(gCGetRedCoinWay);
                    break;
                case "RED_PACK_COIN_RECORD":
                    GCGetRedCoinRecord gCGetRedCoinRecord = JsonUtility.FromJson<GCGetRedCoinRecord>(messageStr);
                    HandleMessage(gCGetRedCoinRecord);
                    break;
                case "USE_WELFARE":
                    GCUseBomb GCUseBomb = JsonUtility.FromJson<GCUseBomb>(messageStr);
                    HandleMessage(GCUseBomb);
                    break;
                case "UPGRADE":
                    GCLevelUp gCLevelUp = JsonUtility.FromJson<GCLevelUp>(messageStr);
                    HandleMessage(gCLevelUp);
                    break;
                case "LEGAL_MONEY":
                    GCLegalMoney gCLegalMoney = JsonUtility.FromJson<GCLegalMoney>(messageStr);
                    HandleMessage(gCLegalMoney);
                    break;
                case "CLOCK_IN":
                    GCClockIn gCClockIn = JsonUtility.FromJson<GCClockIn>(messageStr);
                    HandleMessage(gCClockIn);
                    break;
            }
        }

        private void HandleMessage(GCWeixinLogin gcWeChat)
        {
            // Both flags must be true before any data is stored. A failed login and a successful
            // login whose user-info request failed each show a different prompt and stop there.
            if (gcWeChat.success)
            {
                if (gcWeChat.userInfoReqSuccess)
                {
                    // Identity fields are stored in the model before SendLoginMsg, so they are
                    // already set when the LOGIN request is built and when its reply is handled.
                    Singleton<NewerRedCoinModel>.Instance.SetOpenId(gcWeChat.openid);
                    Singleton<NewerRedCoinModel>.Instance.SetAccessToken(gcWeChat.access_token);
                    Singleton<NewerRedCoinModel>.Instance.SetAvatar(gcWeChat.avatar);
                    Singleton<NewerRedCoinModel>.Instance.SetNickName(gcWeChat.nickName);
                    Singleton<NewerRedCoinModel>.Instance.SetPlayerID(gcWeChat.playerId);
                    // Chains the game login; its reply sets IsInitSuccess and continues startup.
                    SendLoginMsg();
                }
                else Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("用户信息获取失败");
            }
            else Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("微信登录失败");
        }

        /// <summary>
        /// Handles the withdrawal reply in three stages: a permit check, then success or failure.
        /// Each stage reports to AllSDKManager with a label chosen by the model's curTiXianTabType
        /// (1, 2 or anything else) followed by the platformMoney value as text.
        /// </summary>
        private void HandleMessage(GCWeChatCash gcWeChatCash)
        {
            // When the server does not permit the withdrawal, only a check report and a prompt are
            // produced; no model values change and the success and failure branches below are
            // skipped.
            if (!gcWeChatCash.permit)
            {
                if (Singleton<NewerRedCoinModel>.Instance.curTiXianTabType == 1)
                {
                    AllSDKManager.CashOutCheckReport(NewerRedCoinModel.CashOutType.REDMONEY + gcWeChatCash.platformMoney.ToString());

                }
                else if(Singleton<NewerRedCoinModel>.Instance.curTiXianTabType == 2)
                {
                    AllSDKManager.CashOutCheckReport(NewerRedCoinModel.CashOutType.LINGHUAQIAN + gcWeChatCash.platformMoney.ToString());
                }
                else
                {
                    AllSDKManager.CashOutCheckReport(NewerRedCoinModel.CashOutType.PIGGY_BANK + gcWeChatCash.platformMoney.ToString());
                }

                // The return keeps a non-permitted withdrawal from also being reported as a
                // success or a failure.
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("正在审核中");
                return;
            }

            if (gcWeChatCash.success)
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("提现成功");
                // Tab 1 deducts the withdrawn amount from the local red-packet balance instead of
                // waiting for a fresh balance from the server.
                if (Singleton<NewerRedCoinModel>.Instance.curTiXianTabType == 1)
                {
                    AllSDKManager.CashOutSuccessReport(NewerRedCoinModel.CashOutType.REDMONEY + gcWeChatCash.platformMoney.ToString());
                    // Records the charge id of the current withdrawal in the player's payment
                    // list.
                    Singleton<NewerRedCoinModel>.Instance.playerInfo.intListData.paymentList.Add(Singleton<NewerRedCoinModel>.Instance.curChargeID);
                    // The table row is looked up by curSelectIndex, not by the charge id added to
                    // the payment list above, so both model fields must be set before the request
                    // is sent.
                    TableTemplateListRedCoin tableTemplateListRedCoin = ManagerMediator.DataManager.GetTableData<TableTemplateListRedCoin>(Singleton<NewerRedCoinModel>.Instance.curSelectIndex);
                    // The table amount is scaled by 10000 into red-packet coin units, and the cast
                    // to long drops any fraction. Example: an amount of 0.5 gives 5000, so a
                    // balance of 12000 becomes 7000.
                    Singleton<NewerRedCoinModel>.Instance.playerInfo.longData.redPackCoin -= (long)((tableTemplateListRedCoin.money) * 10000);

                    Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshTiXianTab1Signal.Dispatch();
                }
                else if (Singleton<NewerRedCoinModel>.Instance.curTiXianTabType == 2)
                {
                    AllSDKManager.CashOutSuccessReport(NewerRedCoinModel.CashOutType.LINGHUAQIAN + gcWeChatCash.platformMoney.ToString());
                    // Tab 2 does not change local values; it sends a new allowance request, whose
                    // reply sets LingHuaMoney and refreshes tab 2.
                    SendLegalMoney();
                }
                else
                {
                    // In the third tab, the report and the payment-list entry happen only when
                    // curWalletTiXianType is 1; the type is then reset to 0 either way.
                    if (Singleton<NewerRedCoinModel>.Instance.curWalletTiXianType == 1)
                    {
                        AllSDKManager.CashOutSuccessReport(NewerRedCoinModel.CashOutType.PIGGY_BANK + gcWeChatCash.platformMoney.ToString());
                        // Adds the fixed value 1 to the payment list, unlike tab 1, which adds the
                        // charge id.
                        Singleton<NewerRedCoinModel>.Instance.playerInfo.intListData.paymentList.Add(1);
                    }
                    Singleton<NewerRedCoinModel>.Instance.curWalletTiXianType = 0;
                    Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshWalletInfoSignal.Dispatch();
                }

                // Every successful branch pushes the current red-packet balance to the main view
                // and refreshes the withdrawal red dot, including tabs 2 and 3, where the balance
                // was not changed here.
                Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.TowerMainRedPacketMoneySignal.Dispatch(
              Singleton<NewerRedCoinModel>.Instance.playerInfo.longData.redPackCoin);

                Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshTiXianRedDotSignal.Dispatch();
                
            }
            else
            {
                // A failure changes no model values; it only prompts and reports with the same
                // tab-based label.
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("提现失败");
                if (Singleton<NewerRedCoinModel>.Instance.curTiXianTabType == 1)
                {
                    AllSDKManager.CashOutFailReport(NewerRedCoinModel.CashOutType.REDMONEY + gcWeChatCash.platformMoney.ToString());
                }
                else if (Singleton<NewerRedCoinModel>.Instance.curTiXianTabType == 2)
                {
                    AllSDKManager.CashOutFailReport(NewerRedCoinModel.CashOutType.LINGHUAQIAN + gcWeChatCash.platformMoney.ToString());
                }
                else
                {
                    AllSDKManager.CashOutFailReport(NewerRedCoinModel.CashOutType.PIGGY_BANK + gcWeChatCash.platformMoney.ToString());
                }
            }
        }

        /// <summary>
        /// Handles the LOGIN reply and completes startup. playerInfo is replaced with a new object
        /// built from the reply, so any earlier local edits to player data are dropped.
        /// </summary>
        private void HandleMessage(GCBallLogin gcPlayerInfo)
        {

            Singleton<NewerRedCoinModel>.Instance.playerInfo = new BallPlayerInfo()
            {
                createTime = gcPlayerInfo.createTime,
                serverTime = gcPlayerInfo.serverTime,
                taskList = gcPlayerInfo.taskList,
                intData = gcPlayerInfo.intData,
                intListData = gcPlayerInfo.intListData,
                longData = gcPlayerInfo.longData,
                stringData = gcPlayerInfo.stringData,
                timeData = gcPlayerInfo.timeData,
                intKeyValueListData = gcPlayerInfo.intKeyValueListData,
                data = gcPlayerInfo.data
            };
            // Every handler that replaces taskList sorts it right after, so views always read it
            // in the model's order.
            Singleton<NewerRedCoinModel>.Instance.SortTaskList(Singleton<NewerRedCoinModel>.Instance.playerInfo.taskList);
            // The server time is stored before the day check below runs.
            ManagerMediator.SystemTimeManager.ServerTime = gcPlayerInfo.serverTime;
            // From here on the network error handler shows a plain failure prompt instead of
            // retrying WeChat login.
            IsInitSuccess = true;
            //客户端Data用来记录领取免费视频红包次数
            if (Singleton<NewerRedCoinModel>.Instance.playerInfo.data.clientData != null)
            {
                //跨天了，重新设置次数
                if (!ManagerMediator.SystemTimeManager.IsToday(Singleton<NewerRedCoinModel>.Instance.playerInfo.data.clientData.lastRecFreeRedTime))
                {
                    // When the last free red-packet claim was not today, the free count is reset
                    // to 5; otherwise the saved count from clientData is restored. If clientData
                    // is null, neither the free count nor the video count is set here.
                    Singleton<NewerRedCoinModel>.Instance.SetFreeRecRedNum(5);
                }
                else
                {
                    Singleton<NewerRedCoinModel>.Instance.SetFreeRecRedNum(Singleton<NewerRedCoinModel>.Instance.playerInfo.data.clientData.freeRedCoinNum);
                }
                // The video red-packet count is restored as saved, with no day check.
                Singleton<NewerRedCoinModel>.Instance.SetVideoRecRedNum(Singleton<NewerRedCoinModel>.Instance.playerInfo.data.clientData.videoRedCoinNum);
            }
            // Activity setup and the move to the login flow run only after playerInfo and the
            // server time are in place.
            Singleton<Context.Game.Activity.ActivityModel>.Instance.InitMessage();
            Singleton<Context.Game.Login.LoginModel>.Instance.GotoLogin();
        }

        /// <summary>
        /// 七日签到回复
        /// </summary>
        /// <param name="gcSevenDaySign"></param>
        private void HandleMessage(GCSevenDaySign gcSevenDaySign)
        {
            // The reply itself does not say which sign track it belongs to; signState in the model
            // decides. With 7, the red-packet sign days are stored and the reward is requested at
            // once; any other value updates the cash sign days and shows a success prompt instead.
            if (Singleton<NewerRedCoinModel>.Instance.signState == 7)
            {
                Singleton<NewerRedCoinModel>.Instance.playerInfo.intData.redPackCoinSignDays = gcSevenDaySign.signDays;
                Singleton<NewerRedCoinModel>.Instance.playerInfo.intData.redPackCoinSignStatus = 1;
                // The sign day count is sent as the reward id, so the SIGN_REWARD reply follows
                // this one.
                SendSignReward(gcSevenDaySign.signDays);
            }
            else
            {
                Singleton<NewerRedCoinModel>.Instance.playerInfo.intData.cashSignDays = gcSevenDaySign.signDays;
                Singleton<NewerRedCoinModel>.Instance.playerInfo.intData.cashSignStatus = 1;
                Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshTenSignSignal.Dispatch();
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("签到成功");
            }

            // Runs for both tracks.
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshSignRedDotSignal.Dispatch();
        }

        /// <summary>
        /// 签到奖励
        /// </summary>
        /// <param name="gcSignReward"></param>
        private void HandleMessage(GCSignReward gcSignReward)
        {
            // The balance is set to the absolute value from the server rather than increased by
            // the reward.
            Singleton<NewerRedCoinModel>.Instance.playerInfo.longData.redPackCoin = gcSignReward.redPackCoin;

            // The reward amount is cast to int for the popup; the second parameter is false.
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam
            {
                UIName = UIDefine.Name.GetCoinReward,
                ShowParams = new object[] { (int)gcSignReward.reward ,false}
            });

            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshSevenSignSignal.Dispatch();

            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.TowerMainRedPacketMoneySignal.Dispatch(
                Singleton<NewerRedCoinModel>.Instance.playerInfo.longData.redPackCoin);
        }

        /// <summary>
        /// 钞票免费领取回复
        /// </summary>
        /// <param name="gCWalletFreeReward"></param>
        private void HandleMessage(GCWalletFreeReward gCWalletFreeReward)
        {
            // All four wallet fields are overwritten with the server's values, with no local
            // arithmetic.
            Singleton<NewerRedCoinModel>.Instance.playerInfo.intData.paperMoneyLevel =
                gCWalletFreeReward.paperMoneyLevel;
            Singleton<NewerRedCoinModel>.Instance.playerInfo.longData.paperMoney = gCWalletFreeReward.paperMoney;
            Singleton<NewerRedCoinModel>.Instance.playerInfo.intData.paperMoneyFreeCount =
                gCWalletFreeReward.paperMoneyFreeCount;
            Singleton<NewerRedCoinModel>.Instance.playerInfo.timeData.paperMoneyFreeTime =
                gCWalletFreeReward.paperMoneyFreeTime;

            // Opens the paper-money popup with the amount and the PAPER_MONEY_FREE_VIDEO type; the
            // video handler closes this popup when a reply of that type arrives.
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam
            {
                UIName = UIDefine.Name.GetPaperCoin,
                ShowParams = new object[]
                {
                    (int)gCWalletFreeReward.paperMoneyFree, NewerRedCoinModel.VideoType.PAPER_MONEY_FREE_VIDEO
                }
            });

            
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshWalletInfoSignal.Dispatch();
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshWalletRedDotSignal.Dispatch();
        }

        /// <summary>
        /// 视频回复
        /// </summary>
        /// <param name="gCVideo"></param>
        private void HandleMessage(GCVideo gCVideo)
        {
            // The video count is updated for every video type, including the types that do nothing
            // else below.
            Singleton<NewerRedCoinModel>.Instance.playerInfo.intData.videoCount = gCVideo.videoCount;
            // TASK, PAPER_MONEY_VIDEO and PAPER_MONEY_FREE_VIDEO all copy the paper-money level,
            // amount and video count from the reply; they differ in which views refresh and
            // whether the task list is replaced.
            switch (gCVideo.type)
            {
                case NewerRedCoinModel.VideoType.TASK:
                    Singleton<NewerRedCoinModel>.Instance.playerInfo.intData.paperMoneyLevel =
                        gCVideo.paperMoneyLevel;
                    Singleton<NewerRedCoinModel>.Instance.playerInfo.longData.paperMoney = gCVideo.paperMoney;
                    Singleton<NewerRedCoinModel>.Instance.playerInfo.intData.paperMoneyVideoCount =
                        gCVideo.paperMoneyVideoCount;

                    // TASK and PAPER_MONEY_VIDEO replace and sort the task list;
                    // PAPER_MONEY_FREE_VIDEO leaves it as it is.
                    Singleton<NewerRedCoinModel>.Instance.playerInfo.taskList = gCVideo.taskList;
                    Singleton<NewerRedCoinModel>.Instance.SortTaskList(Singleton<NewerRedCoinModel>.Instance.playerInfo.taskList);

                    Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshWalletInfoSignal.Dispatch();
                    Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.GetPaperCoin);

                    Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshPlanViewSignal.Dispatch();
                    Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshWorkViewSignal.Dispatch();
                    // The reward effects get a fixed 1500 here, while the task-reward reply passes
                    // the computed gain instead.
                    Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.PlanRewardEffectSignal.Dispatch(1500);
                    Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.WorkRewardEffectSignal.Dispatch(1500);
                    break;
                case NewerRedCoinModel.VideoType.PAPER_MONEY_VIDEO:
                    Singleton<NewerRedCoinModel>.Instance.playerInfo.intData.paperMoneyLevel = gCVideo.paperMoneyLevel;
                    Singleton<NewerRedCoinModel>.Instance.playerInfo.longData.paperMoney = gCVideo.paperMoney;
                    Singleton<NewerRedCoinModel>.Instance.playerInfo.intData.paperMoneyVideoCount =
                        gCVideo.paperMoneyVideoCount;

                    Singleton<NewerRedCoinModel>.Instance.playerInfo.taskList = gCVideo.taskList;
                    Singleton<NewerRedCoinModel>.Instance.SortTaskList(Singleton<NewerRedCoinModel>.Instance.playerInfo.taskList);

                    Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshWalletInfoSignal.Dispatch();

                    // Records the current server time as the wallet ten-video time, using the
                    // ServerTime stored at login or by other code.
                    Singleton<NewerRedCoinModel>.Instance.SetWalletTenVideoTime(ManagerMediator.SystemTimeManager.ServerTime);

                    Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshWalletTenVideoSignal.Dispatch();

                    break;
                case NewerRedCoinModel.VideoType.PAPER_MONEY_FREE_VIDEO:

                    Singleton<NewerRedCoinModel>.Instance.playerInfo.intData.paperMoneyLevel = gCVideo.paperMoneyLevel;
                    Singleton<NewerRedCoinModel>.Instance.playerInfo.longData.paperMoney = gCVideo.paperMoney;
                    Singleton<NewerRedCoinModel>.Instance.playerInfo.intData.paperMoneyVideoCount =
                        gCVideo.paperMoneyVideoCount;

                    Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshWalletInfoSignal.Dispatch();
                    Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.GetPaperCoin);

                    break;
                // NORMAL and VIDEO_BUTTON are the only types that run the callback passed to
                // SendVideo.
                case NewerRedCoinModel.VideoType.NORMAL://零散获取的红包显示
                    // If a parameter handler were registered for "VIDEO" it would receive the
                    // reply and the plain callback would not run.
                    InvokeListener<NewerRedCoinGCBase>("VIDEO", gCVideo);
                    Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshWalletInfoSignal.Dispatch();
                    Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshTiXianRedDotSignal.Dispatch();
                    break;
                case NewerRedCoinModel.VideoType.VIDEO_BUTTON://红包雨额外获取几个红包
                    // The button count is incremented locally, not copied from the reply.
                    Singleton<NewerRedCoinModel>.Instance.playerInfo.intData.videoButtonCount++;
                    InvokeListener<NewerRedCoinGCBase>("VIDEO", gCVideo);
                    Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshWalletInfoSignal.Dispatch();
                    Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshTiXianRedDotSignal.Dispatch();
                    break;
                // These types, and any unlisted type, change nothing beyond the video count set
                // above.
                case NewerRedCoinModel.VideoType.SIGN:
                case NewerRedCoinModel.VideoType.MOTIVATION_VIDEO:
                case NewerRedCoinModel.VideoType.SIGN_VIDEO:
                case NewerRedCoinModel.VideoType.WORK_ADD_TIME:
                default:
                    break;
            }

            // Runs for every video type, followed by removal of the "VIDEO" listener. For types
            // that did not invoke it, the listener is dropped without running, and the stored
            // callback stays until the next SendVideo overwrites it.
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshWalletRedDotSignal.Dispatch();
            RemoveListener("VIDEO");
        }


        /// <summary>
        /// 打工回复
        /// </summary>
        private void HandleMessage(GCWork gCWork)
        {
            //如果出现错误码直接提示，不进行下一步动作
            if (gCWork.errorCode == 1)
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("正在打工中");
                return;
            }

            // On success the task list from the server replaces the local one and the online time
            // is reset.
            Singleton<NewerRedCoinModel>.Instance.playerInfo.taskList = gCWork.taskList;
            Singleton<NewerRedCoinModel>.Instance.SortTaskList(Singleton<NewerRedCoinModel>.Instance.playerInfo.taskList);

            Singleton<NewerRedCoinModel>.Instance.ReSetOnlineTime();
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshWorkViewSignal.Dispatch();
        }

        private void HandleMessage(GCWorkOrPlanReward gCWorkOrPlanReward)
        {
            Singleton<NewerRedCoinModel>.Instance.playerInfo.taskList = gCWorkOrPlanReward.taskList;
            Singleton<NewerRedCoinModel>.Instance.SortTaskList(Singleton<NewerRedCoinModel>.Instance.playerInfo.taskList);
            // The gain must be computed before the stored paper money is overwritten on the next
            // line. Example: a local balance of 1000 and a server balance of 1500 give a gain of
            // 500, which the two reward effects receive after the int cast.
            long coin = gCWorkOrPlanReward.paperMoney - Singleton<NewerRedCoinModel>.Instance.playerInfo.longData.paperMoney;
            Singleton<NewerRedCoinModel>.Instance.playerInfo.longData.paperMoney = gCWorkOrPlanReward.paperMoney;
            Singleton<NewerRedCoinModel>.Instance.playerInfo.intData.paperMoneyLevel = gCWorkOrPlanReward.paperMoneyLevel;
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshPlanViewSignal.Dispatch();
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshWorkViewSignal.Dispatch();
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshWalletInfoSignal.Dispatch();
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshWalletRedDotSignal.Dispatch();
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.GetPaperCoin);
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.PlanRewardEffectSignal.Dispatch((int)coin);
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.WorkRewardEffectSignal.Dispatch((int)coin);
        }

        /// <summary>
        /// Stores the record list and saves it through the model, with no view refresh.
        /// </summary>
        private void HandleMessage(GCGetRedCoinWay gCGetRedCoinWay)
        {
            Singleton<NewerRedCoinModel>.Instance.redCoinRecrodArray = gCGetRedCoinWay.redPackCoinRecord;
            Singleton<NewerRedCoinModel>.Instance.SaveBaseInfo();
        }

        /// <summary>
        /// Stores the same kind of record list as the red-packet reply, then opens the record view,
        /// so the view opens with data already in place.
        /// </summary>
        private void HandleMessage(GCGetRedCoinRecord gCGetRedCoinRecord)
        {
            Singleton<NewerRedCoinModel>.Instance.redCoinRecrodArray = gCGetRedCoinRecord.redPackCoinRecord;
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam
            {
                UIName = UIDefine.Name.RedPackRecord
            });
        }

        /// <summary>
        /// Only the task list is replaced and sorted; no refresh signal is dispatched here.
        /// </summary>
        private void HandleMessage(GCUseBomb gcUseBomb)
        {
            Singleton<NewerRedCoinModel>.Instance.playerInfo.taskList = gcUseBomb.taskList;
            Singleton<NewerRedCoinModel>.Instance.SortTaskList(Singleton<NewerRedCoinModel>.Instance.playerInfo.taskList);
        }

        /// <summary>
        /// 升级处理
        /// </summary>
        /// <param name="gcLevelUp"></param>
        private void HandleMessage(GCLevelUp gcLevelUp)
        {
            // The grade is raised by one locally rather than read from the reply, so each UPGRADE
            // reply adds exactly one level.
            Singleton<NewerRedCoinModel>.Instance.playerInfo.intData.grade++;
            Singleton<NewerRedCoinModel>.Instance.playerInfo.taskList = gcLevelUp.taskList;
            Singleton<NewerRedCoinModel>.Instance.SortTaskList(Singleton<NewerRedCoinModel>.Instance.playerInfo.taskList);
            // The popup always receives the fixed values 1000 and 4, whatever the reply contains.
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam
            {
                UIName = UIDefine.Name.GetRedCoin,
                ShowParams = new object[] { 1000, 4 }
            });
        }

        /// <summary>
        /// 零花钱领取
        /// </summary>
        /// <param name="gcLegalMoney"></param>
        private void HandleMessage(GCLegalMoney gcLegalMoney)
        {
            // The server amount is divided by 100 into a float. Example: 250 becomes 2.5.
            Singleton<NewerRedCoinModel>.Instance.LingHuaMoney = gcLegalMoney.legalMoney / 100f;
            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshTiXianTab2Signal.Dispatch();
        }

        /// <summary>
        /// 打卡
        /// </summary>
        /// <param name="gcClockIn"></param>
        private void HandleMessage(GCClockIn gcClockIn)
        {
            // Count and status are copied from the server, but videoCount is incremented locally
            // by one.
            Singleton<NewerRedCoinModel>.Instance.playerInfo.intData.clockInCount = gcClockIn.clockInCount;
            Singleton<NewerRedCoinModel>.Instance.playerInfo.intData.clockInStatus = gcClockIn.clockInStatus;
            Singleton<NewerRedCoinModel>.Instance.playerInfo.intData.videoCount++;

            Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshTiXianClockIn.Dispatch();
        }

        /// <summary>
        /// 处理错误
        /// </summary>
        /// <param name="errorCode"></param>
        private void HandleError(int errorCode)
        {
            // Every error empties the plain listener table, so a pending "VIDEO" callback will not
            // run after this.
            ClearListener();

            // Error text is looked up in the wrong-text table by the error code itself.
            TableTemplateWrongTextDict table = ManagerMediator.DataManager.GetTableData<TableTemplateWrongTextDict>(errorCode);

            // A code with no table row falls back to a prompt that includes the raw code.
            if (table == null)
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("not exist code:" + errorCode);
                return;
            }

            Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch(table.Content);
        }

        /// <summary>
        /// 新增消息回调
        /// </summary>
        /// <param name="msgPath">消息路径</param>
        /// <param name="action">消息回调</param>
        public void AddListener(string msgPath, Action action)
        {
            // An existing entry for the same path is replaced, not chained, so only the most
            // recent callback runs.
            if (!msgHandleDic.ContainsKey(msgPath))
                msgHandleDic.Add(msgPath, action);
            else msgHandleDic[msgPath] = action;
        }

        /// <summary>
        /// 移除消息回调
        /// </summary>
        /// <param name="msgPath">消息路径</param>
        public void RemoveListener(string msgPath)
        {
            // Removing a path that is not registered does nothing.
            if (msgHandleDic.ContainsKey(msgPath))
                msgHandleDic.Remove(msgPath);
        }

        /// <summary>
        /// A parameter handler for the path wins when one exists and a response is passed;
        /// otherwise the plain callback runs if registered. With neither, nothing happens. Neither
        /// entry is removed here.
        /// </summary>
        public void InvokeListener<T>(string msgPath, NewerRedCoinGCBase cgBase = null) where T : NewerRedCoinGCBase
        {
            if (msgHandleDicPara.ContainsKey(msgPath) && cgBase != null)
            {
                msgHandleDicPara[msgPath](cgBase);
            }
            else if (msgHandleDic.ContainsKey(msgPath))
            {
                msgHandleDic[msgPath]?.Invoke();
            }
        }

        /// <summary>
        /// Runs only the plain callback for the path, ignoring the parameter table.
        /// </summary>
        private void InvokeListener(string msgPath)
        {
            if (msgHandleDic.ContainsKey(msgPath))
                msgHandleDic[msgPath]?.Invoke();
        }

        /// <summary>
        /// Clears only msgHandleDic; entries in msgHandleDicPara are kept.
        /// </summary>
        private void ClearListener()
        {
            msgHandleDic.Clear();
        }

        /// <summary>
        /// 获取时间戳
        /// </summary>
        /// <returns></returns>
        public static long GetTimeStamp() => Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalMilliseconds);

        /// <summary>
        /// Computes the MD5 of the UTF-8 bytes of the input and returns it as hex. The 16 hash
        /// bytes always give 32 characters.
        /// </summary>
        public static string GetMd5Sign(string _str)
        {
            string pwd = _str;
            //实例化一个md5对像
            MD5 md5 = MD5.Create();
            // 加密后是一个字节类型的数组，这里要注意编码UTF8/Unicode等的选择　
            byte[] s = md5.ComputeHash(Encoding.UTF8.GetBytes(pwd));
            StringBuilder sb = new StringBuilder();
            // Each byte becomes two lowercase hex digits with a leading zero where needed.
            // Example: 0x0A is written as "0a".
            for (int i = 0; i < s.Length; i++)
            {
                // 将得到的字符串使用十六进制类型格式。格式后的字符是小写的字母，如果使用大写（X）则格式后的字符是大写字符 
                sb.Append(s[i].ToString("x2"));
            }
            return sb.ToString();
        }
    }
}
