/*
 * Start command for the marquee context; its Execute does nothing, so starting the context
 * performs no setup.
 */
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using UnityEngine;

namespace com.bribevex.Context.Game.GuangBo
{
    /// <summary>
    /// 跑马灯启动命令
    /// </summary>
    public class GuangBoStartCommand : CommandBase
    {
        #region Overrides of CommandBase

        public override void Execute()
        {
        }
        #endregion
    }
}
