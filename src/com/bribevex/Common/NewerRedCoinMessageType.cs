namespace com.bribevex.Common
{
    /// <summary>
    /// 给客户端返回 消息类型
    /// </summary>
    public class NewerRedCoinMessageType
    {
        //微信授权 06.10 PM
        public const string WeiXinLogin = "juniorWeixinLogin";

        //微信提现 06.10 PM
        public const string WeChatCash = "juniorWeixinCash";

        //账号登陆 06.10 PM
        public const string LoginMessage = "LOGIN";

        //七日签到 06.10 PM
        public const string SevenDaySign = "SIGN";

        //签到奖励 06.10 PM
        public const string SignReward = "SIGN_REWARD";

        //自动升级 06.10 PM
        public const string LevelUp = "UPGRADE";

        //客户端日志 06.10 PM
        public const string ClientData = "CLIENT_DATA";

        //钱包界面的免费领取 06.10 PM
        public const string WalletFreeReward = "PAPER_MONEY_FREE";

        //观看视频 06.10 PM
        public const string Video = "VIDEO";

        //开启员工等倒计时 06.10 PM
        public const string StartWork = "TASK_WORK";

        //领取 员工或者  策划工作工资 06.10 PM
        public const string WorkOrPlanReward = "TASK_REWARD";

        //领取获取红包金币 按照 类型 可能有分享 或者 观看广告 06.10 PM
        public const string GetRedCoinWay = "RED_PACK_COIN";

        //获取红包金币列表 06.10 PM
        public const string GetRedCoinRecord = "RED_PACK_COIN_RECORD";

        //使用福利道具 06.10 PM
        public const string Use_Bomb = "USE_WELFARE";

        //打开带金条的界面才发的
        public const string LegalMoney = "LEGAL_MONEY";

        //打卡功能
        public const string ClockIn = "CLOCK_IN";
    }
}
