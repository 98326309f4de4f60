/*
 * Defines the start command that BallContext passes to MapBindings. Its Execute is empty, so
 * running it changes nothing.
 */
using UnityEngine;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using com.bribevex.Common;


namespace com.bribevex.Context.Game.Ball
{
	/// <summary>
	/// 开始游戏
	/// </summary>
	public class BallStartCommand : CommandBase
	{
		public override void Execute()
		{

		}
	}
}
