namespace com.bribevex.SDK
{
    /// <summary>
    /// 界面表现组（TweenGroup）的分组类型
    /// </summary>
    public enum UIActorGroupType
    {
        /// <summary>
        /// 默认组
        /// </summary>
        Default = 0,
    }
}
