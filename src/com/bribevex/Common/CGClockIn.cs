/*
 * Request with no payload fields; the message type passed to the base constructor is its whole
 * content.
 */
namespace com.bribevex.Common
{
    /// <summary>
    /// 打卡（消息类型 CLOCK_IN）
    /// </summary>
    public class CGClockIn : NewerRedCoinCGBase
    {
        public CGClockIn() : base(NewerRedCoinMessageType.ClockIn)
        {
        }
    }
}
