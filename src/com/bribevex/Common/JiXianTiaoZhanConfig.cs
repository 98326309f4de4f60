/*
 * Holds timings, a bullet model, speeds, angles and screen bounds for one battle mode's
 * presentation, loaded as JSON and read directly.
 */
using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.Common
{
	public class JiXianTiaoZhanConfig : JsonData
	{
        public float TankEntranceTime;
        public float TankStopMoveSmokeDurationTime;
		public float BulletAppearTimeAfterFire;
		public float BulletCreateDelayTimeOfSecondHalf;

		public float ShangHaiFuZiDurationTime;
		public float HpChangeDelayTime;
		public float HpChangeTime;
		public float SPGHitDurationTime;
		public float TankDeathDurationTime;
		public float LianShengOrNianYaDurationTime;

		public int BulletModelId;
		
        public float NoSpgBulletFlySpeed;
        public float SpgBulletFlySpeed;
        public float AttackerBulletFlyAngle;
		public float DefenderBulletFlyAngle;

        //子弹摧毁的临界线
        public Vector2 BoundaryPositionUp;
        /// <summary>
        /// Together with BoundaryPositionUp, gives the two lines past which a bullet is destroyed.
        /// </summary>
        public Vector2 BoundaryPositionDown;
    }
}
