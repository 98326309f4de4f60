namespace com.bribevex.SDK
{
    /// <summary>
    /// 补间组件的表现类型：动的是位置、缩放、旋转还是透明度
    /// </summary>
    public enum ActingType
    {
        /// <summary>
        /// 本地位置（From/To 的 x、y、z）
        /// </summary>
        Position = 0,

        /// <summary>
        /// 缩放（From/To 的 x、y，z 保持不变）
        /// </summary>
        Scale = 1,

        /// <summary>
        /// 本地欧拉角（From/To 的 x、y、z）
        /// </summary>
        Rotation = 2,

        /// <summary>
        /// 透明度（From/To 的 x），作用于 CanvasGroup，没有时作用于 Graphic
        /// </summary>
        Alpha = 3,
    }
}
