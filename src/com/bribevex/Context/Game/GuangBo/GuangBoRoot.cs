using com.bribevex.Common;
using com.bribevex.Context.Game.Login;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.GuangBo
{
    /// <summary>
    /// 跑马灯Root
    /// </summary>
    public class GuangBoRoot : ContextRoot<GuangBoRoot, GuangBoContext>
    {
        /// <summary>
        /// 唤醒方法
        /// </summary>
        void Awake()
        {
            //初始化context
            Context = new GuangBoContext(this);

        }
    }
}
