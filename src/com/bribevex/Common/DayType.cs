namespace com.bribevex.Common
{
    /// <summary>
    /// 场景的昼夜类型（场景表 scene）
    /// </summary>
    public enum DayType
    {
        Day = 0,
        Night = 1,
    }
}
