using com.bribevex.Context.Game.Activity;

namespace com.bribevex.Activity
{
    /// <summary>
    /// 新人奖励主界面
    /// </summary>
    public class NewerAwardUIView : ActivityBaseUIView
    {
    }
}
