/*
 * Holds timing, speed and camera settings for tank entrance sequences, loaded as JSON. The
 * small-scene group has a move speed and durations. The big-scene group adds a stand index, an
 * auto-camera resource path and per-component camera timings.
 */
using com.bribevex.Common;

namespace com.bribevex.Common
{
	public class BattleEntranceConfig : JsonData
	{
		#region 小场面坦克入场
		//小场面入场坦克移动速度
		public float SmallEntranceTankMoveSpeed;
		
		//小场面入场坦克移动持续时间
		public float SmallEntranceTankMoveTime;
		
		//小场面入场持续时间
		public float SmallEntranceTime;
		#endregion


		#region 大场面坦克入场
		//战斗州内的站位
		public int BigEntranceMainTankStandIndex;

		//设置镜头入场使用的自动相机
		public string BigEntranceAutoCameraResourcePath;

		//大场面入场坦克移动速度
		public float BigEntranceTankMoveSpeed;

		//大场面入场坦克移动持续时间
		public float BigEntranceTankMoveTime;

		//大场面入场持续时间
		public float BigEntranceTime;

		//大场面入场坦克停止后镜头移动持续时间
		public float CameraMoveTimeAfterTankStop;

		//大场面入场完成后我方坦克旋转持续时间
		public float TankRotateTimeAfterEntrance;

		//大场面入场完成后对方增加坦克贴图淡入持续时间
		public float NonTankRotateTimeAfterEntrance;

		//大场面入场完成后摄像机距离主要坦克的距离
		public float BigEntranceCameraDistanceOnMainTankForward;

		//大场面入场摄像机镜头摇动，跟随的相机自动位置PositionY变化持续时间
		public float BigEntranceCameraPositionYTime;

		//大场面入场摄像机镜头摇动，跟随的自动相机EulerAnglesY变化持续时间
		public float BigEntranceCameraEulerAngleYTime;
		//大场面入场摄像机镜头摇动，跟随的自动相机Radius变化持续时间
		public float BigEntranceCameraRadiusTime;
		/// <summary>
		/// Fourth per-component timing of the big-scene camera move, next to the PositionY,
		/// EulerAnglesY and Radius timings.
		/// </summary>
		public float BigEntranceCameraRotationTime;
		#endregion
	}
}
