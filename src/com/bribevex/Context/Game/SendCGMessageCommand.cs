/*
 * Command bound to the send-message signal; its injected CommandParam carries the message object,
 * a response callback and two flags for the minimum send interval and reconnect.
 */
namespace com.bribevex.Context.Game
{
    using System;
    using Common;

    public class SendCGMessageCommand : GameBaseCommand
    {
        public class CommandParam
        {
            public object Message;
            public Action ResponseCallback;
            public bool IgnoreMinSendMessageInterval;
            public bool IgnoreReconnect;
        }

        [Inject]
        public CommandParam Param { get; set; }

        public override void Execute()
        {
        }

    }
}
