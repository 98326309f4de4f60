/*
 * Activity command base that also receives injected message content as an untyped object.
 */
namespace com.bribevex.Context.Game.Activity
{
    public abstract class ActivityBaseMessageHandleCommand : ActivityBaseCommand, IMessageHandleCommand
    {
        [Inject]
        public object MessageContent { get; set; }
    }
}
