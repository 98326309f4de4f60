namespace com.bribevex.Common
{
    /// <summary>
    /// 签到：signType 为 0 是七日签到（红包币），1 是十日签到（提现）（消息类型 SIGN）
    /// </summary>
    public class CGSevenDaySign : NewerRedCoinCGBase
    {
        /// <summary>
        /// 签到类型：0 七日签到，1 十日签到
        /// </summary>
        public int signType;

        public CGSevenDaySign(int _signType = 0) : base(NewerRedCoinMessageType.SevenDaySign)
        {
            this.signType = _signType;
        }
    }
}
