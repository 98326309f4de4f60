/*
 * Sends the three phone-chip requests and decodes their replies. Each request object registers
 * HandleMessage as its reply handler. The payload is read as UTF-8 JSON: first into the common
 * base class to check errorCode, then, chosen by message.Type, into the matching reply class. Init
 * and sign replies are copied onto the ActivityModel singleton, and a sign reply also dispatches a
 * refresh signal. Draw replies go straight to the chip turn signal without touching the model.
 */
using System.Text;
using com.bribevex.Context.Game.Activity;
using com.bribevex.SDK.Http;
using UnityEngine;

namespace com.bribevex.Common
{
    /// <summary>
    /// 手机碎片活动的消息：发送初始化、每日签到和抽奖，处理它们的回复
    /// （回复不经游戏循环的缓存，直接交给这里；出错时交给 NewerRedCoinMessage 提示错误）
    /// </summary>
    public static class ChipHandleMessage
    {
        /// <summary>
        /// These strings label outgoing requests and also pick the branch in HandleMessage, so each
        /// must equal the Type carried by the matching reply.
        /// </summary>
        public const string PhoneInit = "PHONE_INIT";
        public const string PhoneSign = "PHONE_SIGN";
        public const string PhoneDraw = "PHONE_DRAW";

        /// <summary>
        /// 发送手机碎片活动初始化
        /// </summary>
        /// <param name="level">玩家的关卡</param>
        public static void SendPhoneInitMsg(int level)
        {
            new CGPhoneInit(level).SendMessage();
        }

        /// <summary>
        /// 发送手机每日签到
        /// </summary>
        public static void SendPhoneSignMsg()
        {
            new CGPhoneSign().SendMessage();
        }

        /// <summary>
        /// 发送手机碎片抽奖
        /// </summary>
        public static void SendPhoneDrawMsg()
        {
            new CGPhoneDraw().SendMessage();
        }

        /// <summary>
        /// 处理手机碎片活动的回复
        /// </summary>
        internal static void HandleMessage(com.bribevex.SDK.Http.Message message)
        {
            string messageStr = Encoding.UTF8.GetString(message.Payload);
            NewerRedCoinGCBase gcBase = JsonUtility.FromJson<NewerRedCoinGCBase>(messageStr);
            // A null parse result drops the reply without any notice.
            if (gcBase == null)
            {
                return;
            }

            // A nonzero errorCode sends the raw message to NewerRedCoinMessage for its error
            // handling and skips every model update below.
            if (gcBase.errorCode != 0)
            {
                NewerRedCoinMessage.Instance.DispatchMessage(message);
                return;
            }

            // A Type other than the three constants is ignored.
            switch (message.Type)
            {
                case PhoneInit:
                    HandleMessage(JsonUtility.FromJson<GCPhoneInit>(messageStr));
                    break;
                case PhoneSign:
                    HandleMessage(JsonUtility.FromJson<GCPhoneSign>(messageStr));
                    break;
                case PhoneDraw:
                    // The draw result is not stored anywhere here; listeners of
                    // StartChipTurnSignal receive the parsed reply.
                    Singleton<ActivitySignalManager>.Instance.ViewSignalManager.StartChipTurnSignal.Dispatch(JsonUtility.FromJson<GCPhoneDraw>(messageStr));
                    break;
            }
        }

        /// <summary>
        /// The private overloads are picked by parameter type, so each reply class gets its own
        /// update path.
        /// </summary>
        private static void HandleMessage(GCPhoneInit gcPhoneInit)
        {
            ActivityModel model = Singleton<ActivityModel>.Instance;
            model.phoneSignDay = gcPhoneInit.phoneSignDay;
            model.phoneSignMs = gcPhoneInit.phoneSignMs;
            model.PhoneChip = gcPhoneInit.phoneChip;
            model.RedChip = gcPhoneInit.redChip;
            model.phoneDrawCount = gcPhoneInit.phoneDrawCount;
            // Called only after the chip counts and phoneDrawCount are assigned, so it works from
            // the new values.
            model.SetChouJiangNums();
        }

        private static void HandleMessage(GCPhoneSign gcPhoneSign)
        {
            ActivityModel model = Singleton<ActivityModel>.Instance;
            model.phoneSignDay = gcPhoneSign.phoneSignDay;
            model.phoneSignMs = gcPhoneSign.phoneSignMs;
            model.PhoneChip = gcPhoneSign.phoneChip;
            model.RedChip = gcPhoneSign.redChip;
            // Dispatched after the model fields are set, so listeners read current data; the
            // signal carries the new phoneSignDay.
            Singleton<ActivitySignalManager>.Instance.ViewSignalManager.RefreshChipDailySignSignal.Dispatch(model.phoneSignDay);
        }
    }
}
