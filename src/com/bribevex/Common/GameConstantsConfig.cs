/*
 * Holds limits for phone-fragment and red-packet draws, video chances and cash-out. ConfigManager
 * maps this type to "game_constants" and copies the parsed result into its GameConstantsConfig
 * field.
 */
namespace com.bribevex.Common
{
    public class GameConstantsConfig : JsonData
    {
	    public int PHONE_FRAGMENT_EXCHANGE_MAX_NUM;
	    public int RED_PACKET_FRAGMENT_EXCHANGE_MAX_NUM;
        public int PHONE_EVERYDAY_LUCK_DRAW_NUM_MAX;
        public int PHONE_EVERYDAY_FREE_CHANCE_NUM;
        public int PHONE_EVERYDAY_VIDEO_CHANCE_NUM_MAX;
        public int PHONE_EVERYDAY_OPEN_RED_PACKET_NUM;
        public int PHONE_UP_EVERYDAY_GAIN_CHANCE_NUM_MAX;
        public int PHONE_UP_LEVEL_LUCK_DRAW_NUM;

        public int EVERYDAY_VIDEO_RECEIVE_RED_PACKET_FREE_NUM;
        public int EVERYDAY_VIDEO_RECEIVE_RED_PACKET_TIME;
        /// <summary>
        /// This is the only string field, and it is kept as raw text. This class never splits or
        /// converts it.
        /// </summary>
        public string CASH_OUT_MONEY_GEAR_NUM;
        public int QUICK_CASH_MONEY_INVITE_FRIENDS_NUM;
        public int QUICK_CASH_MONEY_SIGN_IN_DAYS_NUM;
        public int RED_PACKET_CASH_MONEY_MAX;
        public int SHI_YUAN_TI_XIAN_EVERYDAY_FREE_NUM;
        public int SHI_YUAN_TI_XIAN_EVERYDAY_NUM_MAX;
    }
}
