// Stand-in for Unity UI Extensions (UnityEngine.UI.Extensions): the game's files name its namespace in a `using` line only, so one marker type makes it resolve.
namespace UnityEngine.UI.Extensions
{
    public static class UIExtensionMethods
    {
    }
}
