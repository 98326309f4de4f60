/*
 * Abstract view base that injects the shared BallModel and BallSignalManager into Ball panel
 * views.
 */
using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game.Ball
{
    public abstract class BallBaseUIView : UIView
    {
        [Inject]
        public BallModel Model { get; set; }

        [Inject]
        public BallSignalManager SignalManager { get; set; }
    }
}
