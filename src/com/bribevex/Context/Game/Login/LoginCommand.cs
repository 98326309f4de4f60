/*
 * Defines the login commands: a shared base class injects the login model, signal manager and
 * service, and a message-handling variant also injects the raw message content.
 * LoginQuitGameCommand re-enables relogin, dispatches the relogin signal and then logs out through
 * the SDK manager.
 */
using com.bribevex.Common;
using com.bribevex.ChannelSDK;
using com.bribevex.SDK.UI;

namespace com.bribevex.Context.Game.Login
{
    public abstract class LoginBaseCommand : CommandBase
    {
        [Inject]
        public LoginModel Model { get; set; }

        [Inject]
        public LoginSignalManager SignalManager { get; set; }
        
        [Inject]
        public IGSService Service { get; set; }
    }

    /// <summary>
    /// MessageContent is typed as object, so each subclass must cast it to the message type it
    /// expects.
    /// </summary>
    public abstract class LoginBaseMessageHandleCommand : LoginBaseCommand, IMessageHandleCommand
    {
        [Inject]
        public object MessageContent { get; set; }
    }

    /// <summary>
    /// login start
    /// </summary>
    public class LoginStartCommand : CommandBase
    {
        public override void Execute()
        {
        }
    }

    public class CreateHumanCommand : LoginBaseCommand
    {
        [Inject]
        public int TemplateId { get; set; }

        [Inject]
        public string Name { get; set; }

        public override void Execute()
        {
            // A null or empty name ends the command before any length check.
            if (string.IsNullOrEmpty(Name))
            {
                return;
            }
            // Spaces are stripped before measuring, so "a b" counts as 2 characters.
            int nameLength = Name.Replace(" ", "").Length;
        }
    }

    public class LoginEnterCommand : LoginBaseCommand
    {
        [Inject]
        public bool isDefault { get; set; }

        public override void Execute()
        {
        }
    }

    public class ShowReloginMessageBoxCommand : LoginBaseCommand
    {
        public override void Execute()
        {
        }
    }

    public class ReloginCommand : LoginBaseCommand
    {
        public override void Execute()
        {
        }

        /// <summary>
        /// Static, so one flag is shared by every ReloginCommand instance; LoginQuitGameCommand
        /// sets it back to true.
        /// </summary>
        public static bool IsCanUse = true;
    }

    public class LoginQuitGameCommand : LoginBaseCommand
    {
        public override void Execute()
        {
            // The flag is set before the relogin signal goes out, so the ReloginCommand bound to
            // that signal in LoginContext sees it as true.
            ReloginCommand.IsCanUse = true;
            // The signal is reached through the singleton here, not through the injected
            // SignalManager property.
            Singleton<LoginSignalManager>.Instance.CommandSignalManager.ReloginSignal.Dispatch();
            AllSDKManager.Logout();
        }
    }

    public class LoginRefreshChooseServerCommand : LoginBaseCommand
    {
        public override void Execute()
        {
        }
    }
}
