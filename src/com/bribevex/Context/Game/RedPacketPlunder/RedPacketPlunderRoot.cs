/*
 * MonoBehaviour root that creates the plunder context in Awake and passes itself as the context
 * view.
 */
using UnityEngine;

namespace com.bribevex.Context.Game.RedPacketPlunder
{
    public class RedPacketPlunderRoot : ContextRoot<RedPacketPlunderRoot, RedPacketPlunderContext>
    {
        /// <summary>
        /// Awake
        /// </summary>
        void Awake()
        {
            Context = new RedPacketPlunderContext(this);
        }
    }
}
