/*
 * Lists the three mini-games, which get the values 0, 1 and 2 in declaration order.
 */
namespace com.bribevex.Activity
{
    /// <summary>
    /// 小游戏类型：台球（BallModel）、方块（BrickModel）、弹球（BattleModel）
    /// </summary>
    public enum GameType
    {
        Billiard,
        Square,
        Ball,
    }
}
