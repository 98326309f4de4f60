// Stand-in for EasyTouch (HedgehogTeam.EasyTouch): the game's files name its namespace in `using` lines only, so one marker type makes them resolve.
namespace HedgehogTeam.EasyTouch
{
    public class EasyTouch : UnityEngine.MonoBehaviour
    {
    }
}
