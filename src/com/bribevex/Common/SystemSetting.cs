/*
 * Holds device-wide settings stored as one JSON record: the last account, a most-recent-first list
 * of used servers capped at twelve, per-server role names and levels, and audio, quality and
 * similar options. LastServerId resolves the current server against the server list config each
 * time it is read, and falls back to the config's first server.
 */
using System.Collections.Generic;
using UnityEngine;

namespace com.bribevex.Common
{
    public class SystemSetting : JsonData
    {

        #region constant values

        /// <summary>
        /// Cap for ServerIds; once the list holds this many, SetServerIds drops an entry before
        /// inserting a new id.
        /// </summary>
        public const int MaxServerCount = 12;

        #endregion constant values

        #region static variables

        /// <summary>
        /// 是否已进入游戏
        /// </summary>
        public bool EnteredGame;

        #endregion static variables

        /// <summary>
        /// 上次使用的账号服务器
        /// </summary>
        [SerializeField]
        private int _lastServerId;

        public int LastServerId
        {
            get
            {
                if (ServerIds != null)
                {
                    // Walks the list from the most recent entry and takes the first id the server
                    // list config still has; if none match, the value kept from an earlier read
                    // stays.
                    foreach (int id in ServerIds)
                    {
                        if (ManagerMediator.ConfigManager.ServerListConfig.ExistId(id))
                        {
                            _lastServerId = id;
                            break;
                        }
                    }
                }

                // Zero means nothing has resolved yet. GetDefaultServerID returns -1 when the
                // config has no servers, and that value then stays, since only 0 triggers this
                // fallback.
                if (_lastServerId == 0)
                {
                    _lastServerId = GetDefaultServerID();
                }
                return _lastServerId;
            }
        }

        /// <summary>
        /// 最近使用的账号服务器
        /// </summary>
        public List<int> ServerIds;

        /// <summary>
        /// 设置上次使用的服务器
        /// </summary>
        /// <param name="id"></param>
        public void SetServerIds(int id)
        {
            if (ServerIds == null)
            {
                // Creates the list on demand, so a record without it still works.
                ServerIds = new List<int>();
            }

            //缓存中已存在id则先从缓存中清除，再重新插入到开头
            if (ServerIds.Contains(id))
            {
                // For example, [3, 5, 9] with id 5 becomes [5, 3, 9], so an id added only through
                // this method appears once.
                ServerIds.Remove(id);
            }
            else if (ServerIds.Count >= MaxServerCount)
            {
                // At the cap, a new id removes the entry that ContainerUtils.Last gives, so the
                // count stays at twelve.
                int delNum = ContainerUtils.Last(ServerIds);
                ServerIds.Remove(delNum);
            }
            ServerIds.Insert(0, id);
            // Any call clears the red-point state, even when the id was already first.
            Singleton<com.bribevex.Context.UI.UIRedPointManager>.Instance.Clear();
        }

        /// <summary>
        /// 获取默认的服务器
        /// </summary>
        /// <returns></returns>
        public int GetDefaultServerID()
        {
            var info = ManagerMediator.ConfigManager.ServerListConfig.GetFirstServer();
            // No configured server gives -1.
            if (info == null)
                return -1;

            return info.Id;
        }

        /// <summary>
        /// 上次登录使用的账号
        /// </summary>
        public string LastAccount = string.Empty;

        /// <summary>
        /// 上次登录使用的角色
        /// </summary>
        public int PreLastServerId = -1;

        /// <summary>
        /// 已登录账号角色关系
        /// </summary>
        public AccountServerDataSerializableDictionary AccountServerInfoList = new AccountServerDataSerializableDictionary();


        [System.Serializable]
        public class AccountServerData
        {
            public string RoleName;
            public string RoleLevel;

            /// <summary>
            /// The second argument is stored as RoleLevel.
            /// </summary>
            public AccountServerData(string roleName, string value)
            {
                RoleName = roleName;
                RoleLevel = value;
            }
        }

        public bool IsUploadLogFiles = true;

        public QualityLevel QualityLevel;

        /// <summary>
        /// 背景音乐是否打开
        /// </summary>
        public bool IsMusicOn;

        /// <summary>
        /// 音效是开启
        /// </summary>
        public bool IsSoundEffectOn = true;

        /// <summary>
        /// 震动效果是否开启
        /// </summary>
        public bool IsShakeEffectOn = true;
        
        /// <summary>
        /// 角色名字
        /// </summary>
        public string Name;

        /// <summary>
        /// 身份证
        /// </summary>
        public string IdCard;

        /// <summary>
        ///今天在线时间
        /// </summary>
        public int TodayOnlineTime;

        public long StopTime;
        public long EndTime;
    }
}
