/*
 * Start command for the activity context; its Execute does no work.
 */
namespace com.bribevex.Context.Game.Activity
{
    public class ActivityStartCommand : CommandBase
    {
        public override void Execute()
        {
            
        }
    }
}
