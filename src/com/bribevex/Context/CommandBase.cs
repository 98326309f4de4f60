/*
 * Base for strange commands that reach the shared UIModel and UISignalManager through Singleton on
 * every access. Execute does nothing, so subclasses override it with their work.
 */
using com.bribevex.Common;
using com.bribevex.Context.UI;
using strange.extensions.command.impl;

namespace com.bribevex.Context
{
    /// <summary>
    /// 命令的基础类：可直接使用UI的Model和SignalManager
    /// </summary>
    public abstract class CommandBase : Command
    {
        public UIModel UIModel
        {
            get { return Singleton<UIModel>.Instance; }
        }

        public UISignalManager UISignalManager
        {
            get { return Singleton<UISignalManager>.Instance; }
        }

        public override void Execute()
        {
        }
    }
}
