/*
 * Declares the shared integer codes used across the program for layers, draw order, language, item
 * kinds, quality, message-box kinds, scenes, patch kinds and object kinds. It holds only enums and
 * no behaviour. Each number is set either explicitly or by declaration order, so reordering
 * members of an implicitly numbered enum changes their values.
 */
using System;

namespace com.bribevex.Common
{
    /// <summary>
    /// Every value is given explicitly, and the numbers 1–4, 6 and 12 have no member.
    /// </summary>
    public enum Layer
    {
        Default = 0,//默认
        UI = 5,//UI
        UDFStart = 7,//UDF起始位置
        UI3D = 8,//UI3D
        SceneHighlight = 9,//场景高光
        UI2DHighlight = 10,//UI2D高光
        UI3DHighlight = 11,//UI3D高光
        Terrain = 13,    // 地形
        TerrainEffect = 14,    // 地形-特效
        TankRole = 15,    // 坦克自己
        TankEffect = 16,    // 坦克-特效
        StandTable = 17,    // 站位表
        Terrain_Surface = 18,    // 地表
        Map = 19,    // 地图
    }

    /// <summary>
    /// Values run from -100 to 102 with Default at 0, so Default3D (101) and DefaultPlus13D (102)
    /// sort above Highest (100).
    /// </summary>
    public enum SortingLayerType
    {
        Lowest = -100,      // 最底层

        Terrain = -5,

        UILowest = -4,
        UIBackground = -3,      // UI背景
        UIBackgroundPlus1 = -2,      // 背景上1层
        UIBackgroundPlus2 = -1,      // 背景上2层
        
        Default = 0,        // 默认
        DefaultPlus1 = 1,        // 默认上第1层
        DefaultPlus2 = 2,        // 默认上第2层
        DefaultPlus3 = 3,        // 默认上第3层
        DefaultPlus4 = 4,        // 默认上第4层
        DefaultPlus5 = 5,        // 默认上第5层
        DefaultPlus6 = 6,        // 默认上第6层
        DefaultPlus7 = 7,        // 默认上第7层
        DefaultPlus8 = 8,        // 默认上第8层
        DefaultPlus9 = 9,        // 默认上第9层
        DefaultPlus10 = 10,       // 默认上第10层
        DynamicUI1 = 11,

        UIForeground = 20,      // UI前景
        UIForegroundPlus1 = 21,      
        UIForegroundPlus2 = 22, 
        UITop = 30,             // UI最上面
        UITopPlus1 = 31,
        UITopPlus2 = 32,

        UIHighlight = 40,       // UI高光

        Highest = 100,      // 最高层

        Default3D = 101,
        DefaultPlus13D = 102,
    }

    /// <summary>
    /// Members are numbered implicitly from 0, so inserting one shifts English away from 2.
    /// </summary>
    public enum LanguageType
    {
        SimplifiedChinese = 0,
        TraditionalChinese,
        English,
    }

    /// <summary>
    /// No member is 0, so default(ItemType) is an unnamed value, and 2–4 are unnamed too.
    /// </summary>
    public enum ItemType
    {
        GOLD = 1,
        RED_PACK_CHIP = 5,
        PHONE_CHIP = 6,
        RED_PACK = 7,
    }

    public enum QualityLevel
    {
        Low = 0,
        High = 1,
    }

    /// <summary>
    /// The numbers run 1 to 14 with no member at 0.
    /// </summary>
    public enum MessageBoxDictType
    {
        LoginError = 1,
        Reconnect = 2,
        SeverClose = 3,
        SeverClosing = 4,
        FunctionUnavailable = 5,
        LogOut = 6,
        DataLoadingError = 7,// 资源加载失败重启游戏
        GoodLuckBoxBuy = 8,// 购买时提示是否需要再次确认
        BeginnerSkip = 9,// 是否需要跳过新手引导
        FangChenMi1 = 10,// 家长协助
        FangChenMi2 = 11,// 再次开启
        ForceUpdate = 12,// 强更
        MessageBox3 = 13,
        ExitTishi = 14,// 手机退出 游戏提示
    }

    /// <summary>
    /// With implicit numbering Login is 1 here, while SceneId.Login is 2, so the two enums do not
    /// share numbers.
    /// </summary>
    public enum SceneType
    {
        Game,
        Login,
        SceneLoader,
        Hall, //大厅
        Combat, //对战
    }

    /// <summary>
    /// It is marked Flags but declares only Invalid = 0, the value with no bits set.
    /// </summary>
    [Flags]
    public enum PlayerDataType
    {
        Invalid = 0,
    }

    public enum PatchType
    {
        All,
        OnlyResource,
        OnlyCode,
        OnlyData,
    }

    public enum SceneId
    {
        SceneLoader = 1, 
        Login = 2, //登陆
        Hall = 3, //大厅
    }

    /// <summary>
    /// Implicit numbering gives Matter 0 through GroupId 9.
    /// </summary>
    public enum ObjectType
    {
        Matter = 0,
        Actor,
        MovieBehaviour,
        TankObject,
        TaskQueue,
        JiaoFeiStage,
        YouTianBox,
        Observer,     // 观察者模式
        CountDown,     // 倒计时
        GroupId,     // 组ID 对象
    }
}
