/*
 * Holds int settings, plus one float, for capture, hall and team endurance, tank repair, ZHAN_GONG
 * costs, and farm and pirate periods. All are public fields with no behaviour. The type is not
 * listed in ConfigManager.s_ConfigDefines.
 */
namespace com.bribevex.Common
{
	public class CrossTerritoryConstantsConfig : JsonData
	{
		public int capturePoint;
		
		public int capturePeriod;
		
		public int controlPoint;

		/// <summary>
		/// These endurance fields, the SPACE_*, ACTIVITY_PERIOD and SETTLE_* fields, the tank
		/// repair times and BATTLE_WIN_LOSE_CONDITION_ID share names with
		/// GongChengZhanConstantsConfig. They are still independent values in a separate type.
		/// </summary>
		public int HALL_MAX_ENDURANCE;
		
		public int TEAM_MAX_ENDURANCE;
		
		public int SPACE_INITIAL_LEVEL;
		
		public int SPACE_LEVEL_LIMIT;
		
		public int ACTIVITY_PERIOD;
		
		public int SETTLE_TIME_UNIT;
		
		public int SETTLE_TASK_PERIOD;
		
		public int INGURED_TANK_COST_ZHAN_GONG;
		
		public int DAMAGE_TANK_COST__ZHAN_GONG;
		
		public int INGURED_TANK_REPAIR_TIME;
		
		public int DAMAGE_TANK_REPAIR_TIME;
		
		public int TANK_REPAIR_TIME_COST;
		
		public int ZHAN_GONG_DAILY_RECEIVE_NUM;

		public int BATTLE_WIN_LOSE_CONDITION_ID;
		
		public int PIRATE_WIN_LOSE_CONDITION_ID;

		public int BATTLE_PERIOD;
		
		public int MARCH_COST_ENERGY_NUMBER;
		
		public int MARCH_WITHDRAW_COST_ZHAN_GONG;
		
		public int ONE_ENERGY_CONVERT_EXP;
		
		public int TEAM_INGURED_GAIN_EXP_MODULUS_1;
		
		public int TEAM_INGURED_GAIN_EXP_MODULUS_2;

		/// <summary>
		/// This is the only float in the class, while its pair TEAM_CURE_COST_ZHAN_GONG_MODULUS_2
		/// is an int. A fractional value fits this field but not the other.
		/// </summary>
		public float TEAM_CURE_COST_ZHAN_GONG_MODULUS_1;
		
		public int TEAM_CURE_COST_ZHAN_GONG_MODULUS_2;
		
		public int TEAM_CURE_COST_TIME_MODULUS_1;
		
		public int TEAM_CURE_COST_TIME_MODULUS_2;
		
		public int TEAM_CURE_MIN_INTERVAL_TIME;

		public int PIRATE_RANDOM_PERIOD;
		
		public int FARM_SETTLE_PERIOD;

		public int FARM_PIRATE_THINK_PERIOD;
		
		public int FARM_PIRATE_RATE;
		
		public int FARM_COLLECT_PERIOD;

		public int NPC_RECOVER_POINT;
		
		public int ATTACK_CITY_MIN_ARMY_NUM;
		
		public int ATTACK_CITY_DEFENDERS_MULTIPLE;

		public int PRODUCE_REGION_ADDITION;
		
		public int PRODUCE_REGION_BASE_COUNT;
		
		public int FARM_AVOID_PERIOD;
		
		public int FARM_PROTECTED_PERIOD;
		
		public int FARM_AVOID_PERIOD_COST_ZHAN_GONG;
		
		public int FARM_COST_ENERGY_NUMBER;
		
		public int MASS_SEARCH_COST_ZHAN_GONG;
		
		public int FARM_AVOID_DAMAGE_RATE;
		
		public int FARM_MAX_OCCUPY_NUM;
	}
}
