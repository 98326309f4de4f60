/*
 * Holds int settings for ARMY_FLAG recovery and purchase, endurance, SPACE levels, battle
 * integrals, tank repair, SUPPLY costs, garrisons and ranking. All are public fields with no
 * behaviour. The type is not listed in ConfigManager.s_ConfigDefines.
 */
namespace com.bribevex.Common
{
    public class GongChengZhanConstantsConfig : JsonData
    {
        public int ARMY_FLAG_MAX_NUM;

        public int ARMY_FLAG_PERIOD_RECOVER_SECOND;
        
        public int RECOVER_ARMY_FLAG_NUM_EVERY_TIME;

        public int SERVER_OPEN_TIME_IGNORE_DAY;

        /// <summary>
        /// This field and several below share names with CrossTerritoryConstantsConfig, but each
        /// class holds its own values.
        /// </summary>
        public int TEAM_MAX_ENDURANCE;

        public int HALL_MAX_ENDURANCE;

        public int HALL_REVIVE_ENDURANCE;

        public int SPACE_INITIAL_LEVEL;
        public int SPACE_LEVEL_LIMIT;
        public int SPACE_UPGRADE_ADD_DURABLE;

        public int BATTLE_WIN_INTEGRAL;
        public int BATTLE_LOSE_INTEGRAL;
        public int ACTIVITY_PERIOD;
        public int SETTLE_TIME_UNIT;
        public int SETTLE_TASK_PERIOD;

        /// <summary>
        /// The tank costs here are named with SUPPLY, whereas the CrossTerritoryConstantsConfig
        /// counterparts use ZHAN_GONG.
        /// </summary>
        public int INGURED_TANK_COST_SUPPLY;
        public int DAMAGE_TANK_COST_SUPPLY;

        public int INGURED_TANK_REPAIR_TIME;
        public int DAMAGE_TANK_REPAIR_TIME;
        public int TANK_REPAIR_TIME_COST;

        public int SUPPLY_INITIAL_NUM;
        public int SUPPLY_DAILY_RECEIVE_NUM;

        public int PLAYER_REPAIR_ENDURANCE;
        public int PLAYER_REPAIR_ENDURANCE_COST;

        public int BUY_ARMY_FLAG_COST_DIAMOND;

        public int PERSON_RANK_SIZE;
        public int ACTIVITY_START_NOT_ATTACK_NPC_TIME;
        
        public int USE_DIAMOND_GARRISON_TIME;
        public int USE_DIAMOND_GARRISON_NUM;
        public int USE_gold_GARRISON_TIME;
        public int USE_gold_GARRISON_NUM;
        public int OCCUPY_ENEMY_SPACE_COST_SUPPLY;
        
        public int ACTIVITY_BASE_ATTACK_LEFT_TIME;
        
        public int ACTIVITY_BASE_ATTACK_REGION_CONNECT;
        
        public int BATTLE_WIN_LOSE_CONDITION_ID;
        
        public int ATTACT_COST_ARMY_FLAG_NUM;
    }
}
