// Stand-in for the DragonBones runtime: the game's files name its namespace in `using` lines only, so one marker type makes them resolve.
namespace DragonBones
{
    /// <summary>
    /// Empty here, unlike DragonBones' UnityArmatureComponent, which holds an armature and plays
    /// its animations.
    /// </summary>
    public class UnityArmatureComponent : UnityEngine.MonoBehaviour
    {
    }
}
