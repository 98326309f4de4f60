/*
 * Holds float timing values read as JsonData for UI effects, such as the settlement star start
 * time and interval, background color change times, and the show intervals used by several
 * displays.
 */
namespace com.bribevex.Common
{
	public class UIEffectConfig :JsonData
	{
		public float FuBenStageCombatSettlementFirstStarTime;
		public float FuBenStageCombatSettlementStarInterval;
		public float DanCiChouKaZiTankGlowFullScreenStartTime;
		public float DanCiChouKaZiTankBackGroundChangColorTime;
		public float DanChouBackGroundChangeColorTimeInterval;

		public float PlayJiZhuangXiangTime;
		public float PlayFullScreenTime;

		public float TankShowIntervalTime;
		public float NiuBiKaShowTime;
		public float HotAndRedTankShowIntervalTime;
		public float HotAndRedShowUITimeInterval;
	}
}
