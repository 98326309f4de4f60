/*
 * Holds enumerations that other code uses as shared keys. The file has no methods and no state.
 * TankDataType and TankViewDataType give each member its own bit, so several members can be packed
 * into one int mask. The tank kind, skill class and hit direction enums count up from zero behind
 * an Invalid of -1 and end with a Count member. Tag and StageBattleType are small implicit
 * sequences, and SpriteId writes an explicit number on every member, so an int stored anywhere
 * keeps its meaning only while these numbers stay put.
 */
namespace com.bribevex.Common
{
    /// <summary>
    /// Bit flags for parts of a tank's data, starting at 1 &lt;&lt; 1 (value 2). A mask is built
    /// with | and tested with &amp;: HP | Name = 8 | 16 = 24, so (24 &amp; HP) != 0 is true and (24
    /// &amp; State) is 0. All is one more separate bit (1024), not the union of the others, so HP |
    /// Name | State never equals All and (All &amp; HP) is 0. There is no Flags attribute, so
    /// ToString of a combined value such as 24 prints "24".
    /// </summary>
    public enum TankDataType
    {
        /// <summary>
        /// Zero is the empty mask and the default value. Because x &amp; 0 is always 0, an &amp;
        /// test against Invalid can never succeed; compare with == instead. Value 1 (bit 0) belongs
        /// to no member.
        /// </summary>
        Invalid = 0,

        //!< 坦克－战斗飘字
        CombatText = 1 << 1,
        //!< 坦克－销毁
        Destroy = 1 << 2,
        //!< 坦克－HP
        HP = 1 << 3,
        //!< 坦克－名字
        Name = 1 << 4,
        //!< 坦克－状态
        State = 1 << 5,
        //!< 坦克－坦克状态进度：推进位置
        TuiJin = 1 << 6,
        //!< 坦克－护甲
        Blindage = 1 << 7,
        //!< 坦克－行动报告
        ReportAction = 1 << 8,
        //!< 坦克－选择技能
        SelectSkill = 1 << 9,
        //!< 坦克－全部
        All = 1 << 10,
    }

    /// <summary>
    /// Tank kinds as ordinals. Invalid is -1, so HeavyTank starts at 0 and each later member adds
    /// 1, making the real kinds 0 to 4 and usable directly as array indices.
    /// </summary>
    public enum TankSubType
    {
        /// <summary>
        /// -1 lies outside any 0-based index range, so a kind marked Invalid can be told apart from
        /// HeavyTank. default(TankSubType) is still 0, which is HeavyTank, not Invalid.
        /// </summary>
        Invalid = -1,  //!< 无效

        HeavyTank,     //!< 重坦
        MediumTank,    //!< 中坦
        LightTank,     //!< 轻坦
        TankDestroyer, //!< 坦克歼击车
        SelfPropelledGun, //!< 自行火炮

        /// <summary>
        /// Count is 5, the number of real kinds, as long as it stays last. A loop from 0 to Count -
        /// 1 visits each kind once, and a member added after Count would fall outside that loop.
        /// </summary>
        Count,         //!< 数量
    }

    /// <summary>
    /// Flags for view events on a tank, built the same way as TankDataType. The two are separate
    /// types, but a cast between them keeps the number. Destroy (4) maps to Destroy, while Create
    /// (2) becomes TankDataType.CombatText and YinCang (8) becomes TankDataType.HP.
    /// </summary>
    public enum TankViewDataType
    {
        /// <summary>
        /// Zero means no event bit is set, and it is the default value of the type.
        /// </summary>
        Invalid = 0,

        //!< 创建
        Create = 1 << 1,
        //!< 销毁
        Destroy = 1 << 2,

        /// <summary>
        /// YinCang is bit 3, value 8, and combines with the others; for example Create | YinCang =
        /// 2 | 8 = 10.
        /// </summary>
        YinCang = 1 << 3,
    }

    /// <summary>
    /// First-level skill categories numbered by position, from TuiJin 0 through XiuLi 8. Inserting
    /// a member anywhere except just before Count renumbers every member after it, which changes
    /// the meaning of any int already stored for those members.
    /// </summary>
    public enum TankSkillFirstClass
    {
        /// <summary>
        /// Invalid is -1 as in the other ordinal enums, while default(TankSkillFirstClass) is 0,
        /// that is TuiJin.
        /// </summary>
        Invalid = -1,  //!< 无效

        TuiJin,        //!< 推进
        SheJi,         //!< 射击
        ZhuangTian,    //!< 装填
        MiaoZhunZhuanXiang,  //!< 瞄准转向
        ChongZhuang,   //!< 冲撞
        YanHu,         //!< 掩护
        YinCang,       //!< 隐藏
        /// <summary>
        /// YanTi is 7 purely by its position; XiuLi after it is 8.
        /// </summary>
        YanTi,
        XiuLi,        //!< 修理

        /// <summary>
        /// Count is 9 and equals the number of real categories only while it stays the last member.
        /// </summary>
        Count,         //!< 数量
    }

    /// <summary>
    /// Second-level skill categories with the same layout: YiDongSheJi 0 through MiaoZhunZhuangTian
    /// 4. The type itself links no member to a TankSkillFirstClass value, so any pairing between
    /// the two levels is kept elsewhere.
    /// </summary>
    public enum TankSkillSecondClass
    {
        Invalid = -1,  //!< 无效

        YiDongSheJi,        //!< 移动射击
        JingZhiSheJi,       //!< 静止射击
        RaoHouSheJi,        //!< 绕后射击
        YinCangZhuangTian,  //!< 隐藏装填
        MiaoZhunZhuangTian, //!< 瞄准装填

        /// <summary>
        /// Count is 5 here.
        /// </summary>
        Count,         //!< 数量
    }

    /// <summary>
    /// Ordinal directions: Forward 0, Side 1, Backward 2, with Invalid -1 meaning no direction.
    /// </summary>
    public enum TankHitDirection
    {
        Invalid = -1,  //!< 无效

        Forward,   //!< 正面
        Side,      //!< 侧面
        Backward,  //!< 背面

        /// <summary>
        /// Count is 3 and can size a per-direction array. Indexing such an array with Invalid (-1)
        /// throws IndexOutOfRangeException.
        /// </summary>
        Count,     //!< 数量
    }

    /// <summary>
    /// Values numbered implicitly 0 to 3. ToString and Enum.Parse work with member names, so
    /// renaming a member changes the text produced and accepted even though its number stays the
    /// same.
    /// </summary>
    public enum Tag
    {
        /// <summary>
        /// Untagged is 0 and therefore the default value.
        /// </summary>
        Untagged = 0,
        MainCamera,
        UIRoot,
        ColliderTrigger
    }

    /// <summary>
    /// Battle kind of a stage. There are no explicit numbers, so Pve is 0 and Pvp is 1.
    /// </summary>
    public enum StageBattleType
    {
        /// <summary>
        /// Because Pve is 0, default(StageBattleType) and any unassigned field of this type read as
        /// Pve.
        /// </summary>
        Pve,  //固定战斗
        Pvp,  //玩家战斗
    }


    /// <summary>
    /// Every sprite identifier has its number written out, so moving a line keeps its value. A new
    /// member needs a number no other member uses. The compiler accepts duplicates, and for a
    /// shared number ToString may return either name.
    /// </summary>
    public enum SpriteId
    {
        /// <summary>
        /// finger is 0, so default(SpriteId) and any unassigned SpriteId field resolve to finger.
        /// </summary>
        finger = 0,

        jibi3D = 1,

        partical2d = 2,

        randomball = 3,

        shadow00 = 4,

        shadow01 = 5,

        Shou3D = 6,

        skin00 = 7,

        skin001 = 8,

        skin01 = 9,

        skin11 = 10,

        skin12 = 11,

        tail = 12,

        /// <summary>
        /// The Battle3_ members begin at 13 and run to Battle3_ZhuanPan1_0 = 178. Numbers do not
        /// follow the suffix digits here: Bg1 is 13, Bg3 is 14 and Bg2 is 15.
        /// </summary>
        Battle3_Image_Skin1_Bg1 = 13,

        Battle3_Image_Skin1_Bg3 = 14,

        Battle3_Image_Skin1_Bg2 = 15,

        Battle3_Image_Skin1_Bg4 = 16,

        Battle3_bg_1 = 17,

        Battle3_bg_2 = 18,

        Battle3_btn_ballskin = 19,

        Battle3_btn_close = 20,

        Battle3_btn_close2 = 21,

        Battle3_btn_common1 = 22,

        Battle3_btn_common2 = 23,

        Battle3_btn_common4 = 24,

        Battle3_btn_common5 = 25,

        Battle3_btn_common6 = 26,

        Battle3_btn_common7 = 27,

        Battle3_btn_common8 = 28,

        Battle3_btn_refresh = 29,

        Battle3_btn_setting = 30,

        Battle3_btn_setting1 = 31,

        Battle3_btn_setting2 = 32,

        Battle3_btn_skin = 33,

        Battle3_btn_turntable = 34,

        Battle3_img_icon1 = 35,

        Battle3_img_lock = 36,

        Battle3_img_music = 37,

        Battle3_img_num_bg = 38,

        Battle3_img_progressbar_1 = 39,

        Battle3_img_progressbar_2 = 40,

        Battle3_img_resbar_bg = 41,

        Battle3_img_shake = 42,

        Battle3_img_shelf = 43,

        Battle3_img_shelf_select = 44,

        Battle3_img_skin_lock = 45,

        Battle3_img_title4 = 46,

        Battle3_img_txt1 = 47,

        Image_GuangXiao02 = 48,

        Battle3_Shou = 49,

        Battle3_Shou_1 = 50,

        Battle3_img_item1 = 51,

        Battle3_img_item1_Big = 52,

        Battle3_img_item2 = 53,

        Battle3_img_item2_Big = 54,

        Battle3_img_item3 = 55,

        Battle3_img_item3_Big = 56,

        Battle3_img_item4 = 57,

        Battle3_img_item4_Big = 58,

        Battle3_img_item4_Small = 59,

        Battle3_item_5 = 60,

        Battle3_btn_reborn = 61,

        Battle3_img_flag3 = 62,

        Battle3_img_flagicon1 = 63,

        Battle3_img_flagicon2 = 64,

        Battle3_img_gift0 = 65,

        Battle3_img_gift1 = 66,

        Battle3_img_gift2 = 67,

        Battle3_img_gift3 = 68,

        Battle3_img_gift_frame = 69,

        Battle3_img_title1 = 70,

        Battle3_img_title2 = 71,

        Battle3_img_title3 = 72,

        Battle3_img_title_bg = 73,

        Battle3_home_bg2 = 74,

        Battle3_home_bg3 = 75,

        Battle3_home_star1 = 76,

        Battle3_home_star2 = 77,

        Battle3_home_star3 = 78,

        Battle3_home_title = 79,

        Battle3_Image_TongGuanHongBao = 80,

        Battle3_Butten_QiuQiu_ShengYin1 = 81,

        Battle3_Butten_QiuQiu_ShengYin2 = 82,

        Battle3_Butten_QiuQiu_ZhenDong1 = 83,

        Battle3_Butten_QiuQiu_ZhenDong2 = 84,

        Battle3_Butten_ZhuanPan2 = 85,

        Battle3_Button_Normal_HongBao = 86,

        Battle3_Button_TongGuanHongBao = 87,

        Battle3_Image_GuanQia_GongGao_LaBa = 88,

        Battle3_Image_GuanQia_PaoMaDeng = 89,

        Battle3_Image_HongBao = 90,

        Battle3_Image_HongBao1 = 91,

        Battle3_Image_LianJi = 92,

        Battle3_Image_LiuGuang = 93,

        Battle3_Image_LuXiang02 = 94,

        Battle3_Image_QiuQiu_Ball_0 = 95,

        Battle3_Image_QiuQiu_Ball_1 = 96,

        Battle3_Image_QiuQiu_Ball_2 = 97,

        Battle3_Image_QiuQiu_Ball_3 = 98,

        Battle3_Image_QiuQiu_Ball_4 = 99,

        Battle3_Image_QiuQiu_Ball_5 = 100,

        Battle3_Image_QiuQiu_DaoJuDi = 101,

        Battle3_Image_QiuQiu_FanYe1 = 102,

        Battle3_Image_QiuQiu_FanYe2 = 103,

        Battle3_Image_QiuQiu_ShuZiKuang = 104,

        Battle3_Image_QiuQiu_WeiJieSuo = 105,

        Battle3_Image_QiuQiu_XuanZhong = 106,

        Battle3_Image_QiuQiu_YeBiao1 = 107,

        Battle3_Image_QiuQiu_YeBiao2 = 108,

        Battle3_Panel_QiuQiu_DaoJuKuang = 109,

        Battle3_Panel_QiuQiu_JieSuan_XinXiDi = 110,

        Battle3_Panel_QiuQiu_JinBiDi = 111,

        Battle3_Panel_QiuQiu_JinDuTiao = 112,

        Battle3_Panel_QiuQiu_XinXiDi = 113,

        Battle3_Panel_QiuQiu_XinXiKuang = 114,

        Battle3_Panel_XinShouKuang = 115,

        /// <summary>
        /// Each skin has five members numbered in the order _1, _B_3, _2, _B_1, _B_2; for example
        /// Skin0 uses 116 to 120, with Skin0_2 = 118. Skin10 (126 to 130) comes right after Skin1,
        /// before Skin2. So Battle3_Image_Skin{n}_1 equals 116 + 5n only for n = 0 and 1. For n = 2
        /// to 9 it is 121 + 5n; for example Skin9_1 = 121 + 45 = 166.
        /// </summary>
        Battle3_Image_Skin0_1 = 116,

        Battle3_Image_Skin0_B_3 = 117,

        Battle3_Image_Skin0_2 = 118,

        Battle3_Image_Skin0_B_1 = 119,

        Battle3_Image_Skin0_B_2 = 120,

        Battle3_Image_Skin1_1 = 121,

        Battle3_Image_Skin1_B_3 = 122,

        Battle3_Image_Skin1_2 = 123,

        Battle3_Image_Skin1_B_1 = 124,

        Battle3_Image_Skin1_B_2 = 125,

        /// <summary>
        /// Skin10's block sits here, between Skin1's block and Skin2's block.
        /// </summary>
        Battle3_Image_Skin10_1 = 126,

        Battle3_Image_Skin10_B_3 = 127,

        Battle3_Image_Skin10_2 = 128,

        Battle3_Image_Skin10_B_1 = 129,

        Battle3_Image_Skin10_B_2 = 130,

        Battle3_Image_Skin2_1 = 131,

        Battle3_Image_Skin2_B_3 = 132,

        Battle3_Image_Skin2_2 = 133,

        Battle3_Image_Skin2_B_1 = 134,

        Battle3_Image_Skin2_B_2 = 135,

        Battle3_Image_Skin3_1 = 136,

        Battle3_Image_Skin3_B_3 = 137,

        Battle3_Image_Skin3_2 = 138,

        Battle3_Image_Skin3_B_1 = 139,

        Battle3_Image_Skin3_B_2 = 140,

        Battle3_Image_Skin4_1 = 141,

        Battle3_Image_Skin4_B_3 = 142,

        Battle3_Image_Skin4_2 = 143,

        Battle3_Image_Skin4_B_1 = 144,

        Battle3_Image_Skin4_B_2 = 145,

        Battle3_Image_Skin5_1 = 146,

        Battle3_Image_Skin5_B_3 = 147,

        Battle3_Image_Skin5_2 = 148,

        Battle3_Image_Skin5_B_1 = 149,

        Battle3_Image_Skin5_B_2 = 150,

        Battle3_Image_Skin6_1 = 151,

        Battle3_Image_Skin6_B_3 = 152,

        Battle3_Image_Skin6_2 = 153,

        Battle3_Image_Skin6_B_1 = 154,

        Battle3_Image_Skin6_B_2 = 155,

        Battle3_Image_Skin7_1 = 156,

        Battle3_Image_Skin7_B_3 = 157,

        Battle3_Image_Skin7_2 = 158,

        Battle3_Image_Skin7_B_1 = 159,

        Battle3_Image_Skin7_B_2 = 160,

        Battle3_Image_Skin8_1 = 161,

        Battle3_Image_Skin8_B_3 = 162,

        Battle3_Image_Skin8_2 = 163,

        Battle3_Image_Skin8_B_1 = 164,

        Battle3_Image_Skin8_B_2 = 165,

        Battle3_Image_Skin9_1 = 166,

        Battle3_Image_Skin9_B_3 = 167,

        Battle3_Image_Skin9_2 = 168,

        Battle3_Image_Skin9_B_1 = 169,

        Battle3_Image_Skin9_B_2 = 170,

        Battle3_Butten_QiuQiu_TiXian_JiLu = 171,

        Battle3_Butten_QiuQiu_TiXian_WeiXuan = 172,

        Battle3_Image_TiXian_XinRenZhuanXiang = 173,

        Battle3_img_balance_bg = 174,

        Battle3_img_tag_normal = 175,

        Battle3_img_tag_select2 = 176,

        Battle3_ZhuanPan_0 = 177,

        Battle3_ZhuanPan1_0 = 178,

        /// <summary>
        /// Members without the Battle3_ prefix begin here at 179.
        /// </summary>
        Image_DaGong_BanZhuan = 179,

        Image_DaGong_SaoDi = 180,

        Image_DaGong_WaiMai = 181,

        Image_DaGong_XiWan = 182,

        Image_ZhiBi = 183,

        Image_JieSuan_ShengJi = 184,

        Image_ShiBai_ChongWan = 185,

        Image_ShiBai_GuangXiao = 186,

        Image_ShiBai_TuBiao = 187,

        /// <summary>
        /// No member takes 188. Casting 188 to SpriteId still compiles and runs, but it gives an
        /// unnamed value: Enum.IsDefined returns false for it and ToString prints "188".
        /// </summary>
        HongBaoQiangDuo_0 = 189,

        HongBaoQiangDuo1_0 = 190,

        Butten_QiuQiu_MoRen3 = 191,

        Image_GuanQia_GongGao_LaBa = 192,

        Image_GuanQia_PaoMaDeng = 193,

        Image_ShengJi_DaLiangJinBi = 194,

        Image_ShengJi_JinBi = 195,

        Image_ShengJi_SuiJiHongBao = 196,

        Image_ShengJi_XiYouDaoJu = 197,

        Panel_ShengJi_JiangLiKuang = 198,

        Image_GuanKa_DaGong = 199,

        Image_GuanKa_LingHongBao = 200,

        Image_GuanKa_QianBao = 201,

        Image_GuanKa_QianDao = 202,

        Image_GuanKa_TiShiDi = 203,

        Image_GuanKa_TiXian_AnNiu = 204,

        Image_GuanKa_TiXian_Di = 205,

        Image_GuanKa_TiXian_HongBao = 206,

        Image_GuanKa_TouXiangDi = 207,

        Image_GuanKa_TouXiangKuang = 208,

        Image_LingHuaQian = 209,

        Image_ZhuJieMian_YuanDi = 210,

        Image_JieSuan_GuangXiao = 211,

        Image_JieSuan_ShengJiTuBiao = 212,

        Image_Merge_Fail = 213,

        Image_GongXiHuoDe_TuBiao = 214,

        Image_GuangXiao = 215,

        Image_Huode_CaiQiu = 216,

        Image_Huode_Jinbi = 217,

        Image_Huode_ZhaDan = 218,

        Image_Loading_BG1 = 219,

        Image_Loading_BG2 = 220,

        logo = 221,

        Image_ZhuJieMian_BG1 = 222,

        Image_ZhuJieMian_BG1Old = 223,

        Image_ZhuJieMian_BG2 = 224,

        Image_ZhuJieMian_BG2Old = 225,

        Image_ChouShouJi = 226,

        Image_DiBan01 = 227,

        Image_DiBan02 = 228,

        Image_DiBan03 = 229,

        Image_DiBan04 = 230,

        Image_DiBan05 = 231,

        Image_DiBan06 = 232,

        Image_DiBan07 = 233,

        Image_GuanQia_ChongWan = 234,

        Image_GuanQia_PiFu = 235,

        Image_GuanQia_ZhanKai1 = 236,

        Image_GuanQia_ZhanKai2 = 237,

        Image_GuanQia_ZhanKaiDi = 238,

        Image_GuanQia_ZhuTi = 239,

        Image_Home = 240,

        Image_JinBi = 241,

        Image_JinDuTiao = 242,

        Image_JinDuTiaoDi = 243,

        Image_KeLingQu = 244,

        Image_lingHongBao = 245,

        Image_Merge_TiXianHongBao = 246,

        Image_Merge_TongGuanHongBao = 247,

        Image_QiangHongBao = 248,

        Image_RenWu = 249,

        Image_ShangDi = 250,

        Image_SheZhi = 251,

        Image_TiXianDi = 252,

        Image_YuDi = 253,

        Image_ZhuanPan = 254,

        Image_Merge_HongBao = 255,

        Image_ZhuJieMian_AnNiu01 = 256,

        /// <summary>
        /// The numbering jumps from 256 to 258, so 257 has no name.
        /// </summary>
        Image_ZhuJieMian_AnNiu02 = 258,

        Image_ZhuJieMian_AnNiu03 = 259,

        Image_GuanQia_DaoJu_CaiQiu = 260,

        Image_GuanQia_DaoJu_ZhaDan = 261,

        /// <summary>
        /// The numbering jumps from 261 to 263, so 262 has no name either.
        /// </summary>
        Image_ZhuJieMian_DiBan = 263,

        Image_ZhuJieMian_FangKuani = 264,

        Image_ZhuJieMian_FangKuaniTuBiao = 265,

        Image_ZhuJieMian_Jia = 266,

        Image_ZhuJieMian_QiuQiu = 267,

        Image_ZhuJieMian_QiuQiuTuBiao = 268,

        Image_ZhuJieMian_TuBiaoDiBan = 269,

        Image_ZhuJieMian_ZhuoQiu = 270,

        Image_ZhuJieMian_ZhuoQiuTuBiao = 271,

        Iamge_Merge_Restart = 272,

        Image_SheZhi_DiBan = 273,

        Image_SheZhi_Off = 274,

        Image_SheZhi_On = 275,

        Image_SheZhi_YingYue = 276,

        Image_SheZhi_ZhengDong = 277,

        Image_DiBanOld = 278,

        Image_ShiPin = 279,

        Image_Shop_DiBan = 280,

        Image_Shop_Suo = 281,

        Merge_Table_Circle = 282,

        Image_Button01 = 283,

        Image_Button02 = 284,

        Image_ChouJiang_JiDuTiao = 285,

        Image_ChouJiang_JiDuTiaoDi = 286,

        Image_ChouJiang_liHe = 287,

        Image_ChouJiang_XuanZhong = 288,

        Image_ChouJiang_ZhuanPanZhiZheng = 289,

        Image_QiuQiu_ZhuanPan_CaiDeng = 290,

        Image_ChouJiang_CaiQiu = 291,

        Image_ChouJiang_DaHongBao = 292,

        Image_ChouJiang_HongBao = 293,

        Image_ChouJiang_JinBi = 294,

        Image_ChouJiang_ZhaDan = 295,

        Image_ChouJiang_ZhuanPanDi = 296,

        Panel_Merge_ZhuanPan_JinDuDi = 297,

        Panel_Merge_ZhuanPan_JinDuTiao = 298,

        Buttun_AnNiulan = 299,

        Buttun_AnNiulse = 300,

        Image_Cha = 301,

        Image_DiBan = 302,

        Image_HengFu = 303,

        Image_Kuang = 304,

        Image_Mission = 305,

        Image_YuEBZ = 306,

        N_Image_XiaoWu_JuHua = 307,

        Image_TongGuanHongBao = 308,

        btn_setting1 = 309,

        btn_setting2 = 310,

        Butten_QiuQiu_ChongWan = 311,

        Butten_QiuQiu_FanHui = 312,

        Butten_QiuQiu_GuanBi = 313,

        Butten_QiuQiu_HuanSe = 314,

        Butten_QiuQiu_MoRen1 = 315,

        Butten_QiuQiu_MoRen2 = 316,

        Butten_QiuQiu_ShengYin1 = 317,

        Butten_QiuQiu_ShengYin2 = 318,

        Butten_QiuQiu_SheZhi = 319,

        Butten_QiuQiu_ZhenDong1 = 320,

        Butten_QiuQiu_ZhenDong2 = 321,

        Butten_QiuQiu_ZhuTi = 322,

        Butten_ZhuanPan2 = 323,

        Button_Normal_HongBao = 324,

        Button_TongGuanHongBao = 325,

        Image_HongBao1 = 326,

        Image_HongBaoOld = 327,

        Image_LianJi = 328,

        Image_LiuGuang = 329,

        Image_LuXiang02 = 330,

        /// <summary>
        /// Ball sprites run in ball-index order in three sets: Battle3_Image_QiuQiu_Ball_0..5 =
        /// 95..100, these = 331..336, and the _Square3 set = 481..486. Within each set the number
        /// is the set start plus the ball index; for example Image_QiuQiu_Ball_3 = 331 + 3 = 334.
        /// </summary>
        Image_QiuQiu_Ball_0 = 331,

        Image_QiuQiu_Ball_1 = 332,

        Image_QiuQiu_Ball_2 = 333,

        Image_QiuQiu_Ball_3 = 334,

        Image_QiuQiu_Ball_4 = 335,

        Image_QiuQiu_Ball_5 = 336,

        Image_QiuQiu_DaoJu_WanNengQiu = 337,

        Image_QiuQiu_DaoJu_WanNengQiu_Big = 338,

        Image_QiuQiu_DaoJu_ZhaDan = 339,

        Image_QiuQiu_DaoJu_ZhaDan_Big = 340,

        Image_QiuQiu_DaoJuDi = 341,

        Image_QiuQiu_FanYe1 = 342,

        Image_QiuQiu_FanYe2 = 343,

        Image_QiuQiu_JinBi1 = 344,

        Image_QiuQiu_JinBi2 = 345,

        Image_QiuQiu_JinBi_Big = 346,

        Image_QiuQiu_LiHe = 347,

        Image_QiuQiu_ShuZiKuang = 348,

        Image_QiuQiu_WeiJieSuo = 349,

        Image_QiuQiu_XuanZhong = 350,

        Image_QiuQiu_YeBiao1 = 351,

        Image_QiuQiu_YeBiao2 = 352,

        Image_SheZhi_BiaoTiDi = 353,

        Image_SheZhi_GongNengGuan = 354,

        Image_SheZhi_GongNengKai = 355,

        Image_TiXianHongBao = 356,

        Image_YuanBao = 357,

        Image_ZhuanPan_DaHongBao = 358,

        Panel_QiuQiu_DaoJuKuang = 359,

        Panel_QiuQiu_JieSuan_XinXiDi = 360,

        Panel_QiuQiu_JieSuoDi = 361,

        Panel_QiuQiu_JinBiDi = 362,

        Panel_QiuQiu_JinDuDi = 363,

        Panel_QiuQiu_JinDuTiao = 364,

        Panel_QiuQiu_XinXiDi = 365,

        Panel_QiuQiu_XinXiKuang = 366,

        Panel_XinShouKuang = 367,

        Shou = 368,

        Image_QiuQiu_ChongWan_TiaoFu = 369,

        Image_QiuQiu_JieShu_TiaoFu = 370,

        Image_QiuQiu_JieSuan_TiaoFu = 371,

        Button_QianDao_QueDing = 372,

        Image_QianDao_DiBanZheZhao = 373,

        Image_QianDao_HengFu = 374,

        Image_QianDao_HongBao = 375,

        Image_QianDao_YiQianDao = 376,

        Image_QuXiaoAnNiu = 377,

        Panel_QianDaoC_TanChuangKuang1 = 378,

        Image_GongXi_GuangXiao = 379,

        Image_GongXi_HongBao = 380,

        Image_GongXI_ZhiBi = 381,

        Image_HongBao = 382,

        Image_HuoDeHongBao_Cha = 383,

        Image_HuoDeHongBao_ShiPingTuBiao = 384,

        Reward_0 = 385,

        Image_QianDao_BiaoTi = 386,

        Image_QianDao_BiaoTiDi01 = 387,

        Image_QianDao_BiaoTiDi02 = 388,

        Image_QianDao_Gou = 389,

        Image_QianDao_XinXiKuang1 = 390,

        Image_QianDao_XinXiKuang2 = 391,

        Image_QianDao_ZheZhao = 392,

        Image_TongYongDiBan = 393,

        Image_PiFu_AnNiu01 = 394,

        Image_PiFu_AnNiu02 = 395,

        Image_PiFu_AnNiuKuang = 396,

        Image_PiFu_Suo = 397,

        Image_PiFu_Video = 398,

        Image_PiFu_XuanZhongKuang02 = 399,

        Image_XuanKuang = 400,

        /// <summary>
        /// The _Square3 members start here at 401 and run to Image_Skin7_B_2_Square3 = 541. Many
        /// repeat a Battle3_ name with _Square3 appended, but there is no fixed offset between a
        /// pair. Battle3_bg_1 is 17 and bg_1_Square3 is 405, a difference of 388, while
        /// Battle3_btn_close is 20 and btn_close_Square3 is 409, a difference of 389, because
        /// btn_close2_Square3 comes first at 408.
        /// </summary>
        Image_Skin1_Bg1_Square3 = 401,

        Image_Skin1_Bg2_Square3 = 402,

        Image_Skin1_Bg3_Square3 = 403,

        Image_Skin1_Bg4_Square3 = 404,

        bg_1_Square3 = 405,

        bg_2_Square3 = 406,

        btn_ballskin_Square3 = 407,

        btn_close2_Square3 = 408,

        btn_close_Square3 = 409,

        btn_common1_Square3 = 410,

        btn_common2_Square3 = 411,

        btn_common4_Square3 = 412,

        btn_common5_Square3 = 413,

        btn_common6_Square3 = 414,

        btn_common7_Square3 = 415,

        btn_common8_Square3 = 416,

        btn_refresh_Square3 = 417,

        btn_setting1_Square3 = 418,

        btn_setting2_Square3 = 419,

        btn_setting_Square3 = 420,

        btn_skin_Square3 = 421,

        btn_turntable_Square3 = 422,

        img_icon1_Square3 = 423,

        img_lock_Square3 = 424,

        img_music_Square3 = 425,

        img_num_bg_Square3 = 426,

        img_progressbar_1_Square3 = 427,

        img_progressbar_2_Square3 = 428,

        img_resbar_bg_Square3 = 429,

        img_shake_Square3 = 430,

        img_shelf_select_Square3 = 431,

        img_shelf_Square3 = 432,

        img_skin_lock_Square3 = 433,

        img_title4_Square3 = 434,

        img_txt1_Square3 = 435,

        Shou_1_Square3 = 436,

        Shou_Square3 = 437,

        img_item1_Big_Square3 = 438,

        img_item1_Square3 = 439,

        img_item2_Big_Square3 = 440,

        img_item2_Square3 = 441,

        img_item3_Big_Square3 = 442,

        img_item3_Square3 = 443,

        img_item4_Big_Square3 = 444,

        img_item4_Small_Square3 = 445,

        img_item4_Square3 = 446,

        item_5_Square3 = 447,

        btn_reborn_Square3 = 448,

        img_flag3_Square3 = 449,

        img_flagicon1_Square3 = 450,

        img_flagicon2_Square3 = 451,

        img_gift0_Square3 = 452,

        img_gift1_Square3 = 453,

        img_gift2_Square3 = 454,

        img_gift3_Square3 = 455,

        img_gift_frame_Square3 = 456,

        img_title1_Square3 = 457,

        img_title2_Square3 = 458,

        img_title3_Square3 = 459,

        img_title_bg_Square3 = 460,

        home_bg2_Square3 = 461,

        home_bg3_Square3 = 462,

        home_star1_Square3 = 463,

        home_star2_Square3 = 464,

        home_star3_Square3 = 465,

        home_title_Square3 = 466,

        Image_TongGuanHongBao_Square3 = 467,

        Butten_QiuQiu_ShengYin1_Square3 = 468,

        Butten_QiuQiu_ShengYin2_Square3 = 469,

        Butten_QiuQiu_ZhenDong1_Square3 = 470,

        Butten_QiuQiu_ZhenDong2_Square3 = 471,

        Butten_ZhuanPan2_Square3 = 472,

        Button_Normal_HongBao_Square3 = 473,

        Image_GuanQia_GongGao_LaBa_Square3 = 474,

        Image_GuanQia_PaoMaDeng_Square3 = 475,

        Image_HongBao1_Square3 = 476,

        Image_HongBao_Square3 = 477,

        Image_LianJi_Square3 = 478,

        Image_LiuGuang_Square3 = 479,

        Image_LuXiang02_Square3 = 480,

        Image_QiuQiu_Ball_0_Square3 = 481,

        Image_QiuQiu_Ball_1_Square3 = 482,

        Image_QiuQiu_Ball_2_Square3 = 483,

        Image_QiuQiu_Ball_3_Square3 = 484,

        Image_QiuQiu_Ball_4_Square3 = 485,

        Image_QiuQiu_Ball_5_Square3 = 486,

        Image_QiuQiu_DaoJuDi_Square3 = 487,

        Image_QiuQiu_FanYe1_Square3 = 488,

        Image_QiuQiu_FanYe2_Square3 = 489,

        Image_QiuQiu_ShuZiKuang_Square3 = 490,

        Image_QiuQiu_WeiJieSuo_Square3 = 491,

        Image_QiuQiu_XuanZhong_Square3 = 492,

        Image_QiuQiu_YeBiao1_Square3 = 493,

        Image_QiuQiu_YeBiao2_Square3 = 494,

        Panel_QiuQiu_DaoJuKuang_Square3 = 495,

        Panel_QiuQiu_JieSuan_XinXiDi_Square3 = 496,

        Panel_QiuQiu_JinBiDi_Square3 = 497,

        Panel_QiuQiu_JinDuTiao_Square3 = 498,

        Panel_QiuQiu_XinXiDi_Square3 = 499,

        Panel_QiuQiu_XinXiKuang_Square3 = 500,

        Panel_XinShouKuang_Square3 = 501,

        /// <summary>
        /// The Square3 skin blocks keep the five-member layout but list skins in plain order 0 to
        /// 7, so Image_Skin{n}_1_Square3 = 502 + 5n; for n = 7 that gives 537. Skins 8, 9 and 10
        /// have no _Square3 members, so mapping those Battle3 skin sprites to a Square3 sprite
        /// finds no name.
        /// </summary>
        Image_Skin0_1_Square3 = 502,

        Image_Skin0_B_3_Square3 = 503,

        Image_Skin0_2_Square3 = 504,

        Image_Skin0_B_1_Square3 = 505,

        Image_Skin0_B_2_Square3 = 506,

        Image_Skin1_1_Square3 = 507,

        Image_Skin1_B_3_Square3 = 508,

        Image_Skin1_2_Square3 = 509,

        Image_Skin1_B_1_Square3 = 510,

        Image_Skin1_B_2_Square3 = 511,

        Image_Skin2_1_Square3 = 512,

        Image_Skin2_B_3_Square3 = 513,

        Image_Skin2_2_Square3 = 514,

        Image_Skin2_B_1_Square3 = 515,

        Image_Skin2_B_2_Square3 = 516,

        Image_Skin3_1_Square3 = 517,

        Image_Skin3_B_3_Square3 = 518,

        Image_Skin3_2_Square3 = 519,

        Image_Skin3_B_1_Square3 = 520,

        Image_Skin3_B_2_Square3 = 521,

        Image_Skin4_1_Square3 = 522,

        Image_Skin4_B_3_Square3 = 523,

        Image_Skin4_2_Square3 = 524,

        Image_Skin4_B_1_Square3 = 525,

        Image_Skin4_B_2_Square3 = 526,

        Image_Skin5_1_Square3 = 527,

        Image_Skin5_B_3_Square3 = 528,

        Image_Skin5_2_Square3 = 529,

        Image_Skin5_B_1_Square3 = 530,

        Image_Skin5_B_2_Square3 = 531,

        Image_Skin6_1_Square3 = 532,

        Image_Skin6_B_3_Square3 = 533,

        Image_Skin6_2_Square3 = 534,

        Image_Skin6_B_1_Square3 = 535,

        Image_Skin6_B_2_Square3 = 536,

        Image_Skin7_1_Square3 = 537,

        Image_Skin7_B_3_Square3 = 538,

        Image_Skin7_2_Square3 = 539,

        Image_Skin7_B_1_Square3 = 540,

        Image_Skin7_B_2_Square3 = 541,

        /// <summary>
        /// bg1 (542) and bg2 (543) are separate values from Battle3_bg_1 (17) and bg_1_Square3
        /// (405).
        /// </summary>
        bg1 = 542,

        bg2 = 543,

        Image_RenWu_DaGong = 544,

        Image_RenWu_FuLi = 545,

        Image_RenWu_ShiPing = 546,

        Image_RenWu_TongGuan = 547,

        /// <summary>
        /// Butten_QiuQiu_TiXian_JiLu (549) and Butten_QiuQiu_TiXian_WeiXuan (550) share their names
        /// after the prefix with Battle3_ members 171 and 172, but the numbers are unrelated.
        /// </summary>
        Butten_QiuQiu_TiXian_BiaoTiDi = 548,

        Butten_QiuQiu_TiXian_JiLu = 549,

        Butten_QiuQiu_TiXian_WeiXuan = 550,

        Butten_QiuQiu_TiXian_XuanZhong = 551,

        Butten_QiuQiu_TiXian_YuEDi = 552,

        Butten_TiXian_LingQu1 = 553,

        Image_KuaiSuDi = 554,

        Image_ShengJiKuang = 555,

        Image_ShiJIDangZhang = 556,

        Image_TiXian_XinRenZhuanXiang = 557,

        Image_WenZiDi = 558,

        Image_QianBao_AnNiu01 = 559,

        Image_QianBao_AnNiu02 = 560,

        Image_QianBao_AnNiu03 = 561,

        Image_QianBao_JiLu = 562,

        Image_QianBao_XinRen = 563,

        Image_QianBao_YiTiTian = 564,

        Image_QianBao_YuEDi = 565,

        Image_Refresh_Btn = 566,

        Image_RemainCount = 567,

        Image_WalletTab1 = 568,

        Image_WalletTab2 = 569,

        Buttun_01 = 570,

        Buttun_02 = 571,

        Image_HongQuan = 572,

        Image_QianBao_AnNiu = 573,

        Image_QianBao_DaGong = 574,

        Image_QianBao_DiTu = 575,

        Image_QianBao_JinDuDi = 576,

        Image_QianBao_JinDuTiao = 577,

        Image_QianBao_RenWu = 578,

        Image_QianBao_TiXianDiBan = 579,

        Image_QianBao_XiaDi = 580,

        Image_QianBao_XinXiDi = 581,

        Image_QianBao_XinXiDi2 = 582,

        Image_QianBao_XunZhang = 583,
        /// <summary>
        /// These last members continue the count from Image_QianBao_XunZhang = 583 with no gap,
        /// from Menu 584 to main_btn_guanbi 589. The highest number in use is 589.
        /// </summary>
        Menu = 584,
        MenuClose = 585,
        Setting_CloseBtn = 586,
        Setting_GearButton = 587,
        main_btn_gengduo = 588,
        main_btn_guanbi = 589,

    }
}
