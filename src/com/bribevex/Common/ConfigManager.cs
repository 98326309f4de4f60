/*
 * Loads named configurations from packed config files into a name-keyed cache and exposes them by
 * name or by type. ReInit clears the cache and reads an optional update package, then the built-in
 * package. The built-in handler skips names already cached, so update entries win when handled
 * first. After that it copies cached entries by reflection into the fields marked with
 * ConfigAttribute. s_ConfigDefines maps names to types in both directions, and unlisted names are
 * parsed as FuBenStageMapToolsData or SceneConfig. Separate loaders read AppInfoConfig,
 * ServerListConfig and the affiche from their own files.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;

namespace com.bribevex.Common
{
    public class ConfigManager
    {

        /// <summary>
        /// Static and set only by LoadPriority; the packed configs never fill it.
        /// </summary>
        public static AppInfoConfig AppInfoConfig;

        /// <summary>
        /// 包信息数据
        /// </summary>
        [ConfigAttribute("channel")]
        public ChannelConfig ChannelConfig;

        [ConfigAttribute("client")]
        public ClientConfig ClientConfig;

        [ConfigAttribute("client_game")]
        public ClientGameConfig ClientGameConfig;

        /// <summary>
        /// 配置好的UI 
        /// </summary>
        [ConfigAttribute("UIConfig")]
        public UIConfig UIConfig;

        [ConfigAttribute("UIDynamicEffectConfig")]
        public UIDynamicEffectConfig UIDynamicEffectConfig;

        [ConfigAttribute("UIEffectConfig")]
        public UIEffectConfig UIEffectConfig;

        /// <summary>
        /// 公告配置
        /// </summary>
        [ConfigAttribute("affiche")]
        public AfficheConfig AfficheConfig;

        [ConfigAttribute("serverlist")]
        public ServerListConfig ServerListConfig;

        [ConfigAttribute("idiom_constants")]
        public IdiomConstantsConfig IdiomConstantsConfig;

        [ConfigAttribute("game_constants")]
        public GameConstantsConfig GameConstantsConfig;

        [ConfigAttribute("brick_constants")]
        public BrickConstantsConfig BrickConstantsConfig;

        [ConfigAttribute("battle_constants")]
        public BattleConstantsConfig BattleConstantsConfig;

        [ConfigAttribute("plunder_constants")]
        public RedPacketPlunderConstantsConfig RedPacketPlunderConstantsConfig;

        /// <summary>
        /// Every ConfigAttribute name on the fields above appears here as a key. A field whose name
        /// were missing would be offered a SceneConfig or FuBenStageMapToolsData, and its SetValue
        /// would fail with a logged error. affiche_after_login has no field and is reachable only
        /// through GetConfig.
        /// </summary>
        public static readonly TwoWayDictionary<string, Type> s_ConfigDefines =
            new TwoWayDictionary<string, Type>
            {
                {"game_constants", typeof(GameConstantsConfig)},
                {"idiom_constants", typeof(IdiomConstantsConfig)},
                {"plunder_constants", typeof(RedPacketPlunderConstantsConfig)},
                {"affiche", typeof(AfficheConfig)},
                {"affiche_after_login", typeof(AfficheAfterLoginConfig)},
                {"battle_constants", typeof(BattleConstantsConfig)},
                {"brick_constants", typeof(BrickConstantsConfig)},
                {"channel", typeof(ChannelConfig)},
                {"client", typeof(ClientConfig)},
                {"client_game", typeof(ClientGameConfig)},
                {"UIConfig", typeof(UIConfig)},
                {"UIDynamicEffectConfig", typeof(UIDynamicEffectConfig)},
                {"UIEffectConfig", typeof(UIEffectConfig)},
                {"serverlist", typeof(ServerListConfig)}
            };

        /// <summary>
        /// File names LoadAffichey has already downloaded; ReInit clears it, so each name downloads
        /// at most once per ReInit.
        /// </summary>
        public List<string> DownloadAffiches = new List<string>();

        /// <summary>
        /// The loads start in this order because OnAllConfigLoaded skips names OnUpdateConfigLoaded
        /// has cached. The update package overrides the built-in one only if its callback runs
        /// first.
        /// </summary>
        public void ReInit()
        {
            DownloadAffiches.Clear();

            // Cleared first, because the built-in loader skips cached names and would otherwise
            // keep entries from an earlier ReInit.
            _loadedData.Clear();
            // Optional update package; without this file every config comes from the built-in
            // package.
            if (File.Exists(PathUtils.UpdateConfigPath))
            {
                RTextAssetLoader.LoadToBytesAnyPath(PathUtils.UpdateConfigPath, OnUpdateConfigLoaded);
            }

            RTextAssetLoader.LoadToMemory(PathUtils.AllConfigFileResourcePath, false, OnAllConfigLoaded, false);

            if (UnityEngine.Debug.isDebugBuild)
            {
                LoadPriority();
            }
        }

        /// <summary>
        /// A null import keeps the previous AppInfoConfig. With a config present it calls Init,
        /// then InitAndroid. When a server list name is given, PathUtils gets that name plus
        /// ".json", so "main" becomes "main.json".
        /// </summary>
        public static void LoadPriority()
        {
            AppInfoConfig = JsonUtil.ImportFromJsonFullPath<AppInfoConfig>(PathUtils.AppInfoFilePath) ?? AppInfoConfig;
            if (AppInfoConfig != null)
            {
                AppInfoConfig.Init();
                ChannelSDK.AllSDKManager.InitAndroid();
                string serverListFileName = AppInfoConfig.GetAppServerList();
                if (!string.IsNullOrEmpty(serverListFileName))
                {
                    PathUtils.SetServerList(serverListFileName + ".json");
                }
            }
        }

        /// <summary>
        /// A null import leaves the current ServerListConfig in place, and Init is called on
        /// whichever value remains.
        /// </summary>
        private void LoadArchiveConfig()
        {
            ServerListConfig = JsonUtil.ImportFromJsonFullPath<ServerListConfig>(PathUtils.ServerListFilePath) ??
                               ServerListConfig;
            ServerListConfig.Init();
        }

        /// <summary>
        /// Coroutine that takes the affiche file name from the server list entry of the last server
        /// used. ManagerMediator.ConfigManager.ServerListConfig must already be set. PathUtils is
        /// updated before the argument-less DownloadAffiche call, and the file is downloaded only
        /// on the first request for that name.
        /// </summary>
        public IEnumerator LoadAffichey()
        {
            PathUtils.AfficheFileName =
                ManagerMediator.ConfigManager.ServerListConfig.GetShowServerInfo(ManagerMediator.GameRecord.System
                    .LastServerId).AfficheName;
            PathUtils.AfficheFilePath = PathUtils.CombinePath(PathUtils.ArchivePath, PathUtils.AfficheFileName);
            if (!DownloadAffiches.Contains(PathUtils.AfficheFileName))
            {
                DownloadAffiches.Add(PathUtils.AfficheFileName);
                yield return DownloadManager.Instance.DownloadAffiche();
            }

            // Replaces the AfficheConfig copied from the "affiche" entry by OnAllConfigLoaded; if
            // the import returns null, that earlier value stays.
            AfficheConfig = JsonUtil.ImportFromJsonFullPath<AfficheConfig>(PathUtils.AfficheFilePath) ??
                            AfficheConfig;
            yield return null;
        }

        /// <summary>
        /// Names the cached config a field receives; the name must match a packed config name
        /// exactly.
        /// </summary>
        [AttributeUsage(AttributeTargets.Field)]
        private class ConfigAttribute : Attribute
        {
            public readonly string Name;

            public ConfigAttribute(string name)
            {
                this.Name = name;
            }
        }

        /// <summary>
        /// loadedData
        /// </summary>
        private readonly IDictionary<string, IData> _loadedData = new Dictionary<string, IData>();

        /// <summary>
        /// Looks up by packed name, so it also reaches FuBen and SceneConfig entries that have no
        /// type mapping. A missing name is logged and gives default(T), which is null for class
        /// types. An entry of a different type makes the cast throw InvalidCastException.
        /// </summary>
        public T GetConfig<T>(string name) where T : IData
        {
            IData logicalData;
            if (!_loadedData.TryGetValue(name, out logicalData) || logicalData == null)
            {
                LogManager.LogError("Can't read config ", name);
                return default(T);
            }

            return (T)logicalData;
        }

        /// <summary>
        /// Finds T's name through s_ConfigDefines, so only listed types resolve. An unlisted T or
        /// an unloaded name returns null without logging, unlike the string overload.
        /// </summary>
        public T GetConfig<T>() where T : IData
        {
            return (T)GetConfig(typeof(T));
        }


        public IData GetConfig(Type type)
        {
            string name;
            if (!s_ConfigDefines.TryGetKey(type, out name))
            {
                return null;
            }

            IData logicalData;
            if (!_loadedData.TryGetValue(name, out logicalData))
            {
                return null;
            }

            return logicalData;
        }

        /// <summary>
        /// If the read fails, it logs and returns, leaving the cleared cache for the built-in
        /// loader to fill.
        /// </summary>
        private void OnUpdateConfigLoaded(bool isOk, MemoryStream obj)
        {
            if (!isOk || obj == null)
            {
                LogManager.LogError("读取解压配置文件失败:", PathUtils.UpdateConfigPath);
                return;
            }

            DataPacker.ConfigUnPacker cu = new DataPacker.ConfigUnPacker(obj);
            cu.UnpackHead();
            string configName, json;
            while (cu.UnPackSingleConfig(out configName, out json))
            {
                Type configType;
                // A listed name uses its mapped type. Otherwise a name starting with "FuBen" at
                // position 0, e.g. "FuBen_2", becomes FuBenStageMapToolsData, and any other name,
                // e.g. "scene_5", becomes SceneConfig.
                if (!s_ConfigDefines.TryGetValue(configName, out configType))
                {
                    if (configName.IndexOf("FuBen", StringComparison.Ordinal) == 0)
                    {
                        configType = typeof(FuBenStageMapToolsData);
                    }
                    else
                    {
                        configType = typeof(SceneConfig);
                    }
                }

                IData configContainObject;
                try
                {
                    // JsonUtility.FromJson fills public fields whose names match the JSON keys. A
                    // result that is not IData is logged and skipped.
                    configContainObject = JsonUtility.FromJson(json, configType) as IData;
                    if (configContainObject == null)
                    {
                        LogManager.LogError("无法解析配置文件", configName);
                        continue;
                    }
                }
                catch (Exception e)
                {
                    LogManager.LogError("无法解析配置文件", configName, e);
                    // Here an exception ends the loop, so later update entries stay uncached and
                    // OnAllConfigLoaded then loads those names from the built-in package.
                    break;
                }

                _loadedData.Add(configName, configContainObject);
            }
        }

        /// <summary>
        /// Caches each built-in entry not supplied by the update package, then copies cached
        /// configs into the attributed fields.
        /// </summary>
        private void OnAllConfigLoaded(bool isOk, MemoryStream obj)
        {
            if (!isOk || obj == null)
            {
                LogManager.LogError("读取解压配置文件失败:", PathUtils.AllConfigFileResourcePath);
                return;
            }

            DataPacker.ConfigUnPacker cu = new DataPacker.ConfigUnPacker(obj);
            cu.UnpackHead();
            string configName, json;
            while (cu.UnPackSingleConfig(out configName, out json))
            {
                if (_loadedData.ContainsKey(configName))
                {
                    continue;
                }

                Type configType;
                if (!s_ConfigDefines.TryGetValue(configName, out configType))
                {
                    if (configName.IndexOf("FuBen", StringComparison.Ordinal) == 0)
                    {
                        configType = typeof(FuBenStageMapToolsData);
                    }
                    else
                    {
                        configType = typeof(SceneConfig);
                    }
                }

                IData configContainObject;
                try
                {
                    configContainObject = JsonUtility.FromJson(json, configType) as IData;
                    if (configContainObject == null)
                    {
                        LogManager.LogError("无法解析配置文件", configName);
                        continue;
                    }
                }
                catch (Exception e)
                {
                    LogManager.LogError("无法解析配置文件", configName, e);
                    // In this loader a parse exception skips only the current entry.
                    continue;
                }

                _loadedData.Add(configName, configContainObject);
            }

            //allConfigFile加载可以选择load更新的包，防止StreamAsset过大,现有配置文件大部分仍需要从StreamAsset加载
            Action<object, FieldInfo, ConfigAttribute> actionProcessLoadData = (fieldObject, filedInfo, attribute) =>
            {
                // A missing config only logs and leaves the field unchanged; a type mismatch in
                // SetValue is caught and logged with the field type.
                try
                {
                    IData configContainObject;
                    if (!this._loadedData.TryGetValue(attribute.Name, out configContainObject) ||
                        configContainObject == null)
                    {
                        LogManager.LogError("Can't read config ", attribute.Name);
                        return;
                    }

                    filedInfo.SetValue(fieldObject, configContainObject);
                }
                catch (Exception e)
                {
                    LogManager.LogError(filedInfo.FieldType, " json 文件有错, ", e.ToString());
                }
            };
            // Runs after caching, so fields pick up update entries whenever the update callback
            // has already run.
            ReflectionUtils.ProcessMemberWithCustomAttribute<ConfigAttribute, FieldInfo>(
                this, actionProcessLoadData, false);
        }

        /// <summary>
        /// Does the same per-field copy as the lambda in OnAllConfigLoaded: a missing config is
        /// logged, and errors are caught and logged rather than thrown.
        /// </summary>
        private void ProcessConfigField(object fieldObject, FieldInfo filedInfo, ConfigAttribute attribute)
        {
            try
            {
                IData configContainObject;
                if (!_loadedData.TryGetValue(attribute.Name, out configContainObject) || configContainObject == null)
                {
                    LogManager.LogError("Can't read config ", attribute.Name);
                    return;
                }

                filedInfo.SetValue(fieldObject, configContainObject);
            }
            catch (Exception e)
            {
                LogManager.LogError(filedInfo.FieldType, " json 文件有错, ", e.ToString());
            }
        }
    }
}
