/*
 * Holds ALIVE_TIME durations for timed events, turntable amounts and item ids, and SHEN_ZHUANG
 * point values. All are int public fields with no behaviour. The type is not listed in
 * ConfigManager.s_ConfigDefines.
 */
namespace com.bribevex.Common
{
	public class LimitTimeHuodongConstantsConfig : JsonData
	{
		public int JI_FEN_ZHUAN_PAN_FREE_AMOUNT;
		public int JI_FEN_ZHUAN_PAN_DIAMOND_AMOUNT;
		public int JI_FEN_ZHUAN_PAN_ALIVE_TIME;
		public int ZHUAN_HUAN_ALIVE_TIME;
		public int FU_LI_FANG_SONG_ALIVE_TIME;
		
		/// <summary>
		/// LIAN_CHONG_HAO_LI_GIVE_ID and the JI_FEN_ZHUAN_PAN item fields hold bare ids; nothing
		/// here resolves them.
		/// </summary>
		public int LIAN_CHONG_HAO_LI_ALIVE_TIME;
		public int LIAN_CHONG_HAO_LI_GIVE_ID;
		
		public int JI_FEN_ZHUAN_PAN_3_ITEM_ID;
		public int JI_FEN_ZHUAN_PAN_4_ITEM_ID;
		
		//迎财神活动存在时间
		public int WELCOME_CAI_SHEN_ALIVE_TIME;
		//单充回馈活动存在时间
		public int DAN_CHONG_HUI_KUI_ALIVE_TIME;
		//运营商活动，运营商促销存在时间
		public int YUN_YOU_SHANG_REN_ALIVE_TIME;
		//运营商活动，运营商优惠存在时间
		public int YUN_YOU_YOU_HUI_ALIVE_TIME;
		//积分兑换活动
		public int JI_FEN_DUI_HUAN_ALIVE_TIME;
		//充值返现活动（充返活动）
		public int CHONG_ZHI_FANG_SONG_ALIVE_TIME;
		//折扣活动
		public int ZHE_KOU_ALIVE_TIME;
		//以旧换新活动
		public int SHEN_ZHUANG_ALIVE_TIME;
		//装备以旧换新积分不足发奖要求积分
		public int SHEN_ZHUANG_FA_JIANG_MIN_POINT;
		//装备以旧换新每次活动赠送积分
		public int SHEN_ZHUANG_JI_FEN;
	}
}
