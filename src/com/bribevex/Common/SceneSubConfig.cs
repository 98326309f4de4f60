/*
 * Holds a scene's sub-configuration type, which here carries only the enum of combat
 * standing-point kinds, each pinned to a fixed integer from 0 to 4.
 */
using System;

namespace com.bribevex.Common
{
    /// <summary>
    /// 场景的子配置
    /// </summary>
    [Serializable]
    public class SceneSubConfig : JsonData
    {
        /// <summary>
        /// 战斗站位点的类型（与战斗配置里的攻击方、防守方、Boss的站位点对应）
        /// </summary>
        public enum CombatPointType
        {
            AttackerBorn = 0,
            Attacker = 1,
            Defender = 2,
            BossBorn = 3,
            BossDefender = 4,
        }
    }
}
