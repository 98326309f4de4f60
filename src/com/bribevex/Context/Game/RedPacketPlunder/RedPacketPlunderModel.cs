/*
 * Holds the player's red packet plunder state and fills it with simulated activity. LoadData
 * copies the saved role record into the model, gives the player a generated ID once, then calls
 * InitHongBaoQiangDuoTimes. If the last plunder time is not today, that method resets the attempt
 * count to 3, rolls five opponents and today's robbed hour slots, and back-fills robbed records
 * for the days since the last login. The record generators add each robbed amount to CurPoolAmount
 * up to PLUNDER_POOL_MONEY_MAX. They write the model back through SaveData, which also saves the
 * game record.
 */
using com.bribevex.Common;
using System.Collections.Generic;
using com.bribevex.SDK;
using com.bribevex.SDK.RedPacket;
using UnityEngine;

namespace com.bribevex.Context.Game.RedPacketPlunder
{
    public class RedPacketPlunderModel : Singleton<RedPacketPlunderModel>, IModelSingleton
    {
        /// <summary>
        /// 今天不再次找回就一直不变，不随意变化，只计算条数
        /// </summary>
        public RedPacketPlunderCollectionSerializableDictionary RedPacketPlunderEnemyDictionary = new RedPacketPlunderCollectionSerializableDictionary();

        /// <summary>
        /// 被抢列表  存储昨天的被抢记录和今天的被抢记录
        /// </summary>
        public RedPacketPlunderCollectionSerializableDictionary RedPacketPlunderRobbedDictionary = new RedPacketPlunderCollectionSerializableDictionary();

        /// <summary>
        /// 今天还会被抢的时间点
        /// </summary>
        public List<string> TodayRobbedTimesList = new List<string>();

        /// <summary>
        /// 昨天被抢时间段记录
        /// </summary>
        public List<string> LastTimeRobbedTimesList = new List<string>();

        /// <summary>
        /// 昨天还没看的被抢记录
        /// </summary>
        public RedPacketPlunderCollectionSerializableDictionary LastRedPacketPlunderRobbedDictionary =
            new RedPacketPlunderCollectionSerializableDictionary();

        /// <summary>
        /// 储金信息
        /// </summary>
        public List<RoleSetting.RedPacketPlunderData> CurRedPacketPlunderRobbedData = new List<RoleSetting.RedPacketPlunderData>();

        /// <summary>
        /// 记录数据
        /// </summary>
        public RedPacketPlunderCollectionSerializableDictionary RedPacketPlunderRecordDictionary = new RedPacketPlunderCollectionSerializableDictionary();

        /// <summary>
        /// Scratch list used only by RandomCurDayData; its contents are replaced on each call.
        /// </summary>
        public List<string> curTimesList = new List<string>();

        /// <summary>
        /// 抢夺次数
        /// </summary>
        public int RemainTimesRedPacketPlunder;

        /// <summary>
        /// 换次后多少间隙
        /// </summary>
        public int RedPacketPlunderSuccessAfterNum = 0;

        /// <summary>
        /// 抢来的金额
        /// </summary>
        public float CurPoolAmount;

        /// <summary>
        /// 记录上一次一决雌雄的时间
        /// </summary>
        public long LastTimeRedPacketPlunder;

        /// <summary>
        /// 恢复次数的结束时间
        /// </summary>
        public long RecoverRedPacketPlunderAddTimesEndTime;


        /// <summary>
        /// 恢复次数的剩余时间
        /// </summary>
        public long RemainRecoverRedPacketPlunderAddTimesTime
        {
            // Worked out on every read from the current time and
            // RecoverRedPacketPlunderAddTimesEndTime, so it changes as time passes without any
            // Tick update.
            get { return ManagerMediator.SystemTimeManager.GetCurrentTimeToTargerTime(RecoverRedPacketPlunderAddTimesEndTime); }
        }

        public bool isRedPacketPlunderOpen;
        
        /// <summary>
        /// 今天领取的红包数
        /// </summary>
        public float gainMoneyNum;

        /// <summary>
        /// Digit and letter pools for generated IDs. Indices come from the int Random.Range(0,
        /// Length), which excludes the upper bound, so every entry can be drawn.
        /// </summary>
        private string[] _nameNumberLibrary = new string[10] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9" };
        private string[] _nameLetterLibrary = new string[26]
        {
            "a", "b", "c", "d", "e", "f", "g", "h", "i", "j", "k", "l", "m", "n", "o",
            "p", "q", "r", "s", "t", "u", "v", "w", "x", "y", "z"
        };
        
        
        public List<string> timePartList;

        /// <summary>
        /// These lifecycle hooks, Tick included, do nothing; the state is filled through LoadData.
        /// </summary>
        public void Init()
        {
        }

        public void Clear()
        {
        }

        public void OnLoadData()
        {
        }

        public void OnHumanLoginBefore()
        {
        }

        public void OnHumanLogin()
        {
        }

        public void OnHumanLoginAfter()
        {
        }

        public void AfterEnterHallScene()
        {
        }

        public void Tick(float deltaTimeInSecond)
        {
        }

        /// <summary>
        /// The lists are taken from the role record without copying, so changes made through the
        /// model act on the record's own list objects.
        /// </summary>
        public void LoadData()
        {
            RoleSetting roleSetting = UnitySDKManager.Instance.GameRecord.Role;
            RedPacketPlunderEnemyDictionary = roleSetting.RedPacketPlunderEnemyDictionary;
            RedPacketPlunderRobbedDictionary = roleSetting.RedPacketPlunderRobbedDictionary;
            TodayRobbedTimesList = roleSetting.TodayRobbedTimesList;
            LastTimeRobbedTimesList = roleSetting.LastTimeRobbedTimesList;
            RedPacketPlunderRecordDictionary = roleSetting.RedPacketPlunderRecordDictionary;
            CurPoolAmount = roleSetting.CurPoolAmount;
            LastTimeRedPacketPlunder = roleSetting.LastTimeRedPacketPlunder;
            RemainTimesRedPacketPlunder = roleSetting.RemainTimesRedPacketPlunder;
            RecoverRedPacketPlunderAddTimesEndTime = roleSetting.RecoverRedPacketPlunderAddTimesEndTime;
            // The player's own ID is generated once and kept; IsSetPlayerID guards it.
            if (!roleSetting.IsSetPlayerID)
            {
                roleSetting.PlayerID = RandomPlayerID();
                roleSetting.IsSetPlayerID = true;
            }
            // This must run after the fields above are loaded, because it compares the loaded
            // LastTimeRedPacketPlunder with today.
            InitHongBaoQiangDuoTimes();
        }


        /// <summary>
        /// 初始化红包抢夺次数
        /// </summary>
        public void InitHongBaoQiangDuoTimes()
        {
            // New day: the last plunder time, whether loaded or stamped by an earlier call, is not
            // today, so the daily state is regenerated.
            if (!ManagerMediator.SystemTimeManager.IsToday(LastTimeRedPacketPlunder))
            {
                RemainTimesRedPacketPlunder = 3;
                RandomHongBaoEnemyData();
                RandomTodayTimeList();
                // This runs after RandomTodayTimeList so that RandomCurDayData can settle today's
                // passed slots. It also runs before the next line overwrites the login stamps,
                // because the day-gap logic and GetLastRemainingData read the old LastLoginTime
                // and LastLoginServerTime.
                RandomRobbedData(UnitySDKManager.Instance.GameRecord.Role.LastLoginTime);
                // Both login stamps move to now only after the back-fill, so the next new day
                // measures its gap from this login.
                UnitySDKManager.Instance.GameRecord.Role.LastLoginTime = UnitySDKManager.Instance.GameRecord.Role.LastLoginServerTime = ManagerMediator.SystemTimeManager.GetTimeStamp();
                UnitySDKManager.Instance.GameRecord.Role.IsRandomCurDayNums =false;
                UnitySDKManager.Instance.GameRecord.Save();
            }
            else
            {
                // Same day: the attempt count comes from the saved record, and any in-memory value
                // is replaced.
                RemainTimesRedPacketPlunder = UnitySDKManager.Instance.GameRecord.Role.RemainTimesRedPacketPlunder;
            }

            // Stamping the server time here sends later calls on the same day down the restore
            // branch.
            LastTimeRedPacketPlunder = ManagerMediator.SystemTimeManager.ServerTime;
        }

        /// <summary>
        /// Copies the model's fields back into the role record and saves it.
        /// LastTimeRedPacketPlunder is stored as the current timestamp, not as the field's value.
        /// The generators call this after each record, so each record costs a full save.
        /// </summary>
        public void SaveData()
        {
            UnitySDKManager.Instance.GameRecord.Role.RedPacketPlunderEnemyDictionary = RedPacketPlunderEnemyDictionary;
            UnitySDKManager.Instance.GameRecord.Role.RedPacketPlunderRobbedDictionary = RedPacketPlunderRobbedDictionary;
            UnitySDKManager.Instance.GameRecord.Role.TodayRobbedTimesList = TodayRobbedTimesList;
            UnitySDKManager.Instance.GameRecord.Role.LastTimeRobbedTimesList = LastTimeRobbedTimesList;
            UnitySDKManager.Instance.GameRecord.Role.RedPacketPlunderRecordDictionary = RedPacketPlunderRecordDictionary;
            UnitySDKManager.Instance.GameRecord.Role.RemainTimesRedPacketPlunder = RemainTimesRedPacketPlunder;
            UnitySDKManager.Instance.GameRecord.Role.LastTimeRedPacketPlunder = ManagerMediator.SystemTimeManager.GetTimeStamp();
            UnitySDKManager.Instance.GameRecord.Role.RecoverRedPacketPlunderAddTimesEndTime = RecoverRedPacketPlunderAddTimesEndTime;
            UnitySDKManager.Instance.GameRecord.Role.CurPoolAmount = CurPoolAmount;
            UnitySDKManager.Instance.GameRecord.Save();
        }

        /// <summary>
        /// The ID follows the pattern digit, letter, digit, letter, digit, digit, for example
        /// "3k7a19". That gives 10*26*10*26*10*10 = 6,760,000 possible IDs, and repeats are not
        /// checked.
        /// </summary>
        public string RandomPlayerID()
        {
            return ( _nameNumberLibrary[Random.Range(0, _nameNumberLibrary.Length)] +
                     _nameLetterLibrary[Random.Range(0, _nameLetterLibrary.Length)] +
                     _nameNumberLibrary[Random.Range(0, _nameNumberLibrary.Length)] +
                     _nameLetterLibrary[Random.Range(0, _nameLetterLibrary.Length)] +
                     _nameNumberLibrary[Random.Range(0, _nameNumberLibrary.Length)] +
                     _nameNumberLibrary[Random.Range(0, _nameNumberLibrary.Length)]);
        }

        /// <summary>
        /// The ID is six digits, and leading zeros are allowed, for example "047215". There are one
        /// million possible IDs, so generated opponents can share an ID.
        /// </summary>
        public string RandomOtherPlayerID()
        {
            return ( _nameNumberLibrary[Random.Range(0, _nameNumberLibrary.Length)] +
                     _nameNumberLibrary[Random.Range(0, _nameNumberLibrary.Length)] +
                     _nameNumberLibrary[Random.Range(0, _nameNumberLibrary.Length)] +
                     _nameNumberLibrary[Random.Range(0, _nameNumberLibrary.Length)] +
                     _nameNumberLibrary[Random.Range(0, _nameNumberLibrary.Length)] +
                     _nameNumberLibrary[Random.Range(0, _nameNumberLibrary.Length)]);
        }

        public void RandomHongBaoEnemyData()
        {
            // The config holds "min,max", and the int Random.Range excludes max. With "100,200",
            // each opponent gets 100 to 199.
            string[] yuanbao = ManagerMediator.ConfigManager.RedPacketPlunderConstantsConfig.BE_PLUNDERED_PLAYER_RANDOM_AMOUNT.Split(',');

            // The dictionary is cleared first because every call reuses the keys 0 to 4.
            RedPacketPlunderEnemyDictionary.Clear();
            for (int i = 0; i < 5; i++)
            {
                // Each opponent starts with both flags false, time 0 and amount 0; only the second
                // argument carries the rolled value.
                RedPacketPlunderEnemyDictionary.Add(i, new RoleSetting.RedPacketPlunderData(RandomOtherPlayerID(),
                    Random.Range(StringUtils.ToInt(yuanbao[0]), StringUtils.ToInt(yuanbao[1])), false, false, 0L, 0f));
            }

            SaveData();
            UnitySDKManager.Instance.GameRecord.Save();
        }

        public void RandomTodayTimeList()
        {
            // Slots are "start|end" hour pairs. Random.Range(0, 5) only reaches entries 0 to 4, so
            // the config needs at least five slots.
            string[] timeArr = ManagerMediator.ConfigManager.RedPacketPlunderConstantsConfig.PLUNDER_RANDOM_TIME_PERIOD.Split(',');
            TodayRobbedTimesList.Clear();
            for (int i = 0; i < GetTodayRandomNumber(); i++)
            {
                TodayRobbedTimesList.Add(timeArr[Random.Range(0, 5)]);
            }

            SaveData();
        }

        /// <summary>
        /// Makes the same draw as RandomTodayTimeList but returns it as a new list and leaves
        /// TodayRobbedTimesList untouched; RandomManyDayData uses it for full past days.
        /// </summary>
        public List<string> RandomOtherTodayTimeList()
        {
            List<string> todayList = new List<string>();
            string[] timeArr = ManagerMediator.ConfigManager.RedPacketPlunderConstantsConfig.PLUNDER_RANDOM_TIME_PERIOD.Split(',');
            for (int i = 0; i < GetTodayRandomNumber(); i++)
            {
                todayList.Add(timeArr[Random.Range(0, 5)]);
            }

            return todayList;
        }


        public int GetTodayRandomNumber()
        {
            string[] strArr = ManagerMediator.ConfigManager.RedPacketPlunderConstantsConfig.EVERYCD_BE_PLUNDERED_NUMBER.Split(',');
            // Adding 1 makes max inclusive: a config of "2,4" yields 2, 3 or 4.
            return Random.Range(StringUtils.ToInt(strArr[0]), StringUtils.ToInt(strArr[1]) + 1);
        }


        /// <summary>
        /// Branches on the whole days between the old login time and local now. Example: a gap of
        /// 50 hours gives Days 2, so RandomManyDayData(2) settles the last login day's leftover
        /// slots, then one full past day, then today's passed slots.
        /// </summary>
        public void RandomRobbedData(long beforeTime)
        {
            System.DateTime startDateTime = ManagerMediator.SystemTimeManager.ConvertIntDateTime(beforeTime);

            System.TimeSpan itemTimeSpan =
                System.DateTime.Now - startDateTime;
            switch (itemTimeSpan.Days)
            {
                case 0:
                    // Under 24 hours: if LastLoginServerTime is still today, only today's slots
                    // are settled. Otherwise the last login fell on yesterday, and its pending
                    // slots are settled first.
                    if (ManagerMediator.SystemTimeManager.IsToday(UnitySDKManager.Instance.GameRecord.Role
                        .LastLoginServerTime))
                    {
                        RandomCurDayData();
                    }
                    else
                    {
                        GetLastRemainingData();
                        RandomCurDayData();
                    }

                    break;
                // Between one and two days: yesterday's pending slots are settled, then today's.
                case 1:
                    GetLastRemainingData();
                    RandomCurDayData();
                    break;
                case 2:
                    RandomManyDayData(2);
                    break;
                case 3:
                    RandomManyDayData(3);
                    break;
                case 4:
                    RandomManyDayData(4);
                    break;
                // Five or more days, and negative spans, skip the back-fill and only settle
                // today's passed slots.
                default:
                    RandomCurDayData();
                    break;
            }

            UnitySDKManager.Instance.GameRecord.Save();
        }

        /// <summary>
        /// 上次最后一次登录到24点随机返回几个被抢次数
        /// </summary>
        public void GetLastRemainingData()
        {
            // Turns each pending slot in LastTimeRobbedTimesList into a robbed record dated on the
            // last login day.
            int startNumber = 0;
            int endNumber = 0;
            // Dates come from LastLoginTime, which must still hold the previous login at this
            // point.
            System.DateTime startDateTime = ManagerMediator.SystemTimeManager.ConvertIntDateTime(UnitySDKManager.Instance.GameRecord.Role.LastLoginTime);
            for (int i = 0; i < LastTimeRobbedTimesList.Count; i++)
            {
                startNumber = StringUtils.ToInt(LastTimeRobbedTimesList[i].Split('|')[0]);
                endNumber = StringUtils.ToInt(LastTimeRobbedTimesList[i].Split('|')[1]);
                // The hour can be either end of the slot. Minutes and seconds come from 1 to 59,
                // because the int Range excludes 60, so :00 never appears.
                int _randomHour = Random.Range(startNumber, endNumber + 1);
                int _randomMin = Random.Range(1, 60);
                int _randomSec = Random.Range(1, 60);
                long _beRobbedTime = ManagerMediator.SystemTimeManager.GetSpecifiedTimeStamp(startDateTime.Year,
                    startDateTime.Month, startDateTime.Day, _randomHour, _randomMin, _randomSec);
                string[] moneyArr = ManagerMediator.ConfigManager.RedPacketPlunderConstantsConfig.BE_PLUNDERED_MONEY.Split(',');
                // BE_PLUNDERED_MONEY is "min,max" with max excluded, as with the opponent amounts.
                float beRobbedPoolAmount =
                    Random.Range(StringUtils.ToInt(moneyArr[0]), StringUtils.ToInt(moneyArr[1]));

                // The record is added before the cap check, so it keeps its full amount even when
                // the pool is clipped.
                RedPacketPlunderRobbedDictionary.Add(RedPacketPlunderRobbedDictionary.Count, new RoleSetting.RedPacketPlunderData(RandomOtherPlayerID(), 0
                    , false, false, _beRobbedTime, beRobbedPoolAmount));
                // Cap rule, with max 100, pool 90 and a draw of 15: 105 is not below 100, so the
                // pool becomes 100 and the loop stops. The remaining slots get no record.
                if (CurPoolAmount + beRobbedPoolAmount <
                    ManagerMediator.ConfigManager.RedPacketPlunderConstantsConfig.PLUNDER_POOL_MONEY_MAX)
                {
                    CurPoolAmount += beRobbedPoolAmount;
                    SaveData();
                }
                else
                {
                    CurPoolAmount = ManagerMediator.ConfigManager.RedPacketPlunderConstantsConfig.PLUNDER_POOL_MONEY_MAX;
                    SaveData();
                    break;
                }
            }

            // Once the records are in, SetPlayerMoney is called with RedPacketManager's
            // serverPlayerMoney.
            RedPacketManager.Instance.SetPlayerMoney(RedPacketManager.Instance.serverPlayerMoney);
            SaveData();
            LogManager.LogError("!!!!! LastDayData!!!!!!");
        }

        /// <summary>
        /// Settles today's slots whose end hour is already behind the local hour and leaves the
        /// rest pending.
        /// </summary>
        public void RandomCurDayData()
        {
            int startNumber = 0;
            int endNumber = 0;
            int yesNumberTimes = 0;
            LastTimeRobbedTimesList.Clear();
            int curHour = System.DateTime.Now.Hour;
            curTimesList.Clear();
            // The loop below works on this copy because matching slots are removed from
            // TodayRobbedTimesList inside it.
            for (int i = 0; i < TodayRobbedTimesList.Count; i++)
            {
                curTimesList.Add(TodayRobbedTimesList[i]);
            }

            for (int i = 0; i < curTimesList.Count; i++)
            {
                // A slot counts as passed only when its end hour is strictly below the current
                // hour. At 11:30, "8|10" passes; at 10:30 it does not, so the slot for the current
                // hour waits.
                if (StringUtils.ToInt(curTimesList[i].Split('|')[1]) < curHour)
                {
                    yesNumberTimes += 1;
                    startNumber = StringUtils.ToInt(curTimesList[i].Split('|')[0]);
                    endNumber = StringUtils.ToInt(curTimesList[i].Split('|')[1]);
                    int _randomHour = Random.Range(startNumber, endNumber + 1);
                    int _randomMin = Random.Range(1, 60);
                    int _randomSec = Random.Range(1, 60);
                    long _beRobbedTime = ManagerMediator.SystemTimeManager.GetSpecifiedTimeStamp(System.DateTime.Now.Year,
                        System.DateTime.Now.Month, System.DateTime.Now.Day, _randomHour, _randomMin, _randomSec);
                    string[] moneyArr = ManagerMediator.ConfigManager.RedPacketPlunderConstantsConfig.BE_PLUNDERED_MONEY.Split(',');
                    float beRobbedPoolAmount =
                        Random.Range(StringUtils.ToInt(moneyArr[0]), StringUtils.ToInt(moneyArr[1]));
                    RedPacketPlunderRobbedDictionary.Add(RedPacketPlunderRobbedDictionary.Count, new RoleSetting.RedPacketPlunderData(RandomOtherPlayerID(), 0
                        , false, false, _beRobbedTime, beRobbedPoolAmount));
                    // Remove drops the first equal string, so a slot drawn twice loses one copy on
                    // each matching pass.
                    TodayRobbedTimesList.Remove(curTimesList[i]);

                    // Unlike GetLastRemainingData there is no break here: later passed slots still
                    // get records while the pool stays at the maximum.
                    if (CurPoolAmount + beRobbedPoolAmount <
                        ManagerMediator.ConfigManager.RedPacketPlunderConstantsConfig.PLUNDER_POOL_MONEY_MAX)
                    {
                        CurPoolAmount += beRobbedPoolAmount;
                        SaveData();
                    }
                    else
                    {
                        CurPoolAmount = ManagerMediator.ConfigManager.RedPacketPlunderConstantsConfig.PLUNDER_POOL_MONEY_MAX;
                        SaveData();
                    }
                }
            }

            // From here on, both fields refer to the same list object, so a change made through
            // either name shows through the other.
            LastTimeRobbedTimesList = TodayRobbedTimesList;
            RedPacketManager.Instance.SetPlayerMoney(RedPacketManager.Instance.serverPlayerMoney);
            SaveData();
        }

        /// <summary>
        /// First settles the last login day's leftover slots. Then it simulates _days - 1 full days
        /// counting back from yesterday, each with a fresh slot draw, and finally today's passed
        /// slots. With _days set to 3, the full days are yesterday and the day before.
        /// </summary>
        public void RandomManyDayData(int _days)
        {
            int startNumber = 0;
            int endNumber = 0;
            GetLastRemainingData();
            for (int i = 0; i < _days - 1; i++)
            {
                System.DateTime curDateTime = System.DateTime.Now.AddDays(-(i + 1));
                List<string> _timeList = RandomOtherTodayTimeList();
                for (int j = 0; j < _timeList.Count; j++)
                {
                    startNumber = StringUtils.ToInt(_timeList[j].Split('|')[0]);
                    endNumber = StringUtils.ToInt(_timeList[j].Split('|')[1]);
                    int _randomHour = Random.Range(startNumber, endNumber + 1);
                    int _randomMin = Random.Range(1, 60);
                    int _randomSec = Random.Range(1, 60);
                    long _beRobbedTime = ManagerMediator.SystemTimeManager.GetSpecifiedTimeStamp(curDateTime.Year,
                        curDateTime.Month, curDateTime.Day, _randomHour, _randomMin, _randomSec);
                    string[] moneyArr = ManagerMediator.ConfigManager.RedPacketPlunderConstantsConfig.BE_PLUNDERED_MONEY.Split(',');
                    float beRobbedPoolAmount =
                        Random.Range(StringUtils.ToInt(moneyArr[0]), StringUtils.ToInt(moneyArr[1]));
                    RedPacketPlunderRobbedDictionary.Add(RedPacketPlunderRobbedDictionary.Count,
                        new RoleSetting.RedPacketPlunderData(RandomOtherPlayerID(),
                            0
                            , false, false, _beRobbedTime, beRobbedPoolAmount));


                    if (CurPoolAmount + beRobbedPoolAmount <
                        ManagerMediator.ConfigManager.RedPacketPlunderConstantsConfig.PLUNDER_POOL_MONEY_MAX)
                    {
                        CurPoolAmount += beRobbedPoolAmount;
                        SaveData();
                    }
                    else
                    {
                        CurPoolAmount = ManagerMediator.ConfigManager.RedPacketPlunderConstantsConfig.PLUNDER_POOL_MONEY_MAX;
                        SaveData();
                        // This break only leaves the current day's loop. Each later day still
                        // runs, but with the pool already at the maximum, it adds one record and
                        // breaks again.
                        break;
                    }
                }
            }

            // Today's passed slots are settled last, after the back-filled days.
            RandomCurDayData();
            RedPacketManager.Instance.SetPlayerMoney(RedPacketManager.Instance.serverPlayerMoney);
            SaveData();
        }
    }
}
