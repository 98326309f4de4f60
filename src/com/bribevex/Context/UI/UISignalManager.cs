/*
 * Holds one shared instance of each UI signal. UIContext binds every signal here to its command,
 * so dispatching one of these instances runs that command. The type arguments set what a dispatch
 * must pass, for example a UI name to close a UI, or a string and a Transform for QiPaoSignal.
 */
using com.bribevex.Common;
using com.bribevex.SDK;
using strange.extensions.signal.impl;
using UnityEngine;

namespace com.bribevex.Context.UI {
	public class UISignalManager:Singleton<UISignalManager>
	{
		public readonly Signal<OpenUICommand.CommandParam> OpenUISignal = new Signal<OpenUICommand.CommandParam>();
		public readonly Signal<UIDefine.Name> BackOpenFormerUIsSignal = new Signal<UIDefine.Name>();
		public readonly Signal<UIDefine.Name> CloseUISignal = new Signal<UIDefine.Name>();
		public readonly Signal<UIDefine.Name> CloseUIAndPromptSignal = new Signal<UIDefine.Name>();
		public readonly Signal CloseAllUIBeforeChangeSceneSignal = new Signal();
		public readonly Signal<bool> ShowHideAllUISignal = new Signal<bool>();
		public readonly Signal<string> ShowPromptSignal = new Signal<string>();
		public readonly Signal<string, Transform> QiPaoSignal = new Signal<string, Transform>();
		public readonly Signal<OpenMessageBoxCommand.CommandParam> OpenMessageBoxSignal = new Signal<OpenMessageBoxCommand.CommandParam>();
		public readonly Signal ReturnToMainUISignal = new Signal();
		public readonly Signal<IUI3DActorController> ShowUI3DActorSignal = new Signal<IUI3DActorController>();
		public readonly Signal<IUI3DActorController> HideUI3DActorSignal = new Signal<IUI3DActorController>();
        public readonly Signal<bool,SpriteId> ShowOrHideSceneBackgroundSignal = new Signal<bool,SpriteId>();
        public readonly Signal<AddExpPromptCommand.CommandParam> AddExpPromptSignal = new Signal<AddExpPromptCommand.CommandParam>();
        public readonly Signal<ZhanLiChangePromptCommand.CommandParam> ZhanLiChangePromptSignal = new Signal<ZhanLiChangePromptCommand.CommandParam>();
	}
}
