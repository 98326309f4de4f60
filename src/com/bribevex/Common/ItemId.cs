/*
 * Item ids with fixed numeric values: Coin is 1, A is 3 and C is 4.
 */
namespace com.bribevex.Common
{
    /// <summary>
    /// 物品的Id（Coin金币，A魔法球，C炸弹）
    /// </summary>
    public enum ItemId
    {
        Coin = 1,
        A = 3,
        C = 4,
    }
}
