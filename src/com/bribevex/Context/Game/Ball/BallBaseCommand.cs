/*
 * Gives ball commands the shared ball model, signal manager and service through property
 * injection. Message-handling commands also receive the message content as an injected object.
 */
using strange.extensions.command.impl;
using strange.extensions.implicitBind;
using com.bribevex.Common;

namespace com.bribevex.Context.Game.Ball
{
	/// <summary>
	/// 弹球-Command基类
	/// </summary>
	public abstract class BallBaseCommand : CommandBase
	{
		[Inject]
		public BallModel Model{ get; set; }
		[Inject]
		public BallSignalManager SignalManager{ get; set; }

		[Inject]
		public IGSService Service{ get; set; }





	}

	public abstract class BallBaseMessageHandleCommand : BallBaseCommand, IMessageHandleCommand
	{
		[Inject]
		public object MessageContent{ get; set; }
	}



}
