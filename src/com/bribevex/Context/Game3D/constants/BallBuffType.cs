/*
 * Buff kinds a ball can carry; star is the value addOneClick sends with Add_Buff.
 */
namespace com.bribevex.Context.Game3D.constants
{
    /// <summary>
    /// 小球身上的buff：无、红包、星星（金币）
    /// </summary>
    public enum BallBuffType
    {
        empty = 0,
        red = 1,
        star = 2,
    }
}
