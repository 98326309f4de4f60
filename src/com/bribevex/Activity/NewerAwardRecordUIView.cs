using com.bribevex.Context.Game.Activity;

namespace com.bribevex.Activity
{
    /// <summary>
    /// 新人奖励红包记录界面
    /// </summary>
    public class NewerAwardRecordUIView : ActivityBaseUIView
    {
    }
}
