/*
 * Base classes that hand battle commands the injected battle model, signal manager and service;
 * the message variant also receives message content.
 */
namespace com.bribevex.Context.Game.Battle
{
    public abstract class BattleBaseCommand : CommandBase
    {
        [Inject]
        public BattleModel Model { get; set; }
    
        [Inject]
        public BattleSignalManager SignalManager { get; set; }

        [Inject]
        public IGSService Service { get; set; }
    }

    public abstract class BattleBaseMessageHandleCommand : BattleBaseCommand, IMessageHandleCommand
    {
        /// <summary>
        /// Typed as object, so subclasses must cast it.
        /// </summary>
        [Inject]
        public object MessageContent { get; set; }
    }
}
