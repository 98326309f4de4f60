/*
 * Gives the red packet plunder commands one shared base class. Its model, signal manager and
 * IGSService properties are filled by property injection when a command is run through the
 * context's command binder.
 */
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.dispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.impl;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using strange.extensions.sequencer.api;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
using com.bribevex.Common;

namespace com.bribevex.Context.Game.RedPacketPlunder
{
    #region Command
    /// <summary>
    /// Declared abstract, so only subclasses can be bound as commands, and each subclass inherits
    /// these three injected properties.
    /// </summary>
    public abstract class RedPacketPlunderBaseCommand : CommandBase
    {
        [Inject]
        public RedPacketPlunderModel Model { get; set; }

        [Inject]
        public RedPacketPlunderSignalManager SignalManager { get; set; }

        [Inject]
        public IGSService Service { get; set; }
    }
    #endregion
}
