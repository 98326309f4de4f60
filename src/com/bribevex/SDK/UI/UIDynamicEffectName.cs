/*
 * Each member's name, not its number, is the key looked up in the effect config.
 */
namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// UI动态特效的名字（UIDynamicEffectConfig中的条目）
    /// </summary>
    public enum UIDynamicEffectName
    {
        Prompt = 1,
        QiPao = 2,
        DoubleClick = 3,
        ZhanLiChangePrompt = 4,
    }
}
