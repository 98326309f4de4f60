/*
 * Holds string constants named after 3D game events. Each value is the constant's name lowercased
 * with the underscore removed; for example, Cast_Ball is "castball". Any new constant needs a
 * value that no other constant uses, or the two cannot be told apart.
 */
namespace com.bribevex.Context.Game3D.constants
{
	/// <summary>
	/// Message type.
	/// </summary>
	public class Message3DType
	{		
		public const string Init_Game = "initgame";

		public const string Exit_Game = "exitgame";

		public const string Cast_Ball = "castball";

		public const string Create_Ball = "createball";

		public const string Remove_Ball = "removeball";

		public const string Game_Success = "gamesuccess";

		public const string Restart_Game = "restartgame";

		public const string Clear_Table = "cleartable";

		public const string Use_Color_Ball = "usecolorball";

		public const string Use_Bomb_Ball = "usebombball";

		public const string Play_Bomb_Ball = "playbombball";

		public const string Start_End = "startend";

		public const string Up_Camera = "upcamera";

		public const string Update_Skin = "updateskin";

		public const string Update_Table = "updatetable";

		public const string Add_Buff = "addbuff";

		public const string Remove_Buff = "removebuff";

		public const string Init_Guide = "initguide";
	}
}
