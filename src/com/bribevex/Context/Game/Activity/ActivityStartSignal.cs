/*
 * Parameterless signal that starts the activity context and its start command.
 */
namespace com.bribevex.Context.Game.Activity
{
    public class ActivityStartSignal : strange.extensions.signal.impl.Signal
    {
        public ActivityStartSignal()
        {
            
        }
    }
}
