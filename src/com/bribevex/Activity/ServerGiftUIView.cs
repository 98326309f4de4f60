using com.bribevex.Context.Game.Activity;

namespace com.bribevex.Activity
{
    /// <summary>
    /// 开服豪礼（服务器赠送奖励）界面
    /// </summary>
    public class ServerGiftUIView : ActivityBaseUIView
    {
    }
}
