/*
 * Declares red-point identifiers as one enum nested in RedPointNameDefine, so code refers to them
 * as RedPointNameDefine.RedPointNameType members. The values are not declared in ascending order,
 * and two pairs of names share a value. Lookups by number, enum-to-string conversion and switch
 * statements must therefore allow for aliases.
 */
namespace com.bribevex.Context.UI
{
    /// <summary>
    /// The class has no members of its own besides the nested enum; it only encloses the type name.
    /// </summary>
    public class RedPointNameDefine
    {
        /// <summary>
        /// No underlying type is given, so the enum is int; the largest value, 310150301, is still
        /// below int.MaxValue (2147483647). There is no Flags attribute, so members are separate
        /// identifiers rather than bits to combine. Enum.GetValues lists them sorted by value, not
        /// in declaration order, so ChouKaHotBox (3096) comes after DaShiTankArrayKong6 (3021)
        /// there.
        /// </summary>
        public enum RedPointNameType
        {
            /// <summary>
            /// 主界面抽卡红点
            /// </summary>
            ChouKaZhuJieMian = 1001,

            /// <summary>
            /// 抽卡二级页面轻卡普通
            /// </summary>
            ChouKa2JiJieMianPuTong = 2001,
            /// <summary>
            /// 抽卡二级界面免费抽卡红点
            /// </summary>
            ChouKa2JiJieMianRedCard = 2002,
            /// <summary>
            /// 抽卡三级界面轻卡
            /// </summary>
            ChouKa3ZiKa = 3001,
            /// <summary>
            /// 抽卡三级界面金卡
            /// </summary>
            ChouKa3JinKa = 3002,
            /// <summary>
            /// 抽卡三级界面热门卡
            /// </summary>
            ChouKa3HotKa = 3003,
            /// <summary>
            /// 抽卡三级界面红卡
            /// </summary>
            ChouKa3RedKa = 3004,
            /// <summary>
            /// 抽卡宝箱金宝箱
            /// </summary>
            ChouKaJinBox = 3005,
            /// <summary>
            /// 抽卡宝箱热门宝箱
            /// </summary>
            ChouKaHotBox = 3096,
            /// <summary>
            /// 抽卡宝箱红宝箱
            /// </summary>
            ChouKaRedBox = 3097,
            
            /// <summary>
            /// 阵容界面
            /// </summary>
            ZhenRongZhuJieMian = 1002,
            /// <summary>
            /// The ZhenRong1ChengYuan entries jump across value ranges (32001, 42001, 5000x), so
            /// neighbouring declarations are not neighbouring numbers.
            /// </summary>
            ZhenRong1ChengYuanBtn = 32001,
            ZhenRong1ChengYuanKong1 = 42001,
            ZhenRong1ChengYuanKong1ZhuangBei = 50001,
            ZhenRong1ChengYuanKong1Change = 50002,
            ZhenRong1ChengYuanKong1JinJie = 50003,
            
            /// <summary>
            /// 背包
            /// </summary>
            BagZhuJieMianRed = 1003,
            /// <summary>
            /// Each bag category pairs a base id with the next integer for its New variant, from
            /// 2101/2102 up to 2115/2116.
            /// </summary>
            BagZhuJieMianNew = 1004,
            BagTankErJiJie = 2101,
            BagTankErJiJieNew = 2102,
            BagDaoJuErJiJie = 2103,
            BagDaoJuErJiJieNew = 2104,
            BagEquipErJiJie = 2105,
            BagEquipErJiJieNew = 2106,
            BagXunZhangErJiJie = 2107,
            BagXunZhangErJiJieNew = 2108,
            BagTuZhiErJiJie = 2109,
            BagTuZhiErJiJieNew = 2110,
            BagChengYuanErJiJie = 2111,
            BagChengYuanErJiJieNew = 2112,
            BagMingJiangErJiJie = 2113,
            BagMingJiangErJiJieNew = 2114,
            BagTeJiPopRedpoint = 2115,
            BagTeJiPopNew = 2116,
            
            /// <summary>
            /// These 33xxx ids interleave: the SuiPianBiaoQian members take the odd values 33001 to
            /// 33015 and the New members the even values 33002 to 33016, but they are declared in a
            /// different order than their values.
            /// </summary>
            BagTeJiSuiPianBiaoQian = 33015,
            BagTeJiInBagNew = 33016,
            BagTankNew = 33002,
            BagDaoJuNew = 33004,
            BagEquipNew = 33006,
            BagXunZhangNew = 33008,
            BagTuZhiNew = 33010,
            BagChengYuanNew = 33012,
            BagMingJiangNew = 33014,
            BagTankSuiPianBiaoQian = 33001,
            BagDaoJuSuiPianBiaoQian = 33003,
            BagEquipSuiPianBiaoQian = 33005,
            BagXunZhangSuiPianBiaoQian = 33007,
            BagTuZhiSuiPianBiaoQian = 33009,
            BagChengYuanSuiPianBiaoQian = 33011,
            BagMingJiangSuiPianBiaoQian = 33013,

            /// <summary>
            /// 邮箱
            /// </summary>
            Email = 2114001,

            /// <summary>
            /// 商店
            /// </summary>
            Mainshop = 1150,
            /// <summary>
            /// DuiHuanShop follows Mainshop at 1151, while the ShopXxx members run consecutively
            /// from 2115000 to 2115006 and continue later with ShopShenMi and ShopTeJi at 2115007
            /// and 2115008.
            /// </summary>
            DuiHuanShop = 1151,
            ShopTank = 2115000,
            ShopEquipReward = 2115001,
            ShopShengWangReward = 2115002,
            ShopJunTuanReward = 2115003,
            ShopTuZhi = 2115004,
            ShopMingJiang = 2115005,
            ShopXingYun = 2115006,
            
            /// <summary>
            /// 实战练习
            /// </summary>
            TankShiLian = 2101104,
            
            /// <summary>
            /// 任务、成就界面
            /// </summary>
            RenWuChengJiuZhuJieMian = 1005,
            RenWuBiaoQian = 2201,
            ChengJiuBiaoQian = 2202,
            /// <summary>
            /// 车库管理界面大师
            /// </summary>
            TankDaShiFirst = 4008,
            TankDaShiSecond = 4020,
            
            
            /// <summary>
            /// HuoDongDynamic (1120) is declared after HuoDongStatic (1124) but is numerically
            /// smaller; declaration order carries no numeric meaning in this enum.
            /// </summary>
            HuoDongStatic = 1124,
            HuoDongDynamic = 1120,
            
            /// <summary>
            /// 回收任务界面
            /// </summary>
            HuiShou = 1130,

            KeJi = 1010,
            /// <summary>
            /// 其他功能
            /// </summary>
            FuBen = 1012,
            OtherFunction = 1140,
            ChatZhuJieMian = 1160,
            /// <summary>
            /// ChatSiLiaoBtn, ChatJunTuanBtn and ChatZhenYingBtn share all digits but the first
            /// with the Condition members below (2116001 and 3116001, and so on);
            /// ChatSiLiaoChtFriendCondition adds a trailing 0 to give the eight-digit 31160010.
            /// </summary>
            ChatSiLiaoBtn = 2116001,
            ChatJunTuanBtn = 2116002,
            ChatZhenYingBtn = 2116003,
            ChatSiLiaoCondition = 3116001,
            ChatSiLiaoChtFriendCondition = 31160010,
            ChatJunTuanCondition = 3116002,
            ChatZhenYingCondition = 3116003,
            
            WorldMain = 1170,
            ZhenYin = 2117000,
            YunBiao = 2117001,
            /// <summary>
            /// JiaLiNingMain has the same value, 1180, as RongYaoBeiSai further down, and
            /// JiaLiNingZhenYing shares 2118001 with RongYaoBeiSaiReward. Each pair is one enum
            /// value under two names: they compare equal, cannot both be case labels in one switch,
            /// and ToString on that value may return either name.
            /// </summary>
            JiaLiNingMain = 1180,
            JiaLiNingZhenYing = 2118001,
            WorldListBtn = 2117002,
            ZhenYinCondition = 3117000,
            YunBiaoCondition = 3117001,
            JuDianTouZi = 3117002,
            JuDianChaiFang = 3117003,
            HuSongYaoQing = 3117004,
            
            /// <summary>
            /// 挑战
            /// </summary>
            TiaoZhanMain = 1011,
            
            QiangDiLaiXi = 2101105,
            /// <summary>
            /// The nine-digit ids in this block extend a seven-digit one: QiangDiLaiXiShangHai
            /// 310110501 is a 3, then the 101105 of QiangDiLaiXi 2101105, then 01. The ZhanGong,
            /// MingJiangKong1 and JunTuan condition members below have the same shape.
            /// </summary>
            QiangDiLaiXiShangHai = 310110501,
            QiangDiLaiXiCanYu = 310110502,
            ZhanGongMain = 1013,
            ZhanGongToggle = 2101301,
            ZhanGongCondition = 310130101,
            JinXiuMain = 1006,
            JinXiuMingJiang = 1014,
            MingJiangKong1 = 2101401,
            MingJiangKong1CanShangZhen = 310140101,
            MingJiangKong1CanExhangge = 310140102,
            
            JiaoFei = 2101110,
            JiaoFeiQiYu = 3101111,
            JiaoFeiHasPaoDan = 3101112,
            JiaoFeiTreasureBox = 3101113,
            JingJiChang = 2101100,
            JingJiChangRemainAttackCount = 3101110,
            JingJiChangCanLingReward = 3101100,
            JunTuanMain = 1015,
            JunTuanBuild = 2101501,
            JunTuanBuildCondition = 310150101,
            JunTuanBuildBoxCondition = 310150102,
            JunTuanFuBen = 2101502,
            JunTuanFuBenConditon = 310150201,
            JunTuanFuBenBox1Conditon = 310150202,
            JunTuanFuBenBox2Conditon = 310150203,
            JunTuanShenQingList = 2101503,
            JunTuanShenQingBtnList = 310150301,
            /// <summary>
            /// 装备界面
            /// </summary>
            EquipCanEquip = 41001,
            EquipCanChange = 41002,
            EquipCanShengJi = 41003,
            XunZhangCanEquip = 41013,
            XunZhangCanChange = 41014,
            XunZhangCanJingJie = 41015,
            EquipSlot1 = 31001,
            XunZhangSlot1 = 31005,
            
            /// <summary>
            /// 改造界面
            /// </summary>
            Slot1TankShengJi = 400011,
            Slot1TankJinJie = 400017,
            GaiZao1Condition = 400023,
            Slot1TankShengXing = 400029,
            
            SlotTankShengJiToggle = 30011,
            SlotTankJinJieToggle = 30012,
            GaiZaoToggle = 30013,
            SlotTankShengXingToggle = 30014,
            
            /// <summary>
            /// 坦克阵容坦克1槽位坦克1上设置
            /// </summary>
            Slot1Tank1 = 30001,
            /// <summary>
            /// Slot1Tank1Toggle sits at 2003, next to the ChouKa2JiJieMian values 2001 and 2002,
            /// not near Slot1Tank1 at 30001.
            /// </summary>
            Slot1Tank1Toggle = 2003,
            
            ZhuangJiaMonster = 2101101,
            
            JingYingFuBenMission = 2101200,
            
            PuTongFuBenMission = 2101201,
            RiChangFuBen = 2101202,
            /// <summary>
            /// The RiChangFuBen children run consecutively from 3101202 to 3101208, the first
            /// matching RiChangFuBen 2101202 in all but the first digit; DuoRenFuBen continues the
            /// run at 3101209.
            /// </summary>
            RiChangFuBenChaoPiao = 3101202,
            RiChangFuBenJingYan = 3101203,
            RiChangFuBenZhanJi = 3101204,
            RiChangFuBenJingMiLingJian = 3101205,
            RiChangFuBenYouSeJinShu = 3101206,
            RiChangFuBenShuoMingShu = 3101207,
            RiChangFuBenXiYouGangCai = 3101208,
            DuoRenFuBen = 3101209,
            
            TankHuiShou = 2113000,
            BuJianShou = 2113001,
            MingJiangShou = 2113002,
            TuZhiShou = 2113003,
            ChengYuanShou = 2113004,
            PeiJianHeCheng = 2113005,
            TeJiHuiShou = 2113006,
            
            HaoYou = 2114002,
            HaoYouRequest = 3114003,
            HaoYouZengSongNaiLi = 3114002,
            RankingList = 2114000,
            /// <summary>
            /// 实战演习
            /// </summary>
            ShiZhanYanXi = 2101102,
            ShiZhanYanXiRemainChuZhengTimes = 3101103,
            ShiZhanYanXiCanSaoDang = 3101102,
            /// <summary>
            /// 转晶红点
            /// </summary>
            TankArrayKong1ZhuanJing = 2009,
            /// <summary>
            /// 坦克大师3、4预备位红点（因为要去邪能界面解锁预备位）
            /// </summary>
            DaShiTankArrayKong1 = 3016,
            /// <summary>
            /// DaShiTankArrayKong1 to DaShiTankArrayKong6 run consecutively from 3016 to 3021.
            /// </summary>
            DaShiTankArrayKong2 = 3017,
            
            /// <summary>
            /// 坦克大师3、4预备位红点（因为要去邪能界面解锁预备位）
            /// </summary>
            DaShiTankArrayKong3 = 3018,
            DaShiTankArrayKong4 = 3019,
            DaShiTankArrayKong5 = 3020,
            DaShiTankArrayKong6 = 3021,
            
            /// <summary>
            /// Most 3112xxx entries share all digits but the first with a 2112xxx Toggle entry
            /// further down, as DengJiLiBao 3112000 and DengJiLiBaoToggle 2112000 do. Some break
            /// this pattern: FuLiFangSong is 1121 while FuLiFangSongToggle is 2112007, and
            /// XingYunNvShenToggle 2112024 has no 3112024 entry.
            /// </summary>
            DengJiLiBao = 3112000,
            BuJi = 3112001,
            MeiRiQianDao = 3112002,
            WuWanJinTiao = 3112003,
            ZhaoXianNaShi = 3112004,
            YueKa1 = 3112005,
            YueKa2 = 3112006,
            FuLiFangSong = 1121,
            JiFenZhuanPan1 = 3112008,
            JiFenZhuanPan2 = 3112009,
            XianShiZhuanHuan = 3112010,
            ChengZhangJiJin = 3112011,
            QuanMingFuLi = 3112012,
            FenXiangYouLi = 3112013,
            ShouChongDaLiBao = 3112014,
            HaoHuaQianDao = 3112015,
            XianShiShenZhuangMain = 1122,
            XianShiShenZhuang1 = 2112016,
            XianShiShenZhuang2 = 2112017,
            XingYunNvShenMain = 1123,
            DanChongHuiKui = 3112018,
            XianShiZheKou = 3112019,
            YunYouShangRen1 = 3112020,
            YunYouShangRen2 = 3112021,
            LianChongHaoLi = 3112022,
            JiFenDuiHuan = 3112023,
            ZhouJiJin = 3112025,
            ChongZhiFangSong = 3112026,
            VipFuLiEveryDay = 3112027,
            VipFuLiWeekly = 3112028,
            TuanXiao = 3112029,
            DengJiLiBaoToggle = 2112000,
            BuJiToggle = 2112001,
            MeiRiQianDaoToggle = 2112002,
            WuWanJinTiaoToggle = 2112003,
            ZhaoXianNaShiToggle = 2112004,
            YueKaToggle = 2112005,
            FuLiFangSongToggle = 2112007,
            JiFenZhuanPanToggle = 2112008,
            XianShiZhuanHuanToggle = 2112010,
            ChengZhangJiJinToggle = 2112011,
            QuanMingFuLiToggle = 2112012,
            FenXiangYouLiToggle = 2112013,
            ShouChongDaLiBaoToggle = 2112014,
            HaoHuaQianDaoToggle = 2112015,
            DanChongHuiKuiToggle = 2112018,
            XianShiZheKouToggle = 2112019,
            YunYouShangRenToggle = 2112020,
            LianChongHaoLiToggle = 2112022,
            JiFenDuiHuanToggle = 2112023,
            XingYunNvShenToggle = 2112024,
            ZhouJiJinToggle = 2112025,
            ChongZhiFangSongToggle = 2112026,
            /// <summary>
            /// VIPFuLi and JunBeiJingSaiToggle (2112027, 2112028) carry the same trailing digits as
            /// VipFuLiEveryDay and VipFuLiWeekly (3112027, 3112028).
            /// </summary>
            VIPFuLi = 2112027,
            JunBeiJingSaiToggle = 2112028,
            
            ShopShenMi = 2115007,
            ShopTeJi = 2115008,
            /// <summary>
            /// The ZhenRong1TeJi ids follow the spread of the ZhenRong1ChengYuan ones above, 100 or
            /// 1000 higher: 32101 against 32001, 43001 against 42001, 5100x against 5000x.
            /// </summary>
            ZhenRong1TeJiBtn = 32101,
            ZhenRong1TeJi1 = 43001,
            ZhenRong1TeJi1ZhuangBei = 51001,
            ZhenRong1TeJi1Change = 51002,
            ZhenRong1TeJi1ShengJi = 51003,
            ZhenRong1TeJi1JinJie = 51004,
            FanJiZhan = 2101106,
            
            /// <summary>
            /// Because these share values with JiaLiNingMain and JiaLiNingZhenYing, Enum.Parse of
            /// either name gives the same value, and a stored 1180 cast back to the enum equals
            /// both names.
            /// </summary>
            RongYaoBeiSai = 1180,
            RongYaoBeiSaiReward = 2118001,
            RongYaoBeiSaiJingCaiTimes = 2118002,
            
            RongYaoKuaFuSai = 1181,
            RongYaoKuaFuSaiReward = 2118101,
            RongYaoKuaFuSaiMoBai = 1182,
            
            
            BossMaQiNuo = 2119001,
        }

    }
}
