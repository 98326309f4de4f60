/*
 * Entry kinds the program can start from; the members take the values 0, 1 and 2 in order.
 */
namespace com.bribevex.Common
{
    /// <summary>
    /// 程序的入口类型
    /// </summary>
    public enum Entrance
    {
        Game,
        UnityPlayStart,
        EditorBuilder,
    }
}
