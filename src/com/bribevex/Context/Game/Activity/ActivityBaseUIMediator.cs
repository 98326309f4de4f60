/*
 * Optional mediator base that injects the activity model and signal manager so that activity
 * screen mediators can reach shared state.
 */
namespace com.bribevex.Context.Game.Activity
{
    /// <summary>
    /// 此UIMediator并非强制使用，则书写规范请对应开启界面的Command中命名空间下的BaseUIMediator
    /// </summary>
    public abstract class ActivityBaseUIMediator : UIMediator
    {
        [Inject]
        public ActivityModel Model { get; set; }

        [Inject]
        public ActivitySignalManager SignalManager { get; set; }
    }
}
