/*
 * Holds the per-player counters and timestamps that the model serializes to JSON, stores locally
 * and uploads.
 */
namespace com.bribevex.Context.Game.NewerRedCoin
{
    public class BaseInfo
    {
        public int videoRedCoinNum;
        public int videoRecCount;
        public int videoCloseCount;
        public long lastRecFreeRedTime;
        public int freeRedCoinNum = 5;
        public long onlineTime;
        public long walletTenVideoTime;
    }
}
