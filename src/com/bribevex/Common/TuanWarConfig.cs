/*
 * Holds presentation timings, a bullet model, flight speed and angles, and screen bounds for one
 * battle mode, loaded as JSON.
 */
using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.Common
{
	public class TuanWarConfig : JsonData
	{
		public float TankEntranceTime;
        public float TankMoveTime;
        public float TankStopMoveSmokeDurationTime;

		public float TankDeathDurationTime;
		public float SPGHitDurationTime;
		public float LianShengDurationTime;
		public float LianShengTankDestroyTime;
		public float ShangHaiFuZiDurationTime;

		public float BulletAppearTimeAfterFire;
		public int BulletModelId;
		public float BulletUpFlyTime;

        /// <summary>
        /// Starts at 1 on construction, while every other number field here starts at 0.
        /// </summary>
        public float BulletFlyDurationTime = 1;
		public float BulletFlySpeed;

		public float AttackerBulletFlyAngle;
		public float DefenderBulletFlyAngle;

		//子弹摧毁的临界线
		public Vector2 BoundaryPositionUp;
		public Vector2 BoundaryPositionDown;

        public float BulletApFlyTime;
        public float ShangHaiFuZiSartShowTime;
    }
}
