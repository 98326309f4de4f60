/*
 * Empty JsonData subclass with no fields of its own, and not listed in
 * ConfigManager.s_ConfigDefines.
 */
namespace com.bribevex.Common
{
    public class BattleRecordToolConstantsConfig : JsonData
    {

    }
}
