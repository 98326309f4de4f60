/*
 * Game-wide model held as a singleton; the class declares no members.
 */
using UnityEngine;
using com.bribevex.Common;
namespace com.bribevex.Context.Game
{
    public class GameModel : Common.Singleton<GameModel>
    {
    }
}
