// Stand-in for the channel SDK's native-to-Unity callback path (UnitySendMessage): hands a callback to the game after the call that started it returns, at the next pass of the player loop.
using System;
using UnityEngine;

namespace com.bribevex.ChannelSDK
{
    internal static class NativeCallback
    {
        /// <summary>Runs the action at the player loop's next timer pass (the next frame when called from outside a frame's update); null is ignored.</summary>
        internal static void Later(Action action)
        {
            if (action == null) return;
            PlayerLoop.After(0f, action);
        }
    }
}
