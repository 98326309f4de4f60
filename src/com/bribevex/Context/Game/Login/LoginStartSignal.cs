using com.bribevex.Context.UI;
using com.bribevex.SDK.UI;
using strange.extensions.signal.impl;

namespace com.bribevex.Context.Game.Login
{
    /// <summary>
    /// 登录列表
    /// </summary>
    public class LoginStartSignal : Signal
    {
    }
}
