/*
 * Singleton model for login state: account fields, the chosen login route, and flags for marquee
 * availability and notice display. Init starts a coroutine that probes the marquee download URL.
 * The server-selection helpers combine the server list config with the saved per-account server
 * records to build rows for the server picker. GotoLogin loads the main game scene, opens the
 * MainGame UI once that scene reports loaded, and closes the Login UI. After a delay of 2 on the
 * task queue it initializes anti-addiction and checks whether a newer app version should be
 * installed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using com.bribevex.Common;
using com.bribevex.ChannelSDK;
using com.bribevex.Context;
using com.bribevex.Context.Game;
using com.bribevex.Context.UI;
using LitJson;
using UnityEngine;
using System.Linq;
using SevenZip;
using UnityEngine.UI;
using com.bribevex.Context.Game.NewerRedCoin;
using UnityEngine.SceneManagement;

namespace com.bribevex.Context.Game.Login
{
    /// <summary>
    /// 登录
    /// </summary> 
    public class LoginModel : com.bribevex.Common.Singleton<LoginModel>, IModelSingleton
    {
        public enum LoginLogic
        {
            YiJie = 27,
            WX = 41,
            QQ = 58,
            Default = 113,
        }

        public string Stamp = "";
        public SDKData SDKData;

        public string AccountId;
        public string Password;
        public int ServerId;
        public int ServerToId; // 跳转的serverId
        public string Channel;
        public string AppId;
        public bool IsLoginSDK = false;
        /// <summary>
        /// Stays false until the download coroutine finishes with no error.
        /// </summary>
        public bool IsGuangBoShow = false;
        public bool IsShowGongGaoAlready = false;
        public LoginLogic LoginLogicId = LoginLogic.Default;
        public string ip;

        /// <summary>
        /// 引擎初始化完毕直接调用
        /// </summary>
        public void Init()
        {
            CheckIsAfficheShow();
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
            // Every human login resets this flag to false.
            IsShowGongGaoAlready = false;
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
        /// Prefers AllGroupServerInfoDic and falls back to AllGroupServerDic only when the first is
        /// null; the result can still be null.
        /// </summary>
        public Dictionary<int,List<ServerListConfig.ServerInfo>> GetLoginChooseGroupData()
        {
            var serverInfoDic = ManagerMediator.ConfigManager.ServerListConfig.AllGroupServerInfoDic;
            if (serverInfoDic == null)
            {
                serverInfoDic = ManagerMediator.ConfigManager.ServerListConfig.AllGroupServerDic;
            }
            return serverInfoDic;
        }

        /// <summary>
        /// 根据索引获得对应大区信息
        /// </summary>
        /// <param name="index">大区列表中的索引</param>
        /// <returns></returns>
        public ServerListConfig.GroupInfo GetLoginChooseGroupData(int index)
        {
            // index is a position in the dictionary's key sequence. An index at or past the count
            // returns null; a negative index is not checked here and would throw from the list
            // indexer.
            if (GetLoginChooseGroupData().Count <= index)
            {
                return null;
            }
            // The keys are copied to a new list on every call to pick the index-th group id.
            var groupId = GetLoginChooseGroupData().Keys.ToList()[index];
            return ManagerMediator.ConfigManager.ServerListConfig.GetGroupInfoById(groupId);
        }
        public class LoginChooseServerData
        {
            public ServerListConfig.ServerInfo ServerInfo;
            public bool IsHaveData;
            public string PlayerName;
            public string PlayerLevel;
        }
        /// <summary>
        /// 传入大区ID获取对应大区下的服务器info
        /// </summary>
        /// <returns></returns>
        public List<LoginChooseServerData> GetLoginChooseServerDataList(int groupId)
        {
            // An unknown group id yields an empty list, not null.
            var result = new List<LoginChooseServerData>();
            var serverInfoDic = GetLoginChooseGroupData();
            if (!serverInfoDic.ContainsKey(groupId))
            {
                return result;
            }
            foreach (var serverInfo in serverInfoDic[groupId])
            {
                // Servers that fail the visibility check come back null and are skipped, so only
                // displayable servers are listed.
                var data = GetLoginChooseServerDataById(serverInfo.Id);
                if (data != null)
                {
                    result.Add(data);
                }
            }
            return result;
        }



        /// <summary>
        /// 传入指定服务器Ids获取对应大区下的服务器info
        /// </summary>
        /// <returns></returns>
        public List<LoginChooseServerData> GetLoginChooseServerDataList(List<int> serverIds)
        {
            var result = new List<LoginChooseServerData>();
            // A null id list yields an empty list.
            if (serverIds == null)
            {
                return result;
            }
            foreach (var serverId in serverIds)
            {
                var data = GetLoginChooseServerDataById(serverId);
                if (data != null)
                {
                    result.Add(data);
                }
            }

            return result;
        }
        /// <summary>
        /// 根据serverID 返回 服务器info 如果没有返回null
        /// </summary>
        /// <param name="serverId"></param>
        /// <returns></returns>
        public LoginChooseServerData GetLoginChooseServerDataById(int serverId)
        {
            var serverInfo = ManagerMediator.ConfigManager.ServerListConfig.GetServerById(serverId);
            // The visibility check runs before any record lookup; hidden servers return null.
            if (!ManagerMediator.ConfigManager.ServerListConfig.IsShowServerInfo(serverInfo))
            {
                return null;
            }
            //没有角色数据
            if (!ManagerMediator.GameRecord.System.AccountServerInfoList.ContainsKey(serverId))
            {
                // With no saved role on this server the row has IsHaveData false, an empty name
                // and level "0".
                return new LoginChooseServerData()
                {
                    ServerInfo = serverInfo,
                    IsHaveData = false,
                    PlayerName = string.Empty,
                    PlayerLevel = 0.ToString()
                };
            }
            var serverData = ManagerMediator.GameRecord.System.AccountServerInfoList[serverId];
            return new LoginChooseServerData()
            {
                ServerInfo = serverInfo,
                IsHaveData = true,
                PlayerName = serverData.RoleName,
                PlayerLevel = serverData.RoleLevel
            };
        }

        private void CheckIsAfficheShow()
        {
            // Reset before the probe, so the flag reflects only this run.
            IsGuangBoShow = false;
            ContextEntranceUtils.StaticStartCoroutine(DownloadGuangBo());
        }

        IEnumerator DownloadGuangBo()
        {
            var www = new WWW(PathUtils.GuangBoDownloadUrl);
            yield return www;
            // True only when the request completed with no error.
            IsGuangBoShow = (www.error == null);
        }

        private void ShowMainGame(UnityEngine.SceneManagement.Scene scene, LoadSceneMode loadSceneMode)
        {
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
            {
                UIName = UIDefine.Name.MainGame
            });
            // Unsubscribes itself, so MainGame opens once per GotoLogin rather than on every later
            // scene load.
            SceneManager.sceneLoaded -= ShowMainGame;
        }

        public void GotoLogin()
        {
            // Subscribing before LoadScene ensures the loaded event of this scene is caught.
            SceneManager.sceneLoaded += ShowMainGame;
            SceneManager.LoadScene("MainGameScene");
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.Login);
            //进入游戏后再检查版本
            ManagerMediator.TaskQueueManager.DelayAction(delegate
            {
                Singleton<AntiAddictionManager>.Instance.Init();
                CheckInstall();
            }, 2f);
        }


        void CheckInstall()
        {
            if (IsRenewInstall())
            {
                //应用市场跳
                Singleton<UISignalManager>.Instance.OpenMessageBoxSignal.Dispatch(new OpenMessageBoxCommand.CommandParam(
                    MessageBoxDictType.MessageBox3, delegate
                    {
                        // The message box's action opens the configured download URL; its body
                        // text also comes from the app info config.
                        Application.OpenURL(ConfigManager.AppInfoConfig.GetAppDownloadUrl());
                    },content: ConfigManager.AppInfoConfig.GetAppDownloadInfo()));
            }
        }

        private bool IsRenewInstall()
        {
            int localVersion = com.bribevex.Common.Version.GetVersionNum();
            int version = ConfigManager.AppInfoConfig.GetAppVersion();
            bool isForceUpdate = ConfigManager.AppInfoConfig.IsForceUpdate();
            LogManager.LogWarning(localVersion + "  " + version+"   "+ isForceUpdate);
            // Prompts only when the local version number is lower than the configured one and the
            // build is not a debug build, e.g. local 100 against 101 in a release build gives
            // true.
            return (localVersion < version) && !Debug.isDebugBuild;
        }

    }

}
