// Stand-in for Simple Scroll-Snap (DanielLochner.Assets.SimpleScrollSnap): the game's files name its namespace in `using` lines only, so one marker type makes them resolve.
namespace DanielLochner.Assets.SimpleScrollSnap
{
    public class SimpleScrollSnap : UnityEngine.MonoBehaviour
    {
    }
}
