/*
 * Base UI mediator for the game context that gets the GameModel injected.
 */
using com.bribevex.Common;
using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game
{
    public abstract class GameBaseUIMediator : UIMediator
    {
        [Inject]
        public GameModel Model { get; set; }
    }
}
