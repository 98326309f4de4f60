/*
 * Describes one marquee entry. The client constructor stores the flags and the client type, then
 * looks the type up in the client marquee table to fill in the channel and the text. Id, StrParam
 * and IntParam are left as declared for callers to set. If the type has no table row, an error is
 * logged, Content becomes empty and GuangBoChannelType keeps its default, Main.
 */
using System.Collections.Generic;
using com.bribevex.Common;

namespace com.bribevex.Context.Game.GuangBo
{
    /// <summary>
    /// 跑马灯信息
    /// </summary>
    public class GuangBoInfo
    {
        /// <summary>
        /// 瞬间ID
        /// </summary>
        public long Id = -1;

        /// <summary>
        /// 是否为客户端跑马灯
        /// </summary>
        public bool IsClientGuangBo;

        /// <summary>
        /// 跑马灯类型
        /// </summary>
        public GuangBoDefine.GuangBoChannelType GuangBoChannelType;

        /// <summary>
        /// 客户端跑马灯类型
        /// </summary>
        public GuangBoDefine.ClientGuangBoType ClientGuangBoType;

        /// <summary>
        /// 内容参数（按顺序替换)
        /// </summary>
        public List<string> StrParam;

        /// <summary>
        /// 内容参数（按顺序替换）
        /// </summary>
        public List<int> IntParam;

        ///<summary>
        /// 实际内容
        ///</summary>
        public string Content;

        ///<summary>
        /// 是否可以自控制
        ///</summary>
        public bool IsCanControl;

        #region Construction
        /// <summary>
        /// 客户端创建
        /// </summary>
        /// <param name="isClientGuangBo"></param>
        /// <param name="guangBoChannelType"></param>
        public GuangBoInfo(bool isClientGuangBo, GuangBoDefine.ClientGuangBoType guangBoChannelType , bool isCanControl)
        {
            IsClientGuangBo = isClientGuangBo;
            // Despite the parameter name, the second argument is stored as the client marquee type
            // and becomes the table key; the channel is derived from the table afterwards.
            ClientGuangBoType = guangBoChannelType;
            IsCanControl = isCanControl;
            // SetClientData must run after ClientGuangBoType is assigned, because it keys its
            // lookup on that field.
            SetClientData();
        }
        #endregion

        /// <summary>
        /// 赋值客户端跑马灯数据
        /// </summary>
        private void SetClientData()
        {
            if (!TableTemplateClientGuangbo.sClientGuangBoDic.ContainsKey(ClientGuangBoType))
            {
                LogManager.LogError("sClientGuangBoDic not Key" , ClientGuangBoType);
                Content = string.Empty;
                return;
            }

            var clientGuangBo = TableTemplateClientGuangbo.sClientGuangBoDic[ClientGuangBoType];
            // The channel always comes from the table row, never from the caller.
            GuangBoChannelType = clientGuangBo.GuangBoChannelType;

            // Every defined client type is listed and copies the table text unchanged; only a
            // value cast from an undefined number reaches default and gets an empty Content
            // despite having a table row.
            switch (ClientGuangBoType)
            {
                case GuangBoDefine.ClientGuangBoType.ZhuangBeiHuiShou:
                case GuangBoDefine.ClientGuangBoType.TankZhiHuan:
                case GuangBoDefine.ClientGuangBoType.TankZhuanJing:
                case GuangBoDefine.ClientGuangBoType.TuZhuang:
                case GuangBoDefine.ClientGuangBoType.Level:
				case GuangBoDefine.ClientGuangBoType.EquipPeiJian:
				case GuangBoDefine.ClientGuangBoType.HelloWord:
                case GuangBoDefine.ClientGuangBoType.DaXiYangBiLeiJiJiangLaiXi:
                case GuangBoDefine.ClientGuangBoType.DaXiYangBiLeiAlreadyLaiXi:
                case GuangBoDefine.ClientGuangBoType.MaQiNuoFangXianJiJiangLaiXi:
                case GuangBoDefine.ClientGuangBoType.MaQiNuoFangXianAlreadyLaiXi:
                    Content = clientGuangBo.Content;
                    break;

                default:
                    Content = string.Empty;
                    break;
            }
        }

        /// <summary>
        /// 赋值服务器跑马灯数据
        /// </summary>
        private void SetServerData()
        {
           
        }
    }
}
