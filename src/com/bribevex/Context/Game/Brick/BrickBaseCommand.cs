/*
 * Base for Brick commands: each gets the Brick model, the Brick signal manager and an IGSService
 * by injection.
 */
namespace com.bribevex.Context.Game.Brick
{
    public abstract class BrickBaseCommand : CommandBase
    {
        [Inject]
        public BrickModel Model { get; set; }
        [Inject]
        public BrickSignalManager SignalManager { get; set; }
        [Inject]
        public IGSService Service { get; set; }
    }
}
