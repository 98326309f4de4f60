/*
 * Holds thirty-one float coefficients, each named *_XI_SHU, for TANK, EQUIP, XUN_ZHANG,
 * CHENG_YUAN, MING_JIANG, TU_ZHUANG, KE_JI, ZHAN_GONG and TE_JI terms. They are public fields with
 * no behaviour. The type is not listed in ConfigManager.s_ConfigDefines.
 */
namespace com.bribevex.Common
{
	public class ZhanLiConstantsConfig : JsonData
	{
		public float TANK_LEVEL_XI_SHU;
		public float TANK_STAR_XI_SHU;
		public float TANK_GAI_ZAO_LEVEL_XI_SHU;
		public float TANK_GAI_ZAO_TIAN_FU_XI_SHU;
		public float TANK_JI_BAN_XI_SHU;
		public float TANK_ZHUAN_JING_XI_SHU;
		public float EQUIP_QIANG_HUA_LEVEL_XI_SHU;
		public float EQUIP_JING_LIAN_LEVEL_XI_SHU;
		public float EQUIP_QIANG_HUA_DA_SHI_XI_SHU;
		public float EQUIP_JING_LIAN_DA_SHI_XI_SHU;
		public float XUN_ZHANG_QIANG_HUA_LEVEL_XI_SHU;
		public float XUN_ZHANG_JING_LIAN_LEVEL_XI_SHU;
		public float XUN_ZHANG_QIANG_HUA_DA_SHI_XI_SHU;
		public float XUN_ZHANG_JING_LIAN_DA_SHI_XI_SHU;
		public float CHENG_YUAN_QIANG_HUA_LEVEL_XI_SHU;
		public float CHENG_YUAN_JI_NENG_XI_SHU;
		public float CHENG_YUAN_JING_LIAN_LEVEL_XI_SHU;
		public float CHENG_YUAN_TAO_ZHUANG_JIA_CHENG_XI_SHU;
		public float MING_JIANG_QIANG_HUA_LEVEL_XI_SHU;
		public float MING_JIANG_JING_LIAN_LEVEL_XI_SHU;
		public float TU_ZHUANG_QANG_HUA_LEVEL_XI_SHU;
		public float KE_JI_LEVEL_XI_SHU;
		/// <summary>
		/// KE_JI_LEVEL_XI_SHU and this field are separate coefficients, as are the two ZHAN_GONG
		/// fields below. Nothing here combines them.
		/// </summary>
		public float KE_JI_LEVEL_ZHI_SHU_XI_SHU;
		public float ZHAN_GONG_XUN_ZHANG_LEVEL_XI_SHU;
		public float ZHAN_GONG_LEVEL_ZHI_SHU_XI_SHU;
		public float TE_JI_QIANG_HUA_LEVEL_XI_SHU;
		public float TE_JI_JING_LIAN_LEVEL_XI_SHU;
		public float TE_JI_JI_NENG_XI_SHU;
		public float TANK_NEW_STAR_XING_SHU_XI_SHU;
		public float TANK_NEW_STAR_JI_SHU_XI_SHU;
		public float TANK_NEW_STAR_DIAN_SHU_XI_SHU;
	}
}
