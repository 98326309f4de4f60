/*
 * Holds client gameplay and UI tuning loaded as JSON. It covers stage list sizing, tank shadow
 * resource paths, arena rank layout, model head UI offsets, and hall and draw-card camera and tank
 * timings. It also has story playback timings, several template and item IDs, VIP skip limits and
 * the request heartbeat interval. HallCameraAmendFieldOfView is the one derived member: it adjusts
 * the hall camera's field of view for the current screen at each read.
 */
using System;
using UnityEngine;

namespace com.bribevex.Common
{
	[Serializable]
	public class ClientGameConfig : JsonData
	{
		//关卡列表顶部区域宽度的额外值，规则：“基础值（8）”除以“当前关卡数量”，再加上该值即为最终值
		public float StageScrollViewContentExtraWidth;
		public float TankSpeedShaderValueRate;
		/// <summary>
		/// Twelve shadow paths, one for each combination of base or turret, attack or defend, and
		/// morning, noon or dusk.
		/// </summary>
		public string TankBaseAttackMorningShadowResourcePath;
		public string TankTurretAttackMorningShadowResourcePath;
		public string TankBaseAttackNoonShadowResourcePath;
		public string TankTurretAttackNoonShadowResourcePath;
		public string TankBaseAttackDuskShadowResourcePath;
		public string TankTurretAttackDuskShadowResourcePath;
		public string TankBaseDefendMorningShadowResourcePath;
		public string TankTurretDefendMorningShadowResourcePath;
		public string TankBaseDefendNoonShadowResourcePath;
		public string TankTurretDefendNoonShadowResourcePath;
		public string TankBaseDefendDuskShadowResourcePath;
		public string TankTurretDefendDuskShadowResourcePath;
		// 排名第一的排名的位置
		public Vector2 ArenaRankPosFirst;
		// 竞技场每名玩家的宽度
		public int ArenaRankPosWidth;
		// 竞技场每名玩家的高度
		public int ArenaRankPosHight;

		//发送战报与发送战报之间的时间间隔最小值
		public float BattleReportMinSendIntervalTime;

		//模型头部高度偏移值
		public float ModelHeadHeightOffset;

		//模型头部UI忽略偏移
		public Vector2 ModelHeadUIIgnorePositionOffset;

		//战斗中模型头部UI偏移
		public Vector2 ModelHeadUpCombatUIOffset;

		//启动开始指导
		public bool EnableBeginnerGuide;

		//登录界面和高层界面路径关联
		public string LoginAndHallFlagPath;

		//大厅默认坦克ID
		public int[] DefaultHallTankTemplateIds;

		//转晶界面默认坦克ID
		public System.Collections.Generic.List<int> DefaultZhuanJingTankTemplateIds;

		//默认展示坦克的进阶等级
		public int DefaultTankJinJieLevel;

		//大厅默认的涂装等级模版ID
		public int DefaultShowTuZhuangTemplateId;

		//大厅摄像机滑动速度Rate
		public float HallCameraSwipeSpeedRate;

		//大厅摄像机滑动时间
		public float HallCameraSwipeMoveTime;

		//大厅摄像机视野
		public float HallCameraFieldOfView;

		//坦克在界面中移动的速度
		public float UITankMoveSpeed;

		//大厅坦克登场时间
		public float HallTankAppearTime;

		//大厅坦克移动到屏幕位置上的时间
		public float HallTankMoveTime;

		//抽卡界面坦克移动到适合展示的地方的时间
		public float DrawCardTankMoveTime;

		//抽卡界面坦克从适合展示的地方移动到停止点的时间，停止点是坦克正好已经离开屏幕了的时间点
		public float DrawCardTankMoveToStopPointTime;

		//抽卡界面坦克暂停的时间
		public float DrawCardTankStayTime;

		//首播开始的延迟时间
		public float StoryOnePlayDelayTime;

		//首播动作之间的时间间隔
		public float StoryOnePlayTime;

		//首播点击后停留的时间
		public float StoryOnePlayStayTime;

		//脚费奖励展示时间
		public float JiaoFeiRewardShowTime;

		//集结战坦克随机选择的时候的旋转速度对应关系
		public float TankArrayTankRotationSpeed;

		//世界地图缩放系数
		public float WorldMapZoomSensitivity;

		//首次发起战斗剧情ID
		public int FirstBattlePlayRoundId;

		//名将宝箱ID
		public int MingJiangBoxId;

		//金色钥匙ID
		public int GlodBoxKeyId;

		//跳过战斗VIP跳过权限要求
		public int SkipVipLimit;

		//跳过试炼场战斗VIP跳过权限要求
		public int ShiLianSkipVipLimit;

		//游戏请求心跳时间
		public int RequestTickTime;

		public float HallCameraAmendFieldOfView
		{
			get{
				// Unlike BattleConfig.CameraAmendFieldOfView there is no IsOverScale check, so the
				// ratio offset always applies, for example 35 + 0.2 × 10 = 37. A negative
				// ScreenRatioDiff lowers the result.
				return HallCameraFieldOfView + ManagerMediator.ScreenDevice.ScreenRatioDiff * 10;
			}
		}
	}
}
