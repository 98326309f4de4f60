/*
 * Brick command base that also receives the handled message as an injected object.
 */
namespace com.bribevex.Context.Game.Brick
{
    public abstract class BrickBaseMessageHandleCommand : BrickBaseCommand, IMessageHandleCommand
    {
        [Inject]
        public object MessageContent { get; set; }
    }
}
