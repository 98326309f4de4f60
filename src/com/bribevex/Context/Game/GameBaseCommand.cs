/*
 * Base class for game commands, giving each subclass an injected GameModel and IGSService.
 */
namespace com.bribevex.Context.Game
{
    public abstract class GameBaseCommand : CommandBase
    {
        [Inject]
        // ReSharper disable once InconsistentNaming
        public GameModel Model { get; set; }
        [Inject]
        public IGSService Service { get; set; }
    }
}
