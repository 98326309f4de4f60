namespace com.bribevex.Common
{
    /// <summary>
    /// Plain data holder with public, writable fields and no logic. Any holder of an instance can
    /// overwrite a value, and nothing here checks ranges, such as the lower equip level staying
    /// below the upper one.
    /// </summary>
    public class ArenaConstants : JsonData
    {
        /// <summary>
        /// 竞技场机器人装备等级上限
        /// </summary>
        public int ARENA_ROBOT_EQUIP_MAX_LEVEL;

        /// <summary>
        /// 竞技场机器人装备等级下限
        /// </summary>
        public int ARENA_ROBOT_EQUIP_MIN_LEVEL;

        /// <summary>
        /// 竞技场机器人装备成长系数
        /// </summary>
        public float ARENA_ROBOT_EQUIP_GROW_RATIO;

        /// <summary>
        /// 竞技场每日可攻击次数
        /// </summary>
        public int ARENA_DAILY_ATTACK_TIMES;

        /// <summary>
        /// 装备强化影响机器人战力系数
        /// </summary>
        public int ARENA_EQUIP_QIANG_HUA_RATIO;

        /// <summary>
        /// 虚拟玩家级别修正系数
        /// </summary>
        public int ARENA_EQUIP_LEVEL_AMEND;

        /// <summary>
        /// 竞技场购买次数
        /// </summary>
        public int ARENA_BUY_ATTACK_COUNTS;

        /// <summary>
        /// 竞技场战斗关卡id
        /// </summary>
        public int ARENA_BATTLE_SCENE_ID;

        /// <summary>
        /// 竞技场战胜随机掉落id
        /// </summary>
        public int ARENA_BATTLE_WIN_GIVE_RANDOM_ID;

        /// <summary>
        /// 竞技场战斗胜利基础金币奖励
        /// </summary>
        public int ARENA_BATTLE_WIN_BASIC_REWARD_GOLD;

        /// <summary>
        /// 竞技场战斗胜利声望奖励
        /// </summary>
        public int ARENA_BATTLE_WIN_REWARD_SHENG_WANG;

        /// <summary>
        /// 竞技场战斗挑战成功奖励碎片id
        /// </summary>
        public int ARENA_BATTLE_REWARD_ITEM;

        /// <summary>
        /// 竞技场战斗挑战成功奖励碎片数量
        /// </summary>
        public int ARENA_BATTLE_WIN_REWARD_ITEM_AMOUNT;

        /// <summary>
        /// 竞技场战斗挑战失败奖励碎片数量
        /// </summary>
        public int ARENA_BATTLE_LOSE_REWARD_ITEM_AMOUN;

        /// <summary>
        /// 竞技场战斗挑战失败奖励声望
        /// </summary>
        public int ARENA_BATTLE_LOSE_REWARD_SHENG_WANG;

        /// <summary>
        /// 竞技场挑战次数重置数量
        /// </summary>
        public int ARENA_ATTACK_RESET_COUNT;
    }
}
