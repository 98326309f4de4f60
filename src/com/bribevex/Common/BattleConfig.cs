/*
 * Holds battle presentation tuning loaded as JSON: audio range, timings for effects, bullets,
 * portraits and camera moves, resource paths, and boss IDs. Most members are plain fields read by
 * the battle code. CameraAmendFieldOfView derives the camera field of view from screen data at
 * each read. CombatTimeScaleData keeps its icon as a string so that it is serialized.
 */
using System;
using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.Common
{
	public class BattleConfig : JsonData
	{
		//音源显示设置
		public float AudioSouceSpatialBlend;
		
		//音源最大显示距离
		public float AudioSouceMinDistance;
		public float AudioSouceMaxDistance;
		
		//表现时间缩放数据
		public CombatTimeScaleData[] CombatTimeScales;
		
		//在名将战斗中打开战斗结果窗口的时间
		public float MingJiangCombatPlayTime;
		
		//打开前返回的时间
		public float MingJiangCombatPlayOpenBackTime;
		
		//坦克头顶战斗时UI相对的偏差
		public Vector2 TankHeadUpCombatUIOffset;
		
		//坦克头顶战斗时Buff和属性UI彼此的偏移（第二个UI减去第一个UI的相对偏移）
		public Vector2 TankHeadUpCombatUIDistance;
		
		//坦克右侧战斗时UI相对的偏移
		public Vector2 TankHeadRightCombatUIOffset;
		
		//坦克右侧战斗时UI和坦克头顶Buff与属性UI的相对偏差
		public Vector2 TankHeadRightCombatUIDistance;
		
		//坦克脚下战斗时UI的偏移值
		public Vector2 TankHeadDownCombatUIOffset;
		
		//坦克头顶战斗时属性和Buff出现后坦克右侧开始显示的时间
		public float TankHeadRightShowTimeAfterUpOfAttributeAndBuff;
		
		//坦克头顶受击即飘Buff出现后坦克右侧开始显示的时间
		public float TankBuffShowTimeAfterDamageOfHit;
		
		//非受击即飘Buff出现后坦克右侧开始显示的时间
		public float TankBuffShowTimeAfterAction;
		
		//不同类型Buff出现的时间间隔
		public float DifferentTypeBuffShowIntervalTime;
		
		//特技出现的时间间隔
		public float TejihpTriggerShowIntervalTime;
		
		//设定坦克在行动出现之前的旋转速度（角度/秒）
		public float TankRotateSpeedBeforeFire;
		public float NonTankRotateSpeedBeforeFire;
		
		//坦克每次行动完毕与坦克下次行动前离屏时间
		public float ActionIntervalTime;
		
		//坦克技能立绘显示
		public float SkillLiHuiDelayTime;
		public float SkillLiHuiDurationTime;
		
		//坦克爆发立绘的显示
		public float BaoDouDurationTime;
		
		
		//发射后多少秒显示受击特效
		public float SPGBulletAppearTimeAfterFire;
		public float NonSPGBulletAppearTimeAfterFire;
		public float BossSPGBulletAppearTimeAfterFire;
		
		
		//受击特效受击后的保持时间
		public float SPGBulletKeepTimeAfterHit;
		public float BulletKeepTimeAfterHit;
		
		//发射后多少秒显示受击特效
		public string SPGBulletFlyCurvyPrefabResourcePath;
		public string NonSPGBulletFlyCurvyPrefabResourcePath;
		
		//子弹SPG飞行时间
		public float SPGBulletFlyDurationTime;
		
		//子弹非SPG飞行时间
		public float NonSPGBulletFlyDurationTime;
		
		//坦克暴击震动相关
		public string BaoJiCameraShakeResourcePath;
		public float BaoJiCameraShakeTime;
		
		//发射后多少秒显示受击特效
		public int CameraMotionExcuteCountPerFrame;
		
		//战斗摄像机出生FieldOfView
		public float CameraBornFieldOfView;
		
		//非特攻子弹出现后自动镜头等待时间（不包括坦克发射后的出现子弹的时间）
		public float NonTeXieDelayTime;
		
		//非特攻Action发起后相机镜头的时间
		public float NonTeXieActionDelayTime;
		
		// 讨伐战的Boss的ID
		public int BossTemplateId;
		
		// 世界Boss的Boss的ID
		public int WorldBossTemplateId;
		
		//飞行弹道最高点到炮弹的距离
		public float[] DistanceFromSPGBulletFlyHighestPointToMuzzle;
		public float CombatStartPreBuffPlayTime;

		//摄像机修正FieldOfView添加刘海屏适配（这里不分横竖屏）
		public float CameraAmendFieldOfView
		{
			get {
				// Screens flagged IsOverScale use the configured value unchanged. On other screens
				// ScreenRatioDiff is scaled by 10 and added, for example 40 + 0.3 × 10 = 43.
				if (ManagerMediator.ScreenDevice.IsOverScale)
				{
					return CameraBornFieldOfView;
				}
				return CameraBornFieldOfView + (ManagerMediator.ScreenDevice.ScreenRatioDiff * 10);
			}
		}

		/// <summary>
		/// One battle speed option: its multiplier, icon and label, plus the RequiredHumanLevel and
		/// RequiredVipLevel thresholds that go with it.
		/// </summary>
		[Serializable]
		public class CombatTimeScaleData
		{
			public float TimeScale;

			/// <summary>
			/// Only the string form is serialized; _icon is a cache rebuilt from it.
			/// </summary>
			[SerializeField]
			private string _iconString;
			public SpriteId Icon
			{
				get
				{
					// Each read re-parses _iconString and overwrites _icon, so a value stored only
					// in _icon would not survive a read. An unparsable or empty string yields the
					// invalid value from TypeUtils.
					this._icon = StringUtils.ToEnum<SpriteId>(this._iconString, TypeUtils.GetEnumInvalid<SpriteId>());
					return this._icon;
				}
				set
				{
					this._icon = value;
					// The setter also writes the string, so the serialized form and later reads
					// agree.
					this._iconString = value.ToString();
				}
			}
			private SpriteId _icon = TypeUtils.GetEnumInvalid<SpriteId>();

			public string ShowString;

			public int RequiredHumanLevel;

			public int RequiredVipLevel;
		}
	}
}
