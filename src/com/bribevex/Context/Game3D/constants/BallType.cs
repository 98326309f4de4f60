namespace com.bribevex.Context.Game3D.constants
{
    /// <summary>
    /// 小球类型：数字球（普通球）、彩虹球、炸弹球
    /// </summary>
    public enum BallType
    {
        /// <summary>数字球，小球的默认类型</summary>
        number = 0,
        /// <summary>普通球，即数字球</summary>
        normal = number,
        /// <summary>彩虹球，与任何球碰撞都合成</summary>
        color = 1,
        /// <summary>炸弹球，碰撞后炸掉周围的小数字球</summary>
        bomb = 2,
    }
}
