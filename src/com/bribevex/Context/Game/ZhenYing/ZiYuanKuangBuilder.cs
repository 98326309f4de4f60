/*
 * Persistent Unity singleton whose Init method has an empty body.
 */
using com.bribevex.Common;
using com.bribevex.SDK;
using UnityEngine;

namespace com.bribevex.Context.Game.ZhenYing
{
    public class ZiYuanKuangBuilder : UnitySingletonPersistent<ZiYuanKuangBuilder>
    {
        public void Init()
        {
           
        }
    }
}
