using com.bribevex.Common;

namespace com.bribevex.Common
{
	/// <summary>
	/// Boss event constants kept as bare ints. The reward fields name item groups or random IDs,
	/// not single items. ROB_MONEY_MIN and ROB_MONEY_MAX together bound one packet's amount.
	/// </summary>
	public class BossMaginotConstantsConfig:JsonData
	{
		/// <summary>
		/// No unit or range is enforced on any field here, so every time, count and probability is
		/// read exactly as the data gives it.
		/// </summary>
		public int BATTLE_SCENE_ID;
		/// <summary>
		/// 击杀奖励的物品组ID
		/// </summary>
		public int BATTLE_REWARD_ITEM_ID;
		/// <summary>
		/// 击杀奖励的物品数量
		/// </summary>
		public int BATTLE_REWARD_ITEM_COUNT;
		/// <summary>
		/// 击杀奖励的声望数量
		/// </summary>
		public int BATTLE_REWARD_SHENG_WANG;
		/// <summary>
		/// BOSS怪物静态表ID
		/// </summary>
		public int BOSS_MONSTER_ID;
		/// <summary>
		/// 怪物出场位置
		/// </summary>
		public int MONSTER_POSITION;
		/// <summary>
		/// 怪物初始等级
		/// </summary>
		public int MONSTER_INIT_LEVEL;
		/// <summary>
		/// 怪物初始星级
		/// </summary>
		public int MONSTER_STAR_LEVEL;
		/// <summary>
		/// 杀死boss后奖励物品组ID
		/// </summary>
		public int KILL_BOSS_GIVE_RANDOM_ID;
		/// <summary>
		/// 角色战斗退出后复活时间
		/// </summary>
		public int PLAYER_REVIVE_TIME;
		/// <summary>
		/// 击败BOSS奖励钻石
		/// </summary>
		public int BOSS_DIE_REWARD_DIAMOND;
		/// <summary>
		/// 击败BOSS奖励随机ID
		/// </summary>
		public int BOSS_DIE_REWARD_GIVE_RANDOM_ID;
		/// <summary>
		/// 抢红包时间
		/// </summary>
		public int ROB_MONEY_TIME;
		/// <summary>
		/// 抢红包数量
		/// </summary>
		public int ROB_MONEY_COUNT;
		/// <summary>
		/// 红包最小值
		/// </summary>
		public int ROB_MONEY_MIN;
		/// <summary>
		/// 红包最大值
		/// </summary>
		public int ROB_MONEY_MAX;
		/// <summary>
		/// 红包物品ID
		/// </summary>
		public int ROB_MONEY_ITEM_ID;
		/// <summary>
		/// 红包物品数量
		/// </summary>
		public int ROB_MONEY_ITEM_COUNT;
		/// <summary>
		/// 红包物品概率
		/// </summary>
		public int ROB_MONEY_ITEM_PROBABILITY;
		/// <summary>
		/// BOSS宝箱开箱时间
		/// </summary>
		public int OPEN_BOX_BASIC_TIME;
		/// <summary>
		/// 开启宝箱额外随机获得道具
		/// </summary>
		public int OPEN_BOX_GIVE_RANDOM_ID;
		/// <summary>
		/// BOSS衰减等级
		/// </summary>
		public int BOSS_WEAKEN_LEVEL;
		/// <summary>
		/// 成长最高等级
		/// </summary>
		public int BOSS_GROW_MAX_LEVEL;
		/// <summary>
		/// BOSS排行榜战斗力最大人数
		/// </summary>
		public int BOSS_RANK_MAX_PLAYER;
		/// <summary>
		/// 离线奖励展示个数
		/// </summary>
		public int OFFLINE_BATTLE_REWARD_COUNT;
		/// <summary>
		/// 开宝箱后获得奖励的显示品级，后台给的是部分类型
		/// </summary>
		public int OPEN_BOX_REWARD_SHOW_PINJI;
	}
}
