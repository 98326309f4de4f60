namespace com.bribevex.SDK
{
    /// <summary>
    /// 通用补间表现组件：挂在界面节点上，由代码设置 ActingType、TweenData 后 PerformActing 播放，
    /// 也可被 TweenGroup 成组播放
    /// </summary>
    public class Tween : TweenBase
    {
    }
}
