/*
 * Holds settings for special-attack camera sequences, loaded as JSON. An abstract base collects
 * what every variant shares: end time, slow-motion scale and timing, bullet appearance and flight,
 * the hit camera animation, and per-component timings for the camera going down and back up. Three
 * subclasses add the fields for non-SPG, rocket-gun and SPG shots.
 */
using com.bribevex.Common;
using com.bribevex.SDK;


namespace com.bribevex.Common
{
	/// <summary>
	/// Abstract, so only a concrete variant is instantiated. All three subclasses inherit every
	/// timing field here.
	/// </summary>
	public abstract class BattleTeXieAbstractConfig : JsonData
	{
		public float EndTimeAfterFire;
		public float TimeScale;
		public float TimeScaleAppearTimeAfterFire;
		public float TimeScaleDurationTime;
		public float BulletAppearTimeAfterFire;
		public float BulletFlyDurationTime;
		public string CameraAnimationOnHitPrefabResourcePath;
		public float CameraAnimationOnHitTime;
		public float GoDownCameraPositionYTime;
		public float GoDownCameraEulerAngleYTime;
		public float GoDownCameraRadiusTime;
		public float GoDownCameraRotationTime;
		public float GoUpCameraPositionYTime;
		public float GoUpCameraEulerAngleYTime;
		public float GoUpCameraRadiusTime;
		public float GoUpCameraRotationTime;
		public float CameraFieldOfViewChangeTime;
		public float FireWaitTime;
		public float LastShotEffectTimeAfterSwitch;
	}

    public class BattleTeXieNonSPGConfig : BattleTeXieAbstractConfig
    {
        //非SPG双倍攻击自动相机资源目录
        public string BulletAutoCameraResourcePath;
        public float BulletAutoCameraMoveTime;
        public float BulletAutoCameraFollowTime;
        /// <summary>
        /// The non-SPG variant places the hit camera by a percentage along the tank's forward axis,
        /// where the other two use an absolute distance.
        /// </summary>
        public float OnHitCameraDistancePercentOnTankForward;
        public float CameraMoveLeftSpeed;
        public float CameraStartLeftMoveDistance;
        public float StartAutoCameraDistancePercent;
        public float BulletFlyCurvyBias;
    }

    /// <summary>
    /// Shares the camera switch group with BattleTeXieSPGConfig. It adds a reset time after the hit
    /// and delays for hiding and showing meshes.
    /// </summary>
    public class BattleTeXieRocketGunConfig : BattleTeXieAbstractConfig
	{
		public float SwitchCameraTimeAfterFire;
		public PointData CameraSwitchPoint;
		public float CameraMoveTimeAfterSwitch;
		public float CameraMoveDistanceAfterSwitch;
		public float CameraFieldOfViewAfterSwitch; 
		public float OnHitCameraDistanceOnTankForward;
		public float ResetCameraTimeAfterHit;
		public float CameraKeepDurationTimeAfterOnHit;
		public float MeshDelayHideTime;
		public float MeshDelayShowTime;
	}

	/// <summary>
	/// Besides the switch group, the SPG variant adds a hold time after the switch and the distance
	/// from the flight's highest point to the muzzle.
	/// </summary>
	public class BattleTeXieSPGConfig : BattleTeXieAbstractConfig
	{
		public float SwitchCameraTimeAfterFire;
		public PointData CameraSwitchPoint;
		public float CameraMoveTimeAfterSwitch;
		public float CameraMoveDistanceAfterSwitch;
		public float CameraFieldOfViewAfterSwitch; 
		public float CameraKeepDurationTimeAfterSwitch;
		public float DistanceFromBulletFlyHighestPointToMuzzle;
		public float OnHitCameraDistanceOnTankForward;
	}
}
