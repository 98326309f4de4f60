using strange.extensions.signal.impl;

namespace com.bribevex.Context
{
    /// <summary>
    /// 每帧的更新信号，参数为经过的秒数
    /// </summary>
    public class TickSignal : Signal<float>
    {
    }
}
