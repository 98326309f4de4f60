/*
 * Holds tuning for one mode loaded as JSON, grouped by region. It covers pursuit timings, tank and
 * boss speeds, entrance and fire timings with auto-pursuit thresholds, and spawn points. It also
 * has the reward drop animation with its counts and positions, and a background scroll speed.
 */
using com.bribevex.Common;
using com.bribevex.SDK;
using UnityEngine;

namespace com.bribevex.Common
{
	public class JiaoFeiConfig : JsonData
	{
	    #region 追击
        public float ZhuiJiHengFuTime;
        public float OneKeyJiaoFeiIntervalTime;
	    public float QiYuBoxEffectLifeTime;
        #endregion

        #region 坦克（战车）
        public float CameraFieldOfView;
	    public float AttackerTankSpeed;
	    public float DefenderTankSpeed;
	    public float BossSpeed;
	    public float AttackerTankEntranceTime;
	    public float BossEntranceTime;
	    public float TankRefreshDelayTime;
	    public float TankFireIntervalTime;
        /// <summary>
        /// These level thresholds are declared as float, unlike the int IDs below, so a comparison
        /// with an integer level widens the int.
        /// </summary>
        public float AutoZhuiJiNeedLevel;
        public float AutoZhuiJiNeedVIPLevel;
        public float AutoZhuiJiFireIntervalTime;
        public float BulletFlyDurationTime;
        public float BossAlarmTime;
        public int DefaultTankTemplateId;//坦克ID
	    public PointData AttackerBornPoint;//攻击方出生点
        public PointData AttackerPoint;
	    public PointData DefenderPoint;
	    public PointData BossDefenderPoint;
		public PointData BossBornPoint;
        #endregion

        #region 脚费奖励
        public float DropWuPinUpMoveTime;
        public float DropWuPinLeftMoveSpeed;
        public float DropWuPinLeftMoveEndX;
        /// <summary>
        /// Per-burst and overall drop counts are separate fields, and nothing here ties one to the
        /// other.
        /// </summary>
        public int OnceDropCount;
        public int TotalDropCount;
        public Vector2 DropStartPosition;
        /// <summary>
        /// Drop end positions are stored as single floats, while the start point is a full Vector2.
        /// </summary>
        public float[] DropEndPositions;
        public Vector2 ExpUpEndPosition;
        public Vector2 ChaoPiaoUpEndPosition;
        #endregion

        #region 集结战
        public float BackgroundMoveSpeed;
        #endregion
	}
}
