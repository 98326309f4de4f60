/*
 * Holds rocket-gun shot timings loaded as JSON: when the bullet appears, the time and distance of
 * its upward and downward flight, the downward angle as a cosine, and hold times after a hit.
 */
using com.bribevex.Common;

namespace com.bribevex.Common
{
	public class BattleRocketGunConfig:JsonData
	{
		public float BulletAppearTimeAfterFire;
		public float BigEntranceCameraRotationTime;
		public float BulletUpFlyTime;
		public float BulletUpFlyDistance;
		public float BulletDownFlyTime;
		public float BulletDownFlyDistance;
		public float BulletDownFlyAngleCosValue;
		public float BulletKeepTimeAfterHit;
		public float SPGBulletKeepTimeAfterHit;
		public float RocketEndTime;
	}
}
