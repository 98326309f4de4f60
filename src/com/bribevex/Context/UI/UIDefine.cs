/*
 * Maps each UI identifier to its view class and a prefab slot, and builds the reverse lookup from
 * view class back to identifier. NameDefineDict is the forward table, filled by a static
 * initializer with every GameObject left null. TypeNameDict reads that table on first access and
 * caches a dictionary keyed by view type. Because the cache is built only once, entries that are
 * added or retyped in NameDefineDict after that first read never appear in the reverse lookup. The
 * ordinals of Name also index configuration data, so the order of its members is part of the
 * contract.
 */
using com.bribevex.Activity;
using com.bribevex.Common;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// All members are static and the forward table is built during type initialization. The
    /// initializer calls Dictionary.Add for each entry, so a repeated Name key throws, and that
    /// surfaces as a TypeInitializationException the first time UIDefine is touched. KeyValuePair
    /// is immutable, so filling the GameObject half of an entry means replacing the whole entry
    /// through the indexer; the readonly modifier fixes only the dictionary reference, not its
    /// contents.
    /// </summary>
    public static class UIDefine
    {
        /// <summary>
        /// UI编号必须小于UIConfig.UIData的数目
        /// 因为在UIConfig中是按顺序初始化配置数据的,
        /// 如果不小于会数组越界
        /// </summary> 
        public enum Name
        {
            /// <summary>
            /// Members take implicit values from 0 in declaration order, so BeginnerGuide is 0,
            /// CreateHuman 1, ChipMain 2 and BallMain 5. Inserting, removing or reordering a member
            /// shifts every later value, and with it the configuration slot that member maps to.
            /// </summary>
            BeginnerGuide,
            CreateHuman,
            ChipMain,
            HallMain,
            AntiAddiction, //防沉迷提醒
            BallMain, //钱球赛主界面
            BallEnd,    //钱球赛结束界面
            BallGeXingHua, //各项活动界面
            BallLevelUp,    //当前关卡、用户等级界面
            BallTable,    //榜单界面
            BallRestart,    //再次挑战界面
            BallGetSomethingSuccess,    //领（红包、钱、金币等，只用于一种经济类情况）成功界面
            PrivateAgreement,   //美金红包,玩家协议
            Setting,    //技巧界面
            Turntable,  //概率介绍界面
            RealNameAuthentication, //游戏内的实名认证界面
            RedPacketTiXianJiLu,    //领取红包记录
            RedPacketTiXian,    //领取红包界面
            LanguageSwitch, //切换语言
            Login,  //登录界面
            LoginChooseServer, // 选服
            MessageBox,   //提示框
            MessageBox1,   //提示框带确认框
            MessageBox2,   //提示框带钻石
            MessageBox3,   //提示框带引导图
            MessageTextBox, //输入框
            MessageBoxBuy,   //提示框带监听险情图
            MessageBoxConnection,  //提示框带提示网络类
            SceneLoading,   //加载界面
            NewerAwardRecord,   //新人奖励 红包记录
            NewerAwardMain, //新人奖励 主界面
            ServerGift, //服务器赠送奖励 
            MoneyMain, //钱赛主界面
            MainGame,   //匹配场
            BrickEnd,    //钱砖赛结束界面
            BrickGetSomethingSuccess,    //领（红包、钱、金币等，只用于一种经济类情况）成功界面
            BrickGeXingHua, //各项活动界面
            BrickLevelUp,    //当前关卡、用户等级界面
            BrickMain,   //钱砖赛主界面
            BrickRestart,    //再次挑战界面
            BrickSetting,    //技巧界面
            BrickTable,    //榜单界面
            BrickUpdateVersion, //更新版本界面
            BrickTurntable, //摇奖界面
            BattleMain, //斗钱鸭主界面
            BattleLevelUp, //当前关卡、用户等级界面
            BattleGeXingHua,    //各项活动界面
            BattleTurntable,    //摇奖界面
            BattleTable,    //榜单界面
            BattleEnd,  //结算界面
            BattleRestart,  //再次挑战界面
            BattleGetSomethingSuccess,  //领取对应货币成功界面
            BattleSetting, //技巧界面
            BattleUpdateVersion, //更新版本界面
            RedPacketPlunderMain,    //红包匹配赛主界面
            RedPacketPlunderBattle,    //红包匹配赛参赛花销界面
            RedPacketPlunderNotice,    //红包匹配赛战况播报界面
            SevenDaySign, //新人红包签到界面
            GetRedCoin, //红包到账界面
            TiXian, //提现界面
            RedPackRecord, //红包收支明细界面
            TiXianDes, //提现详情界面
            Wallet, //钱包界面
            Plan, //红包任务界面
            Work, //纸币任务界面
            GetPaperCoin, //获得纸币界面
            GetCoinReward, //获得宝箱界面
            Guide, //红包引导界面
            SignIn, //七日签到界面
            Dividend, //分红界面
            DividendScrp, //分红说明界面
            AdScrp, //广告收益说明界面
            GetXingScrp, //招募说明界面
            EditorBuilder, //预制体配置文件,不做实际使用
            /// <summary>
            /// None is the last of 75 members, with value 74, and EditorBuilder is 73, so the
            /// configuration data must hold at least 75 entries for every member to stay in range.
            /// None, EditorBuilder, BeginnerGuide, CreateHuman, HallMain, LanguageSwitch and
            /// LoginChooseServer have no entry in NameDefineDict, so a lookup by any of them must
            /// handle a missing key.
            /// </summary>
            None,
        }

        /// <summary>
        /// UI打开类型
        /// </summary>
        public enum OpenType
        {
            /// <summary>
            /// FullScreen has value 0 and PopUp has value 1, so an OpenType field left at its
            /// default reads as FullScreen.
            /// </summary>
            FullScreen, //主界面,全屏
            PopUp       //子界面,弹出
        }

        /// <summary>
        /// 界面名 -> 界面类型、资源对象
        /// </summary>
        public static readonly IDictionary<Name, KeyValuePair<Type, GameObject>> NameDefineDict
            = new Dictionary<Name, KeyValuePair<Type, GameObject>>()
        {
            //防沉迷
            { Name.AntiAddiction, new KeyValuePair<Type, GameObject>(typeof(Game.Player.AntiAddictionUIView), null) },
            { Name.RealNameAuthentication, new KeyValuePair<Type, GameObject>(typeof(Game.Player.RealNameAuthenticationUIView), null) },
            //大厅
            { Name.ChipMain, new KeyValuePair<Type, GameObject>(typeof(Game.Activity.ChipMainUIView), null) },
            //登录
            { Name.Login, new KeyValuePair<Type, GameObject>(typeof(Game.Login.LoginUIView), null) },
            //钱球赛
            { Name.BallMain, new KeyValuePair<Type, GameObject>(typeof(Game.Ball.BallMainUIView), null) },
            { Name.BallEnd, new KeyValuePair<Type, GameObject>(typeof(Game.Ball.BallEndUIView), null) },
            { Name.BallGeXingHua, new KeyValuePair<Type, GameObject>(typeof(Game.Ball.BallGeXingHuaUIView), null) },
            { Name.BallLevelUp, new KeyValuePair<Type, GameObject>(typeof(Game.Ball.BallLevelUpUIView), null) },
            { Name.BallTable, new KeyValuePair<Type, GameObject>(typeof(Game.Ball.BallTableUIView), null) },
            { Name.BallRestart, new KeyValuePair<Type, GameObject>(typeof(Game.Ball.BallRestartUIView), null) },
            { Name.BallGetSomethingSuccess, new KeyValuePair<Type, GameObject>(typeof(Game.Ball.BallGetSomethingSuccessUIView), null) },
            { Name.PrivateAgreement, new KeyValuePair<Type, GameObject>(typeof(Game.Player.PrivateAgreementUIView), null) },
            { Name.RedPacketTiXianJiLu, new KeyValuePair<Type, GameObject>(typeof(Game.Ball.RedPacketTiXianJiLuUIView), null) },
            { Name.RedPacketTiXian, new KeyValuePair<Type, GameObject>(typeof(Game.Ball.RedPacketTiXianUIView), null) },
            { Name.Setting, new KeyValuePair<Type, GameObject>(typeof(Game.Ball.SettingUIView), null) },
            { Name.Turntable, new KeyValuePair<Type, GameObject>(typeof(Game.Ball.TurntableUIView), null) },
            //通用
            { Name.MessageBox, new KeyValuePair<Type, GameObject>(typeof(MessageBoxUIView), null) },
            { Name.MessageBox1, new KeyValuePair<Type, GameObject>(typeof(MessageBox1UIView), null) },
            { Name.MessageBox2, new KeyValuePair<Type, GameObject>(typeof(MessageBox2UIView), null) },
            { Name.MessageBox3, new KeyValuePair<Type, GameObject>(typeof(MessageBox3UIView), null) },
            { Name.MessageTextBox, new KeyValuePair<Type, GameObject>(typeof(MessageTextBoxUIView), null) },
			{ Name.MessageBoxBuy, new KeyValuePair<Type, GameObject>(typeof(MessageBoxBuyUIView), null) },
            { Name.MessageBoxConnection, new KeyValuePair<Type, GameObject>(typeof(MessageBoxConnectionUIView), null) },
            { Name.SceneLoading, new KeyValuePair<Type, GameObject>(typeof(Game.Scene.SceneLoadingUIView), null) },
            //新人奖励
            { Name.NewerAwardRecord, new KeyValuePair<Type, GameObject>(typeof(NewerAwardRecordUIView), null) },
            { Name.NewerAwardMain, new KeyValuePair<Type, GameObject>(typeof(NewerAwardUIView), null) },
            { Name.ServerGift, new KeyValuePair<Type, GameObject>(typeof(ServerGiftUIView), null) },

            //匹配赛
            { Name.MoneyMain, new KeyValuePair<Type, GameObject>(typeof(Game.Activity.MoneyMainUIView), null) },
            { Name.MainGame, new KeyValuePair<Type, GameObject>(typeof(Game.MainGame.MainGameUIView), null) },

            // 扭蛋机
            { Name.BrickEnd, new KeyValuePair<Type, GameObject>(typeof(Game.Brick.BrickEndUIView), null) },
            { Name.BrickGetSomethingSuccess, new KeyValuePair<Type, GameObject>(typeof(Game.Brick.BrickGetSomethingSuccessUIView), null) },
            { Name.BrickGeXingHua, new KeyValuePair<Type, GameObject>(typeof(Game.Brick.BrickGeXingHuaUIView), null) },
            { Name.BrickLevelUp, new KeyValuePair<Type, GameObject>(typeof(Game.Brick.BrickLevelUpUIView), null) },
            { Name.BrickMain, new KeyValuePair<Type, GameObject>(typeof(Game.Brick.BrickMainUIView), null) },
            { Name.BrickRestart, new KeyValuePair<Type, GameObject>(typeof(Game.Brick.BrickRestartUIView), null) },
            { Name.BrickSetting, new KeyValuePair<Type, GameObject>(typeof(Game.Brick.BrickSettingUIView), null) },
            { Name.BrickTable, new KeyValuePair<Type, GameObject>(typeof(Game.Brick.BrickTableUIView), null) },
            { Name.BrickUpdateVersion, new KeyValuePair<Type, GameObject>(typeof(Game.Brick.BrickUpdateVersionUIView), null) },
            { Name.BrickTurntable, new KeyValuePair<Type, GameObject>(typeof(Game.Brick.BrickTurntableUIView), null) },

            // 斗钱鸭
            { Name.BattleMain, new KeyValuePair<Type, GameObject>(typeof(Game.Battle.BattleMainUIView), null) },
            { Name.BattleLevelUp, new KeyValuePair<Type, GameObject>(typeof(Game.Battle.BattleLevelUpUIView), null) },
            { Name.BattleGeXingHua, new KeyValuePair<Type, GameObject>(typeof(Game.Battle.BattleGeXingHuaUIView), null) },
            { Name.BattleTurntable, new KeyValuePair<Type, GameObject>(typeof(Game.Battle.BattleTurntableUIView), null) },
            { Name.BattleTable, new KeyValuePair<Type, GameObject>(typeof(Game.Battle.BattleTableUIView), null) },
            { Name.BattleSetting, new KeyValuePair<Type, GameObject>(typeof(Game.Battle.BattleSettingUIView), null) },
            { Name.BattleEnd, new KeyValuePair<Type, GameObject>(typeof(Game.Battle.BattleEndUIView), null) },
            { Name.BattleRestart, new KeyValuePair<Type, GameObject>(typeof(Game.Battle.BattleRestartUIView), null) },
            { Name.BattleGetSomethingSuccess, new KeyValuePair<Type, GameObject>(typeof(Game.Battle.BattleGetSomethingSuccessUIView), null) },
            { Name.BattleUpdateVersion, new KeyValuePair<Type, GameObject>(typeof(Game.Battle.BattleUpdateVersionUIView), null) },

            //New
			{ Name.RedPacketPlunderMain, new KeyValuePair<Type, GameObject>(typeof(Game.RedPacketPlunder.RedPacketPlunderMainUIView), null) },
			{ Name.RedPacketPlunderBattle, new KeyValuePair<Type, GameObject>(typeof(Game.RedPacketPlunder.RedPacketPlunderBattleUIView), null) },
            { Name.RedPacketPlunderNotice, new KeyValuePair<Type, GameObject>(typeof(Game.RedPacketPlunder.RedPacketPlunderNoticeUIView), null) },
            { Name.SignIn, new KeyValuePair<Type, GameObject>(typeof(Game.Ball.BallQianDaoUIView), null) },

            { Name.SevenDaySign, new KeyValuePair<Type, GameObject>(typeof(Game.NewerRedCoin.SevenDaySignUIView), null) },
            { Name.GetRedCoin, new KeyValuePair<Type, GameObject>(typeof(Game.NewerRedCoin.GetRedCoinUIView), null) },
            { Name.TiXian, new KeyValuePair<Type, GameObject>(typeof(Game.NewerRedCoin.TiXianUIView), null) },
            { Name.RedPackRecord, new KeyValuePair<Type, GameObject>(typeof(Game.NewerRedCoin.RedPackRecordUIView), null) },
            { Name.TiXianDes, new KeyValuePair<Type, GameObject>(typeof(Game.NewerRedCoin.TiXianDesUIView), null) },
            { Name.Wallet, new KeyValuePair<Type, GameObject>(typeof(Game.NewerRedCoin.WalletUIView), null) },
            { Name.Plan, new KeyValuePair<Type, GameObject>(typeof(Game.NewerRedCoin.PlanUIView), null) },
            { Name.Work, new KeyValuePair<Type, GameObject>(typeof(Game.NewerRedCoin.WorkUIView), null) },
            { Name.GetPaperCoin, new KeyValuePair<Type, GameObject>(typeof(Game.NewerRedCoin.GetPaperCoinUIView), null) },
            { Name.GetCoinReward, new KeyValuePair<Type, GameObject>(typeof(Game.NewerRedCoin.GetCoinRewardUIView), null) },
            { Name.Guide, new KeyValuePair<Type, GameObject>(typeof(Game.NewerRedCoin.GuideUIView), null) },
            //分红
            { Name.Dividend, new KeyValuePair<Type, GameObject>(typeof(DividendUIView), null) },
            { Name.DividendScrp, new KeyValuePair<Type, GameObject>(typeof(DividendScrpUIView), null) },
            { Name.AdScrp, new KeyValuePair<Type, GameObject>(typeof(AdScrpUIView), null) },
            { Name.GetXingScrp, new KeyValuePair<Type, GameObject>(typeof(GetXingScrpUIView), null) },
        };

        //UI配置,通过UIType可以获取进行唯一标记的UI_Name
        private static IDictionary<Type, UIDefine.Name> _typeNameDict;
        /// <summary>
        /// Reverse of NameDefineDict: it maps each view type to the Name that registered it, so
        /// typeof(Game.Login.LoginUIView) gives Name.Login. Two Names that share one view type
        /// cannot both be present, because a type key can hold only one Name.
        /// </summary>
        public static IDictionary<Type, UIDefine.Name> TypeNameDict
        {
            get
            {
                // Every call after the first returns the cached map unchanged, so the result
                // reflects NameDefineDict only as it stood at that first access.
                if (null != _typeNameDict)
                {
                    return _typeNameDict;
                }

                // The field is assigned before the loop runs, so the dictionary being filled is
                // the same object that is cached and returned.
                _typeNameDict = new Dictionary<Type, UIDefine.Name>();

                // For each entry, item.Key is the Name and item.Value.Key is the view type, so the
                // loop swaps the two roles.
                foreach (var item in NameDefineDict)
                {
                    // When two Names map to the same view type, the one enumerated first is kept.
                    // Each later duplicate is logged and skipped instead of reaching Add, which
                    // would throw on a repeated key and leave the map half built.
                    if (_typeNameDict.ContainsKey(item.Value.Key))
                    {
                        // The value logged is the duplicated Type, not the Name that was dropped,
                        // so the log alone does not show which entry lost.
                        LogManager.LogError(item.Value.Key);
                        continue;
                    }

                    // Add would throw ArgumentNullException for a null view type; every entry in
                    // the table is written with typeof, so none of them is null.
                    _typeNameDict.Add(item.Value.Key, item.Key);
                }

                // If NameDefineDict is empty, an empty but non-null map is cached and returned, so
                // later calls do not rebuild it.
                return _typeNameDict;
            }
        }

    }
}
