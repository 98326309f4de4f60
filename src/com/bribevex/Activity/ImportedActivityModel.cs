/*
 * Singleton that keeps local activity records and the player's game details in PlayerPrefs as JSON
 * under two keys. LoadData should run before localActivityData is used. It deserializes both
 * entries, replaces missing or unreadable parts with fresh objects, resets daily counters through
 * RefreshDaily and writes everything back with SaveData. Cash-out gears and the red-packet cap
 * come from the config manager. GetCashOutIndex draws a weighted row from the
 * TableTemplateMyRedPacketLuck rows.
 */
using System;
using System.Collections.Generic;
using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.Activity
{
    /// <summary>
    /// 导入的活动模型：快速提现的签到与抽取、开服豪礼、视频红包、等级红包、定时金币的本地记录，以及玩家的游戏明细
    /// 数据用 JsonUtility 转成 JSON 存在 PlayerPrefs 里
    /// </summary>
    public class ImportedActivityModel : Singleton<ImportedActivityModel>
    {
        private const string LocalActivityDataKey = "LOCAL_ACTIVITY_DATA";

        private const string GameDetailDataKey = "GAME_DETAIL_DATA";

        /// <summary>
        /// 定时金币每天可领取的次数
        /// </summary>
        public const int EVERYDAY_GET_GOLD_COINS_NUM = 10;

        /// <summary>
        /// 红包余额超过此值后不再出现等级红包
        /// </summary>
        public static int RED_PACKET_CASH_MONEY_MAX
        {
            // Not cached: every access reads the current config value.
            get { return ManagerMediator.ConfigManager.GameConstantsConfig.RED_PACKET_CASH_MONEY_MAX; }
        }

        /// <summary>
        /// 所有等级红包档位中最高的等级
        /// </summary>
        public static int MAX_LEVEL_REDPACKET
        {
            get
            {
                // Starts at 0, so if all three lists are empty or hold only negative levels, the
                // result is 0. For example, lists {5, 10}, {8} and {12} give 12.
                int max = 0;
                foreach (var levelList in new[] { TableTemplateBilliardRewardLevel.RedPacketLevelList, TableTemplateSquareRewardLevel.RedPacketLevelList, TableTemplateBallRewardLevel.RedPacketLevelList })
                {
                    foreach (var level in levelList)
                    {
                        max = Math.Max(max, level);
                    }
                }
                return max;
            }
        }

        /// <summary>
        /// Cache for Moneys. It is filled on first access and never rebuilt, so later config
        /// changes are not seen.
        /// </summary>
        private int[] _moneys;

        /// <summary>
        /// 当前打开的红包的来源
        /// </summary>
        public OpenRedPacketType OpenRedPacketType = OpenRedPacketType.Other;

        /// <summary>
        /// 本地保存的活动数据（LoadData 后可用）
        /// </summary>
        public LocalActivityData localActivityData;

        /// <summary>
        /// 玩家的游戏明细
        /// </summary>
        public GameDetailData gameDetailData = new GameDetailData();

        /// <summary>
        /// 抽取提现机会时，问号动画播完后才能点选牌
        /// </summary>
        public bool IsCashOutCanClick;

        /// <summary>
        /// 提现档位（元），取自配置 CASH_OUT_MONEY_GEAR_NUM：第0个为快速提现，其后为各提现档位
        /// </summary>
        public int[] Moneys
        {
            get
            {
                if (null == _moneys)
                {
                    var moneys = new List<int>();
                    string gears = ManagerMediator.ConfigManager.GameConstantsConfig.CASH_OUT_MONEY_GEAR_NUM;
                    // A missing or empty setting yields an empty array rather than null.
                    if (!string.IsNullOrEmpty(gears))
                    {
                        // RemoveEmptyEntries skips stray commas; for example, "1, 5,,10" becomes
                        // {1, 5, 10} after trimming.
                        foreach (var gear in gears.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            moneys.Add(gear.Trim().ToInt());
                        }
                    }
                    _moneys = moneys.ToArray();
                }
                return _moneys;
            }
        }

        /// <summary>
        /// 读取本地数据，跨天则清零每天计数的数据
        /// </summary>
        public void LoadData()
        {
            string gameDetailJson = PlayerPrefs.GetString(GameDetailDataKey, string.Empty);
            if (!string.IsNullOrEmpty(gameDetailJson))
            {
                try
                {
                    // A malformed string throws here and is logged, which leaves the previous
                    // gameDetailData in place.
                    gameDetailData = JsonUtility.FromJson<GameDetailData>(gameDetailJson);
                }
                catch (Exception e)
                {
                    LogManager.LogError("ImportedActivityModel load GameDetailData error:", e.Message);
                }
            }
            // Guards against a null result so that gameDetailData is non-null after loading.
            gameDetailData = gameDetailData ?? new GameDetailData();

            LocalActivityData localData = null;
            string localJson = PlayerPrefs.GetString(LocalActivityDataKey, string.Empty);
            if (!string.IsNullOrEmpty(localJson))
            {
                try
                {
                    localData = JsonUtility.FromJson<LocalActivityData>(localJson);
                }
                catch (Exception e)
                {
                    LogManager.LogError("ImportedActivityModel load LocalActivityData error:", e.Message);
                }
            }
            localActivityData = localData ?? new LocalActivityData();
            // Each section is replaced with a fresh object if it is null, so RefreshDaily and
            // callers can dereference it. RefreshDaily itself handles serverGiftState.
            localActivityData.redPacketSignData = localActivityData.redPacketSignData ?? new RedPacketSignData();
            localActivityData.videoRedPacketData = localActivityData.videoRedPacketData ?? new VideoRedPacketData();
            localActivityData.levelRedPacketData = localActivityData.levelRedPacketData ?? new LevelRedPacketData();
            localActivityData.timingGoldData = localActivityData.timingGoldData ?? new TimingGoldData();
            localActivityData.RefreshDaily();
            // Saving right away persists any counters RefreshDaily just reset, and on first launch
            // it writes the initial data.
            SaveData();
        }

        /// <summary>
        /// 保存本地数据
        /// </summary>
        public void SaveData()
        {
            // Each part is written only when it is non-null, so a null section never overwrites
            // stored JSON.
            if (null != localActivityData)
            {
                PlayerPrefs.SetString(LocalActivityDataKey, JsonUtility.ToJson(localActivityData));
            }
            if (null != gameDetailData)
            {
                PlayerPrefs.SetString(GameDetailDataKey, JsonUtility.ToJson(gameDetailData));
            }
        }

        /// <summary>
        /// 按权重随机抽取提现机会的结果，返回 my_red_packet_luck 表的序号（Id - 1）
        /// </summary>
        public int GetCashOutIndex()
        {
            // -1 is returned when the total weight is not positive or when no row gets picked.
            int index = -1;
            if (TableTemplateMyRedPacketLuck.WeightTotle <= 0)
            {
                return index;
            }
            // Range with int arguments excludes the upper bound, so random lies in [0,
            // WeightTotle).
            int random = UnityEngine.Random.Range(0, TableTemplateMyRedPacketLuck.WeightTotle);
            int weight = 0;
            ManagerMediator.DataManager.TableTemplatesForeach<TableTemplateMyRedPacketLuck>(tableRow =>
            {
                // Once a row is chosen, later rows are ignored. Rows with zero or negative weight
                // are skipped and can never be chosen.
                if (index >= 0 || tableRow.Weight <= 0)
                {
                    return;
                }
                weight += tableRow.Weight;
                // Example: weights 30, 50 and 20, total 100, random 45. After the first row the
                // sum is 30, which is not above 45. After the second row it is 80, which is above
                // 45, so the second row's TemplateId - 1 is returned.
                if (weight > random)
                {
                    index = tableRow.TemplateId - 1;
                }
            });
            return index;
        }
    }
}
