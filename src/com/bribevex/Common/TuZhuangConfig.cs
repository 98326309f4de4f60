/*
 * Carries float and Vector2 rendering values deserialized as JsonData: illum factors and main and
 * blend texture saturation amounts for the Default, Died and TuZhuang states, a TuZhuang texture
 * tiling, and the power, timing, speed, offset and tiling of a light.
 */
using System;
using UnityEngine;

namespace com.bribevex.Common
{
	[Serializable]
	public class TuZhuangConfig : JsonData
	{
		public float TankDefaultIllumFactor;
		public float TankDiedIllumFactor;
		public float TankTuZhuangIllumFactor;
		public float MainTextureDefaultSaturationAmount;
		public float MainTextureDiedSaturationAmount;
		public float MainTextureTuZhuangSaturationAmount;
		public float BlendTextureDefaultSaturationAmount;
		public float BlendTextureDiedSaturationAmount;
		public float BlendTextureTuZhuangSaturationAmount;
		public Vector2 TankTuZhuangTextureTiling;

		public float LightPower;
		public float LightInterval;
		public float LightDurationTime;

		public float LightSpeedX;
		public float LightSpeedY;
		public Vector2 LightOffSet;
		public Vector2 LightTexTiling;
	}
}
