namespace com.bribevex.SDK.RedPacket
{
    /// <summary>
    /// 最近一次红包提现的记录，在提现记录界面显示
    /// </summary>
    public class CashRecord
    {
        /// <summary>
        /// 订单号
        /// </summary>
        public string cashID;

        /// <summary>
        /// 提现日期
        /// </summary>
        public string cashDate;

        /// <summary>
        /// 提现金额
        /// </summary>
        public int cashNum;

        /// <summary>
        /// 是否已审核
        /// </summary>
        public bool isShenHe;
    }
}
