/*
 * Names the animation table Ids 1 to 4. No member has the value 0.
 */
namespace com.bribevex.Common
{
    /// <summary>
    /// 动作表（animation）的Id，由表格生成
    /// </summary>
    public enum AnimationId
    {
        Stand = 1,
        Walk = 2,
        Stop = 3,
        Turn = 4,
    }
}
