/*
 * Root component whose Awake builds the PlayerContext, passing this component in as the context's
 * view.
 */
using com.bribevex.Common;
using strange.extensions.context.impl;
using UnityEngine;

namespace com.bribevex.Context.Game.Player
{

    /// <summary>
    /// Player的根节点类
    /// </summary>
    public class PlayerRoot : ContextRoot<PlayerRoot, PlayerContext>
    {
        void Awake()
        {
            Context = new PlayerContext(this);
        }
    }
}
