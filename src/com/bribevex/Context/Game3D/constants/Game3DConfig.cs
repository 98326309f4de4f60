/*
 * Static configuration for the 3D game: resource paths for prefabs, table models and table
 * materials, colour and scale arrays, and string tables of numbers and suffixes. Every member is
 * public and static, so each array is one shared instance that any caller can read or replace.
 * ballTextures starts null and is filled only when LoadBallTextures runs. The path helpers and
 * tables turn zero-based ids into one-based resource names.
 */
using UnityEngine;
using com.bribevex.Context.Game3D.vo;

namespace com.bribevex.Context.Game3D.constants
{
	public class Game3DConfig
	{
		public const int LevelFrom = 6;


		/// <summary>
		/// Adds 1 to the id because the resource folders are numbered from 1. For example, tableid
		/// 0 gives "Models/table1/TableBG1Material" and tableid 2 gives
		/// "Models/table3/TableBG3Material".
		/// </summary>
		public static string getBGMaterialPath(int tableid)
		{
			int id = tableid + 1;
			return "Models/table" + id + "/TableBG"+id+"Material";

		}

		public static string[] bgColors = {
			"#3B70A4",
			"#366998",
			"#7A437E",
			"#458E53",
			"#5E77D2",
			"#BE7255"
		};


		/// <summary>
		/// Ten powers of two as strings, from 2^0 = "1" up to 2^9 = "512".
		/// </summary>
		public static string[] numberList = {"1","2","4","8","16","32","64","128","256","512"};

		/// <summary>
		/// Suffix tables whose first entry is the empty string, so index 0 adds no suffix.
		/// </summary>
		public static string[] unitListBase = {"","K","M","G","T","P","E","Y","Z"};
		public static string[] unitListBaseBanshu = {
			"","千","万","亿"
		};
		public static string[] loopListBase = {"R","U","B","S","C","W","Q","W","X","A","F","H","N","O","B","I","D","J","L","V"};
		public static string[] loopListBaseBanshu = {
			"甲","乙","丙","丁","戊","己","庚","辛","壬","癸","子","丑","寅","卯","辰","巳","午","未","申","酉","戌","亥"
		};

		public static Color[] colors = {new Color(255,255,0),
			new Color(102,153,255),
			new Color(255,0,0),
			new Color(105,84,151),
			new Color(248,140,69),
			new Color(10,255,10),
			new Color(181,66,78),
			new Color(110,110,110),
			new Color(254, 192, 7),
			new Color(33, 86, 162)};

		private static Color getColor(Color col)
		{
			return new Color (col.r * 255, col.g * 255, col.b * 255);
		}

		public static float[] ballScales = {1.05f, 1.1f, 1.15f, 1.2f, 1.25f, 1.3f, 1.35f, 1.4f, 1.45f, 1.5f, 1.55f};

		// 道具小球
		public static string prefabRandomBallPath = "Prefabs/Game3D/BallRandom";
		public static string prefabBombBallPath = "Prefabs/Game3D/BombBall";
		public static string prefabShadowPath = "Prefabs/Game3D/SphereShadow";

		public static string prefabCombineEffectPath = "Prefabs/Game3D/ParticleCombine";

		public static string arrowSpherePath = "Prefabs/Game3D/SphereArrow";

		public static string prefabEffectRed = "Prefabs/Game3D/ParticleRed";
		public static string prefabEffectStar = "Prefabs/Game3D/ParticleStar";

		public static float destPosZ = 7.04f;

		public static Texture[] ballTextures;

		/// <summary>
		/// Entries 1 to 5 end their texture path in an underscore. That is the prefix form
		/// LoadBallTextures expects, since it appends the numbers 1 to 10.
		/// </summary>
		public static BallSkinVO[] ballSkins = {
			new BallSkinVO(0,1,"Prefabs/Game3D/Sphere","skin00"),
			new BallSkinVO(1,2,"Prefabs/Game3D/Ball","Models/ball1/ball01_"),
			new BallSkinVO(2,2,"Prefabs/Game3D/Ball","Models/ball2/ball02_"),
			new BallSkinVO(3,2,"Prefabs/Game3D/Ball","Models/ball3/ball03_"),
			new BallSkinVO(4,2,"Prefabs/Game3D/Ball","Models/ball4/ball04_"),
			new BallSkinVO(5,2,"Prefabs/Game3D/Ball","Models/ball5/ball05_")
			};

		/// <summary>
		/// The first argument counts from 0 while the prefab name counts from 1, the same offset
		/// getBGMaterialPath applies.
		/// </summary>
		public static TableModelVO[] tableModels = {
			new TableModelVO(0,"Prefabs/Game3D/TableModel1"),
			new TableModelVO(1,"Prefabs/Game3D/TableModel2"),
			new TableModelVO(2,"Prefabs/Game3D/TableModel3"),
			new TableModelVO(3,"Prefabs/Game3D/TableModel4"),
			new TableModelVO(4,"Prefabs/Game3D/TableModel5"),
			new TableModelVO(5,"Prefabs/Game3D/TableModel6"),
			new TableModelVO(6,"Prefabs/Game3D/TableModel7"),
			new TableModelVO(7,"Prefabs/Game3D/TableModel8"),
			new TableModelVO(8,"Prefabs/Game3D/TableModel9")
		};

		/// <summary>
		/// Each call replaces the shared array with ten new slots, so textures from the previous
		/// skin are dropped. Names are the prefix plus 1 to 10; for example, "Models/ball1/ball01_"
		/// loads ball01_1 through ball01_10. The as-cast leaves a slot null when Resources.Load
		/// finds nothing or the asset is not a Texture.
		/// </summary>
		public static void LoadBallTextures(string skinpath)
		{
			ballTextures = new Texture[10];
			for (int i = 0; i < ballTextures.Length; i++) {
				ballTextures [i]  = Resources.Load (skinpath + (i+1)) as Texture;
			}
		}


	}
}
