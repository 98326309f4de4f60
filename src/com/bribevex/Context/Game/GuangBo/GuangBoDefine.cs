using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game.GuangBo
{
    /// <summary>
    /// 跑马灯Define
    /// </summary>
    public class GuangBoDefine
    {
        /// <summary>
        /// 跑马灯类型 
        /// </summary>
        public enum GuangBoChannelType
        {
            /// <summary>
            /// 主界面
            /// </summary>
            Main,

            /// <summary>
            /// 抢滴来犀
            /// </summary>
            QiangDiLaiXi,

            /// <summary>
            /// 阵营战
            /// </summary>
            ZhenYing,

            /// <summary>
            /// 竞技场
            /// </summary>
            JingJiChang,

            /// <summary>
            /// 所有场景都有
            /// </summary>
            All,
        }

        /// <summary>
        /// 跑马灯类型和界面name
        /// </summary>
        public static readonly TwoWayDictionary<GuangBoChannelType, List<UIDefine.Name>> sGuangBoUIDic =
        new TwoWayDictionary<GuangBoChannelType, List<UIDefine.Name>>
        {
            {GuangBoChannelType.Main, new List<UIDefine.Name>()
            {
                UIDefine.Name.HallMain,
            }},
            {GuangBoChannelType.QiangDiLaiXi, new List<UIDefine.Name>()
            },
            {GuangBoChannelType.ZhenYing, new List<UIDefine.Name>()
            },
            {GuangBoChannelType.JingJiChang, new List<UIDefine.Name>()
            },
        };

        /// <summary>
        /// 客户端跑马灯类型
        /// </summary>
        public enum ClientGuangBoType
        {
            /// <summary>
            /// 分解装备
            /// </summary>
            ZhuangBeiHuiShou = 1,
            /// <summary>
            /// 坦克置换
            /// </summary>
            TankZhiHuan = 2,
            /// <summary>
            /// 坦克转精
            /// </summary>
            TankZhuanJing = 3,
            /// <summary>
            /// 图装转换
            /// </summary>
            TuZhuang = 4,
            /// <summary>
            /// 玩家等级
            /// </summary>
            Level = 5,
            /// <summary>
            /// 装备配件
            /// </summary>
            EquipPeiJian = 6,
           /// <summary>
           /// 世界频道--定制版 增加世界聊天公告功能
           /// </summary>
            HelloWord=7,  
            /// <summary>
            /// 大溪地战场的全服广播
            /// </summary>
            DaXiYangBiLeiJiJiangLaiXi=20000,
            /// <summary>
            /// The values are explicit, so an int cast to this enum keeps its number. Renumbering
            /// or reordering changes what a stored or received number maps to. These battlefield
            /// types sit in a separate range from 20000, apart from 1 to 7 above.
            /// </summary>
            DaXiYangBiLeiAlreadyLaiXi=20001,
            /// <summary>
            /// 马其诺防线战场跑马灯 
            /// </summary>
            MaQiNuoFangXianJiJiangLaiXi=20002,
            /// <summary>
            /// Together with 20002, this makes the second pair in the 20000 range, one pair per
            /// battlefield. A new battlefield should take the next free numbers, not reuse one.
            /// </summary>
            MaQiNuoFangXianAlreadyLaiXi=20003,
        }
    }
}
