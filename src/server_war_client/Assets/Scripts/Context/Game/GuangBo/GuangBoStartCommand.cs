using com.bribevex.Common;
using com.bribevex.Common.Protocol.New;
using com.bribevex.Context.Game.Global;
using com.bribevex.Context.Hall;
using com.bribevex.Context.Map;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.Common.Chat;
using com.bribevex.Config.Common.SettingConfig.Types;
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
