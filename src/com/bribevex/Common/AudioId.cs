/*
 * Names the twenty audio table Ids, numbered 1 to 20 without gaps. Casting an int outside that
 * range gives an unnamed value rather than an error.
 */
namespace com.bribevex.Common
{
    /// <summary>
    /// 音频表（audio）的Id，由表格生成
    /// </summary>
    public enum AudioId
    {
        Button = 1,
        Close = 2,
        Win = 3,
        Lose = 4,
        Table = 5,
        Cursor = 6,
        Word = 7,
        WordSign = 8,
        Balloon = 9,
        BallLevelUp = 10,
        Boom = 11,
        GoldBoom = 12,
        Collide = 13,
        Collide1 = 14,
        Combine = 15,
        BrickCollision = 16,
        BrickTogethere = 17,
        Delete2 = 18,
        Delete4 = 19,
        HongBaoLaiLa = 20,
    }
}
