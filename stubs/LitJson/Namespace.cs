// Stand-in for LitJson: the game's files name its namespace in `using` lines only, so one marker type makes them resolve (no LitJson.JsonData, which would clash with com.bribevex.Common.JsonData).
namespace LitJson
{
    /// <summary>
    /// Empty here, unlike LitJson's JsonMapper, which has ToJson and ToObject.
    /// </summary>
    public static class JsonMapper
    {
    }
}
