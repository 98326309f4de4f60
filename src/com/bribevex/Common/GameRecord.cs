/*
 * Keeps the game's saved settings as JSON strings in PlayerPrefs through PlayerPrefsSystem. System
 * settings sit under one fixed key, account settings under the account name, and role settings
 * under the role id written in decimal. The constructor loads only the system settings; the
 * account and role records load on first access, or when the account or role id changes.
 * SaveAccoundInfo is the path that switches accounts, and Save writes all three records, skipping
 * any that has no key yet.
 */
using System.Text;
using UnityEngine;
using com.bribevex.Context.UI;

namespace com.bribevex.Common
{
	public class GameRecord
    {
        #region Variables

        /// <summary>
        /// Fixed storage key for the system record; account and role records use the account name
        /// and the role id as their keys instead.
        /// </summary>
        private const string _systemSettingKey = "SystemSetting";

        private SystemSetting _system;

        private AccountSetting _account;

        private RoleSetting _role;

        #endregion Variables

        #region Property

        /// <summary>
        /// 获取系统设定
        /// </summary>
        /// <value>The game system setting.</value>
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
        /// 获取账号设定
        /// </summary>
        /// <value>The account setting.</value>
        public AccountSetting Account
        {
            get
            {
                // Loads only once system settings exist, which the constructor ensures; the record
                // read is the one stored under System.LastAccount.
                if (_account == null && _system != null)
                {
                    LoadAccount(System.LastAccount);
                }
                return _account;
            }
        }

        /// <summary>
        /// 获取玩家设定
        /// </summary>
        /// <value>The player setting.</value>
        public RoleSetting Role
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
        /// 设定唯一的角色的ID
        /// </summary>
        private long _roleId = -1;
        public long RoleId
        {
            // Setting the id reloads the role record at once, so unsaved changes to the previous
            // role are replaced; setting -1 only logs an error.
            set {
                _roleId = value;
                LoadRole();
            }
            get {
                return _roleId;
            }
        }

        #endregion Property

        public GameRecord()
        {
            Load();
        }

        private void Load()
        {
            LoadSystem();
        }

        /// <summary>
        /// Keeps the stored channel and SDK data: if no record is in memory, the account's record
        /// is loaded first, and its LastChannel and SDKData are passed on (null and default when
        /// there is still no record).
        /// </summary>
        public void SaveAccoundInfo(string account, string password)
        {
            if (_account == null && !string.IsNullOrEmpty(account))
            {
                LoadAccount(account);
            }
            SaveAccoundInfo(account, password, _account != null ? _account.LastChannel : null, _account != null ? _account.SDKData : default(SDKData));
        }

        public void SaveAccoundInfo(string account, string password, string channelID, SDKData sDKData)
        {
            // An empty account name saves nothing.
            if (string.IsNullOrEmpty(account))
            {
                return;
            }

            if (_system == null)
            {
                LoadSystem();
            }
            // Switching accounts: remember the new name, load its record, reload the role only if
            // one was already loaded, and clear the red-point state.
            if (System.LastAccount != account)
            {
                System.LastAccount = account;
                LoadAccount(account);
                if (_role != null)
                {
                    LoadRole();
                }
                Singleton<UIRedPointManager>.Instance.Clear();
            }

            // Covers an unchanged account whose record was never loaded.
            if (_account == null)
            {
                LoadAccount(account);
            }
            _account.LastPassword = password;
            _account.LastChannel = channelID;
            _account.SDKData = sDKData;

            // Persists system, account and role together, so the new LastAccount and password are
            // written in one pass.
            Save();
        }

        /// <summary>
        /// 保存所有设定
        /// </summary>
        public void Save()
        {
            // SaveAccount takes its key from _system.LastAccount, so no account record is written
            // while that name is empty; SaveRole likewise skips while RoleId is -1.
            SaveSystem();
            SaveAccount();
            SaveRole();
        }

        public void LoadSystem()
        {
            string text = Load(_systemSettingKey);

            // Empty or missing stored text gives a fresh SystemSetting, so _system is never null
            // after this method.
            _system = string.IsNullOrEmpty(text) ? null : JsonUtil.ImportFromJsonContent(text, typeof(SystemSetting)) as SystemSetting;
            _system = _system ?? new SystemSetting();
        }

        public void SaveSystem()
        {
            if (_system == null)
            {
                return;
            }

            Save(_systemSettingKey, JsonUtil.ToJson(_system));
        }
        public void LoadAccount(string account)
        {
            string text = Load(account);

            // Loads the record for the given name without changing System.LastAccount, which stays
            // the key that SaveAccount writes to.
            _account = string.IsNullOrEmpty(text) ? null : JsonUtil.ImportFromJsonContent(text, typeof(AccountSetting)) as AccountSetting;
            _account = _account ?? new AccountSetting();
        }

        public void SaveAccount()
        {
            if (_account == null)
            {
                return;
            }
            if (_system == null || string.IsNullOrEmpty(_system.LastAccount))
            {
                return;
            }
            Save(_system.LastAccount, JsonUtil.ToJson(_account));
        }
        private void LoadRole()
        {
            // Makes _role non-null even when the id is unset, so the Role getter returns an empty
            // RoleSetting on that path.
            if (_role == null) {
                _role = new RoleSetting();
            }
            if (_roleId == -1)
            {
                LogManager.LogError("LoadRole _roleId is invalid!");
                return;
            }
            // For a role id of 10086 the key is "10086"; if nothing is stored under it, the result
            // is a new RoleSetting.
            string text = Load(_roleId.ToString());

            if (!string.IsNullOrEmpty(text))
            {
                _role = JsonUtil.ImportFromJsonContent(text, typeof(RoleSetting)) as RoleSetting;
            }
            else {
                _role = new RoleSetting();
            }
        }

        public void SaveRole()
        {
            // Reached before a role id is set, so this only logs and skips the write.
            if (_roleId == -1)
            {
                LogManager.Log("SaveRole _roleId is invalid!（可能调用时机太早）");
                return;
            }
            if (_role == null)
            {
                return;
            }
            Save(_roleId.ToString(), JsonUtil.ToJson(_role));
        }
        private string Load(string key)
        {
            // A missing key yields "", which the loaders treat as "use defaults".
            return Singleton<PlayerPrefsSystem>.Instance.GetString(key, "");
        }

        private void Save(string sKey, string sValue)
        {
            // SetString saves immediately by default, so Save flushes PlayerPrefs once for each
            // record it writes.
            Singleton<PlayerPrefsSystem>.Instance.SetString(sKey, sValue);
        }

        public void SetSystemSettingPlayerInfo(int lastServerId, string playerName = "",string playerLevel = "")
        {

            // Adds or updates the name and level for a server id in the system record reached
            // through ManagerMediator.GameRecord, then writes this instance's system settings.
            if (ManagerMediator.GameRecord.System.AccountServerInfoList.ContainsKey(lastServerId))
            {
                ManagerMediator.GameRecord.System.AccountServerInfoList[lastServerId].RoleName = playerName;
                ManagerMediator.GameRecord.System.AccountServerInfoList[lastServerId].RoleLevel = playerLevel;
            }
            else
            {
                ManagerMediator.GameRecord.System.AccountServerInfoList.Add(lastServerId, new SystemSetting.AccountServerData(playerName,playerLevel));
            }
            SaveSystem();
        }
    }

}
