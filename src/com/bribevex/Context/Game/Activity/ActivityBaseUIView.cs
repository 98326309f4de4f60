/*
 * Optional view base that injects the activity model and signal manager, letting activity screen
 * views read state and raise signals directly.
 */
using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game.Activity
{
    /// <summary>
    /// 此UIView并非强制使用，则书写规范请对应开启界面的Command中命名空间下的BaseUIView
    /// </summary>
    public abstract class ActivityBaseUIView : UIView
    {
        [Inject]
        public ActivityModel Model { get; set; }

        [Inject]
        public ActivitySignalManager SignalManager { get; set; }
    }
}
