/*
 * Persists settings as JSON strings through the PlayerPrefsSystem singleton: the system record
 * under the fixed "SystemSetting" key, an account record under the account name, and a
 * BrickRoleSetting under the role id as text. The system record is loaded in the constructor. The
 * Account and Role getters load lazily, while SaveAccoundInfo and the RoleId setter force reloads.
 * Save writes all three records in turn, each write skipping itself when its record or key is
 * missing.
 */
using com.bribevex.Context.UI;

namespace com.bribevex.Common
{
    public class BrickGameRecord
    {
        private const string _systemSettingKey = "SystemSetting";

        /// <summary>
        /// Never null, since LoadSystem falls back to a new SystemSetting.
        /// </summary>
        public SystemSetting System
        {
            get
            {
                if (_system == null)
                {
                    LoadSystem();
                }

                return _system;
            }
        }
        /// <summary>
        /// Reads the record stored under System.LastAccount, or a new empty AccountSetting when
        /// that key holds nothing.
        /// </summary>
        public AccountSetting Account
        {
            get
            {
                if (_account == null && _system != null)
                {
                    LoadAccount(System.LastAccount);
                }

                return _account;
            }
        }
        /// <summary>
        /// Before RoleId is set this returns a default BrickRoleSetting, which SaveRole will not
        /// persist.
        /// </summary>
        public BrickRoleSetting Role
        {
            get
            {
                if (_role == null)
                {
                    LoadRole();
                }
                return _role;
            }
        }
        /// <summary>
        /// Assigning reloads from the new key, e.g. 42 reads key "42"; assigning -1 logs an error
        /// and leaves the current role object in place.
        /// </summary>
        public long RoleId
        {
            get
            {
                return _roleId;
            }
            set
            {
                _roleId = value;
                LoadRole();
            }
        }

        private SystemSetting _system = null;
        private AccountSetting _account = null;
        private BrickRoleSetting _role = null;
        
        private long _roleId = -1; // 默认不是有效玩家 -1

        public BrickGameRecord()
        {
            Load();
        }
        private void Load()
        {
            LoadSystem();
        }

        /// <summary>
        /// Keeps the stored channel and SDK data; if no account is cached it first loads the named
        /// account so they are taken from its record instead of null.
        /// </summary>
        public void SaveAccoundInfo(string account, string password)
        {
            if (_account == null && !string.IsNullOrEmpty(account))
            {
                LoadAccount(account);
            }
            SaveAccoundInfo(account, password, _account != null ? _account.LastChannel : null, _account != null ? _account.SDKData : default(SDKData));
        }
        /// <summary>
        /// Ignores an empty name. A changed name updates LastAccount, loads that account, reloads
        /// the role only if it was loaded before, and clears red points; then password, channel and
        /// SDK data overwrite the record and everything is saved.
        /// </summary>
        public void SaveAccoundInfo(string account, string password, string channelID, SDKData sDKData)
        {
            if (string.IsNullOrEmpty(account))
            {
                return;
            }

            if (_system == null)
            {
                LoadSystem();
            }
            if (System.LastAccount != account)
            {
                System.LastAccount = account;  
                LoadAccount(account);
                if (_role != null)
                {
                    LoadRole(); // 切换账号也要重新加载登录账号对应的user
                }

                //3. 红点切换账号清空
                Singleton<UIRedPointManager>.Instance.Clear();
            }
            
            // Needed when the name matches LastAccount but no account record has been loaded yet.
            if (_account == null)
            {
                LoadAccount(account);
            }
            _account.LastPassword = password;
            _account.LastChannel = channelID;
            _account.SDKData = sDKData;

            // Writes the system record as well, so the LastAccount switch survives together with
            // the account data.
            Save();
        }

        public void Save()
        {
            SaveSystem();
            SaveAccount();
            SaveRole();
        }

        public void LoadSystem()
        {
            string content = Load(_systemSettingKey);
            _system = string.IsNullOrEmpty(content) ? null : (JsonUtil.ImportFromJsonContent(content, typeof(SystemSetting)) as SystemSetting);
            _system = _system ?? new SystemSetting();
        }
        public void SaveSystem()
        {
            if (_system == null)
            {
                return;
            }
            Save(_systemSettingKey, JsonUtil.ToJson(_system, false));
        }
        public void LoadAccount(string account)
        {
            //1. 根据目前活跃账号信息加载，并反序列化语言
            string content = Load(account);
            _account = string.IsNullOrEmpty(content) ? null : (JsonUtil.ImportFromJsonContent(content, typeof(AccountSetting)) as AccountSetting);
            _account = _account ?? new AccountSetting();
        }
        /// <summary>
        /// The save key is System.LastAccount, so nothing is written until an account name exists.
        /// </summary>
        public void SaveAccount()
        {
            if (_account == null || _system == null || string.IsNullOrEmpty(_system.LastAccount))
            {
                return;
            }
            Save(_system.LastAccount, JsonUtil.ToJson(_account, false));
        }
        /// <summary>
        /// Creates the role first so Role never sees null for an unset id; stored JSON then
        /// replaces it, or a fresh default does.
        /// </summary>
        private void LoadRole()
        {
            //1. 根据目前活跃玩家信息加载
            if (_role == null)
            {
                _role = new BrickRoleSetting();
            }

            if (_roleId == -1)
            {
                LogManager.LogError("LoadRole _roleId is invalid!");
                return;
            }

            string content = Load(_roleId.ToString());

            if (string.IsNullOrEmpty(content) == false)
            {
                _role = JsonUtil.ImportFromJsonContent(content, typeof(BrickRoleSetting)) as BrickRoleSetting;
            }
            else
            {
                _role = new BrickRoleSetting();
            }
        }

        /// <summary>
        /// Logged as information only, because Save may run before RoleId is assigned.
        /// </summary>
        public void SaveRole()
        {
            if (_roleId == -1)
            {
                LogManager.Log("SaveRole _roleId is invalid!（可能调用时机太早）");
                return;
            }

            if (_role == null)
            {
                return;
            }

            Save(_roleId.ToString(), JsonUtil.ToJson(_role, false));
        }
        /// <summary>
        /// An absent key yields an empty string, which each load method reads as no stored record.
        /// </summary>
        private string Load(string key)
        {
            return Singleton<PlayerPrefsSystem>.Instance.GetString(key, "");
        }
        private void Save(string sKey, string sValue)
        {
            Singleton<PlayerPrefsSystem>.Instance.SetString(sKey, sValue, true);
        }

        /// <summary>
        /// Adds or updates the name and level for a server id in the list reached through
        /// ManagerMediator.GameRecord, then saves this instance's system record.
        /// </summary>
        public void SetSystemSettingPlayerInfo(int lastServerId, string playerName = "",
            string playerLevel = "")
        {
            //1. 先判断 AccountServerInfoList 里面有没有，有的话直接赋值
            // 更新系统数据
            if (ManagerMediator.GameRecord.System.AccountServerInfoList.ContainsKey(lastServerId))
            {
                ManagerMediator.GameRecord.System.AccountServerInfoList[lastServerId].RoleName = playerName;
                ManagerMediator.GameRecord.System.AccountServerInfoList[lastServerId].RoleLevel = playerLevel;
            }
            else
            {
                //2. 没有的话，重新 Add 一个值
                ManagerMediator.GameRecord.System.AccountServerInfoList.Add(lastServerId,
                    new SystemSetting.AccountServerData(playerName, playerLevel));
            }

            SaveSystem();
        }
    }

}
