/*
 * Declares the GuangBo start signal and a singleton that groups GuangBo signals by consumer. Only
 * the command group holds signals: a column signal and a top-notice signal, both carrying a
 * string.
 */
using strange.extensions.signal.impl;
using UnityEngine;
using com.bribevex.Context;
using com.bribevex.Common;
using SimpleJson;

namespace com.bribevex.Context.Game.GuangBo
{
	public class GuangBoStartSignal : Signal{}

	/// <summary>
	/// 广播信号中介
	/// </summary>
	public class GuangBoSignalManager : Singleton<GuangBoSignalManager>
	{
		public class CommandManager
		{
			/// <summary>
			/// GuangBoModel dispatches this with the text of each item it starts playing.
			/// </summary>
			public readonly Signal<string> GuangBoColumnSignal = new Signal<string>();
			public readonly Signal<string> TopNoticeSignal = new Signal<string>();
		}

		public class ViewManager
		{

		}

		public class ServiceManager
		{

		}
 
		public readonly CommandManager CommandSignalManager = new CommandManager() ;
		public readonly ViewManager ViewSignalManager = new ViewManager() ;
		public readonly ServiceManager ServiceSignalManager = new ServiceManager() ;
	}
}
