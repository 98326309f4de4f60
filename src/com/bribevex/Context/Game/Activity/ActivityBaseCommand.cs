/*
 * Base for activity commands that injects the shared activity model, signal manager and game
 * service into every subclass.
 */
namespace com.bribevex.Context.Game.Activity
{
    public abstract class ActivityBaseCommand : CommandBase
    {
        [Inject]
        public ActivityModel Model { get; set; }

        [Inject]
        public ActivitySignalManager SignalManager { get; set; }

        [Inject]
        public IGSService Service { get; set; }
    }
}
