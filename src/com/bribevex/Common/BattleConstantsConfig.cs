/*
 * Holds battle tuning values as public fields with no behaviour. ConfigManager maps the name
 * "battle_constants" to this type, parses it with JsonUtility and copies it into its
 * BattleConstantsConfig field.
 */
namespace com.bribevex.Common
{
    public class BattleConstantsConfig : JsonData
    {
	    public int MaxTiLiCount;
	    public int LookVideoGetTiLiCount;
	    public int EveryoneTiLiRecoverTime;

	    //每个文件中关卡数量
	    public int EachFileLevelCount;
	    //关卡最大数量
	    public int MaxLevelCount;
	    //每日入口次数
	    public int MaxTimesTurntableEveryDay;
	    //挑战模式最大关卡id
	    public int MaxTiaoZhanLevelCount;
	    //修炼模式最大关卡id
	    public int MaxXiuLianLevelCount;
	    
	    //球的升级需要的金币
		public string UnlockBallCostGold;

	    //球经验计算公式
	    public int BallLevelEXPBase;
	    public int BallLevelEXPGrow;

	    /// <summary>
	    /// UnlockTable and UnlockBallCostGold are kept as raw strings, and this class never parses
	    /// them.
	    /// </summary>
	    public string UnlockTable;

	    public int Extra_Box_Every_Day_Receive_NUM;
	    public int Extra_Box_Luck_Draw_NUM;
	    public int Extra_Box_Reward_Gold;
    }
}
