/*
 * Holds the daily lottery counters for the phone-prize activity and the collected chip counts.
 * Init loads the saved role record. On a new day the video and red-packet counters restart and
 * only the free draws remain; otherwise the saved counters come back and the draw total is
 * rebuilt. SetChouJiangNums recomputes the available draws and tells four game screens to refresh,
 * and SaveData writes the counters back.
 */
using System;
using com.bribevex.Common;
using com.bribevex.Context.Game.Ball;
using com.bribevex.Context.Game.Battle;
using com.bribevex.Context.Game.Brick;
using com.bribevex.Context.Game.MainGame;
using com.bribevex.SDK;

 

namespace com.bribevex.Context.Game.Activity
{
    public class ActivityModel : Singleton<ActivityModel>, IModelSingleton
    {
        public int phoneSignDay =0;//手机每日签到的天数
        public long phoneSignMs = 0;

        /// <summary>
        /// These chip counts change only through AddItem, and SaveData does not write them.
        /// </summary>
        public int PhoneChip;
        public int RedChip;
        public int phoneDrawCount = 0;

        public int ShowVideoCount = 0;
        public int OpenRedPacketCount = 0;

        /// <summary>
        /// LoadData checks this timestamp against today to decide whether the daily counters still
        /// apply; HaveChouJiangTimes is not saved but recomputed.
        /// </summary>
        public long LastGetChouJiangTime = 0; 
        public int HaveChouJiangTimes = 0; 
        
        public void Init()
        {
            LoadData();
        }

        public void LoadData()
        {
            RoleSetting setting = UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role;
         
            LastGetChouJiangTime = setting.LastGetChouJiangTime;
            // This branch sets the draw count directly, so the refresh signals that
            // SetChouJiangNums sends are not dispatched.
            if (!ManagerMediator.SystemTimeManager.IsToday(LastGetChouJiangTime))
            {
                ShowVideoCount = 0;
                OpenRedPacketCount = 0;
                HaveChouJiangTimes = ManagerMediator.ConfigManager.GameConstantsConfig.PHONE_EVERYDAY_FREE_CHANCE_NUM;
            }
            else
            {
                ShowVideoCount = setting.ShowVideoCount;
                OpenRedPacketCount = setting.OpenRedPacketCount;
                SetChouJiangNums();
            }
        }

        public void SetChouJiangNums()
        {
            GameConstantsConfig config = ManagerMediator.ConfigManager.GameConstantsConfig;
            // Draws = capped videos + capped red-packet groups + free draws - draws used. For
            // example, 7 videos with a cap of 5 give 5; 7 packets at 3 per draw give 2, under a
            // cap of 4; adding 1 free draw and 0 used gives 8. The packets-per-draw setting must
            // be nonzero, or the integer division throws.
            HaveChouJiangTimes = Math.Min(ShowVideoCount, config.PHONE_EVERYDAY_VIDEO_CHANCE_NUM_MAX)
                                 + Math.Min(OpenRedPacketCount / config.PHONE_EVERYDAY_OPEN_RED_PACKET_NUM,
                                     config.PHONE_UP_EVERYDAY_GAIN_CHANCE_NUM_MAX) + config.PHONE_EVERYDAY_FREE_CHANCE_NUM - phoneDrawCount;
            // Every screen that shows the draw count is told to refresh after the value changes.
            Singleton<MainGameSignalManager>.Instance.ViewSignalManager.BallRefreshPhoneSignal.Dispatch();
            Singleton<BallSignalManager>.Instance.ViewSignalManager.BallRefreshPhoneSignal.Dispatch();
            Singleton<BrickSignalManager>.Instance.ViewSignalManager.PhoneRewardSignal.Dispatch();
            Singleton<BattleSignalManager>.Instance.ViewSignalManager.PhoneRewardSignal.Dispatch();
        }

        public bool IsHaveVideoCount()
        {
            // With a cap of 5, for example, a count of 4 returns true and a count of 5 returns
            // false.
            return ShowVideoCount < ManagerMediator.ConfigManager.GameConstantsConfig.PHONE_EVERYDAY_VIDEO_CHANCE_NUM_MAX;
        }

        /// <summary>
        /// Only the three daily counters go into the role record; the chips and the computed draw
        /// total are left out.
        /// </summary>
        public void SaveData()
        {
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.LastGetChouJiangTime =LastGetChouJiangTime;
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.ShowVideoCount = ShowVideoCount;
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.OpenRedPacketCount = OpenRedPacketCount;
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Save();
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
        /// Other item types fall through and are ignored; count is added as given, so a negative
        /// value lowers the total.
        /// </summary>
        public void AddItem(ItemType type,int count)
        {
            switch (type)
            {
                case ItemType.RED_PACK_CHIP:
                    RedChip += count;
                    break;
                case ItemType.PHONE_CHIP:
                    PhoneChip += count;
                    break;
            }
        }

        public void InitMessage()
        {
            // The current ball level is sent with the initial phone message.
            Common.ChipHandleMessage.SendPhoneInitMsg(Singleton<BallModel>.Instance.Level);
        }
        
       
    }
     
}
