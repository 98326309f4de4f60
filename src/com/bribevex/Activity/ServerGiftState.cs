/*
 * Serializable state of the server gift activity: the day count since creation, overall progress,
 * per-task progress, claimed task IDs and four counters. The parameterless constructor builds a
 * fresh state from the local model and the server clock, with four task entries at zero. Both
 * message constructors end in Convert; GCServerGift is first copied field by field into a
 * GCServerGiftInit, so the two message types share one conversion path.
 */
using System.Collections.Generic;
using com.bribevex.ChannelSDK;
using System;
using com.bribevex.Common;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Scripting;

namespace com.bribevex.Activity
{
    [Serializable]
    public class ServerGiftState
    {
        /// <summary>
        /// 从哪一天开始返回的，从1开始，第一天打开返回0
        /// </summary>
        public int playerEnteredDay;
    
        public int completedProgress;
        public List<ActivityInfo.ServerDailyTaskData> taskCompleteInfo;
        public List<int> receivedTaskIDs;

        public long createTime;
        
        public int gameLevel;
        public int adsWatched;
        public int yuLeCheng;
        public int inviteTimes;
        
        public ServerGiftState()
        {
            playerEnteredDay = 1;
            completedProgress = 0;
            taskCompleteInfo = new List<ActivityInfo.ServerDailyTaskData>();
            // One entry per task type, each starting at 0, covering the same four types that
            // Convert reads back into the counters.
            taskCompleteInfo.Add(new ActivityInfo.ServerDailyTaskData(DailyTaskType.GARAGE_LEVEL, 0));
            taskCompleteInfo.Add(new ActivityInfo.ServerDailyTaskData(DailyTaskType.INVITE_FRIEND, 0));
            taskCompleteInfo.Add(new ActivityInfo.ServerDailyTaskData(DailyTaskType.VIDEO_VIEW, 0));
            taskCompleteInfo.Add(new ActivityInfo.ServerDailyTaskData(DailyTaskType.YU_LE_CHENG, 0));
            receivedTaskIDs = new List<int>();
            
            createTime = ManagerMediator.SystemTimeManager.ServerTime;
            // A fresh state takes the current billiard level and the lifetime ad count from the
            // model as its starting values, not 0.
            gameLevel = Singleton<ImportedActivityModel>.Instance.gameDetailData.BilliardLevel;
            adsWatched = Singleton<ImportedActivityModel>.Instance.gameDetailData.TotalAdsWatched;
            yuLeCheng = 0;
            inviteTimes = 0;
        }

        public ServerGiftState(GCServerGiftInit gcServerGiftInit)
        {
            Convert(gcServerGiftInit);
        }

        public ServerGiftState(GCServerGift gcServerGift)
        {
            GCServerGiftInit gcServerGiftInit =new GCServerGiftInit();
            gcServerGiftInit.rewardNum = gcServerGift.rewardNum;
            gcServerGiftInit.createTime = gcServerGift.createTime;
            gcServerGiftInit.progress = gcServerGift.progress;
            gcServerGiftInit.receivedIds = gcServerGift.receivedIds;
            Convert(gcServerGiftInit);
        }

        private void Convert(GCServerGiftInit gcServerGiftInit)
        {
            // The day index is the days count plus one, so a count of 0 on the creation day gives
            // day 1, matching the constructor's default.
            playerEnteredDay = ManagerMediator.SystemTimeManager.GetDaysBetween1And2(gcServerGiftInit.createTime) +1;
            completedProgress = gcServerGiftInit.rewardNum;
            taskCompleteInfo = gcServerGiftInit.progress;
            createTime = gcServerGiftInit.createTime;
            receivedTaskIDs = gcServerGiftInit.receivedIds;

            // ConvertEnum runs on every entry before the next loop reads dailyTaskType.
            foreach (ActivityInfo.ServerDailyTaskData serverDailyTaskData in taskCompleteInfo)
            {
                serverDailyTaskData.ConvertEnum();
            }
            // taskCompleteInfo was just set to this same list. Each entry sets one counter; if a
            // type repeats, the last value wins, and a counter with no entry keeps its default of
            // 0.
            foreach (var serverDailyTaskData in gcServerGiftInit.progress)
            {
                switch (serverDailyTaskData.dailyTaskType)
                {
                    case DailyTaskType.GARAGE_LEVEL:
                        gameLevel = serverDailyTaskData.curNumber;
                        break;
                    case DailyTaskType.INVITE_FRIEND:
                        inviteTimes = serverDailyTaskData.curNumber;
                        break;
                    case DailyTaskType.VIDEO_VIEW:
                        adsWatched = serverDailyTaskData.curNumber;
                        break;
                    case DailyTaskType.YU_LE_CHENG:
                        yuLeCheng = serverDailyTaskData.curNumber;
                        break;
                }
            }
        }
    }
}
