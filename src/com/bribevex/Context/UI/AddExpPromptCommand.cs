/*
 * Shows a gained-experience prompt: the AddExp amount is formatted through the AddExp
 * text-dictionary entry and dispatched as a prompt signal.
 */
namespace com.bribevex.Context.UI
{
    /// <summary>
    /// 增加战力
    /// </summary>
    public class AddExpPromptCommand : UIBaseCommand
    {
        public class CommandParam
        {
            public long AddExp;
        }
    
        [Inject]
        public CommandParam Param { get; set; }
    
        public override void Execute()
        {
            UISignalManager.ShowPromptSignal.Dispatch(ManagerMediator.TextDict.GetString(Common.TextDictType.AddExp, Param.AddExp));
        }
    }
}
