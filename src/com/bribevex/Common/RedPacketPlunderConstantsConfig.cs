/*
 * ConfigManager maps "plunder_constants" to this type and copies it into its
 * RedPacketPlunderConstantsConfig field. Six fields are strings kept as raw text,
 * PLUNDER_POOL_MONEY_MAX is a float, and the rest are ints.
 */
namespace com.bribevex.Common
{
	public class RedPacketPlunderConstantsConfig : JsonData
	{
		public int RED_PACKET_PLUNDER_EVERYDAY_RESET_NUM;
		public int RED_PACKET_ADD_CD_TIME;
		public string PLUNDER_WIN_MONEY;
		public string EVERYCD_BE_PLUNDERED_NUMBER;
		public int BE_PLUNDERED_DAY_NUMBER;
		public string BE_PLUNDERED_MONEY;
		public float PLUNDER_POOL_MONEY_MAX;
		public int PLUNDER_WIN_PROBABILITY;
		public int PLUNDER_WIN_INEVITABLE_FAIL_NUM;
		public int PLUNDER_NOT_WIN_RED_PACKET;
		public string PLUNDER_RANDOM_TIME_PERIOD;
		public string RED_PACKET_PLUNDER_RANDOM_JACKPOT;
		public int PLUNDER_MIN_WIN_AMOUNT;
		public string BE_PLUNDERED_PLAYER_RANDOM_AMOUNT;
	}
}
