/*
 * Holds serializable per-UI settings keyed by UI name. Each UIData keeps its settings as strings
 * and parses them into enums on every property read, falling back to an invalid or default value.
 * UIConfig stores entries under the string of the parsed Id, and Check logs entries whose key and
 * UIName disagree.
 */
using System;
using System.Collections.Generic;
using com.bribevex.Common;
using UnityEngine;
using Object = System.Object;

namespace com.bribevex.Context.UI
{
    [Serializable]
    public class UIConfig : JsonData
    {
        [Serializable]
        public class UIDataSerializableDictionary : QuickSerializableSortedDictionary<string, UIData>
        {
        }

        public enum CacheType
        {
            /// <summary>
            /// 用完立即释放
            /// </summary>
            Cache0 = 0,
            /// <summary>
            /// 缓存1分钟
            /// </summary>
            Cache1 = 1,
            /// <summary>
            /// 缓存半小时
            /// </summary>
            Cache30 = 30,
            /// <summary>
            /// 不释放
            /// </summary>
            Cache999 = 999,
        }

        public enum CameraFieldOfView
        {
            /// <summary>
            /// 搞定镜头
            /// </summary>
            TelePhoto = 10,
            /// <summary>
            /// 广角镜头
            /// </summary>
            WideAngle = 45,
        }

        [Serializable]
        public class UIData
        {
            public string UIName;
            public float AutoHideTime;
            public string OpenOptionString;
            public string PrefabPath;
            public bool IsSortingLayerTypeCustom;
            public string SortingLayerTypeString;
            public string UI3DCameraFieldOfViewString;
            public string CacheTypeString;
            public long ExtraCacheTime;
            /// <summary>
            /// Being const, this value is not a serialized field and is the same for every entry,
            /// unlike ExtraCacheTime.
            /// </summary>
            public const long ExtraCacheTimePerOpen = 30; // 每次打开额外补充时间
            public bool IsRecyleImmediatelyOnChangeScene;

            /// <summary>
            /// Parsed from UIName on each access; a name that matches no UIDefine.Name member gives
            /// the invalid value from TypeUtils.GetEnumInvalid.
            /// </summary>
            public Context.UI.UIDefine.Name Id
            {
                get
                {
                    return StringUtils.ToEnum<Context.UI.UIDefine.Name>(UIName, TypeUtils.GetEnumInvalid<Context.UI.UIDefine.Name>());
                }
            }

            public Context.UI.UIDefine.OpenType Type
            {
                get
                {
                    return StringUtils.ToEnum<Context.UI.UIDefine.OpenType>(OpenOptionString, TypeUtils.GetEnumInvalid<Context.UI.UIDefine.OpenType>());
                }
            }
             
            public SortingLayerType SortingLayerType
            {
                get
                {
                    return StringUtils.ToEnum<SortingLayerType>(SortingLayerTypeString, TypeUtils.GetEnumInvalid<SortingLayerType>());
                }
            }

            /// <summary>
            /// Unlike Id, Type and SortingLayerType, this property and CacheType fall back to a
            /// real member (WideAngle here, Cache0 below), so a missing or unparseable string still
            /// yields a usable setting.
            /// </summary>
            public CameraFieldOfView UI3DCameraFieldOfView
            {
                get
                {
                    return StringUtils.ToEnum<CameraFieldOfView>(UI3DCameraFieldOfViewString, CameraFieldOfView.WideAngle);
                }
            }

            public CacheType CacheType
            {
                get
                {
                    return StringUtils.ToEnum<CacheType>(CacheTypeString, CacheType.Cache0);
                }
            }
        }

        [SerializeField]
        private UIDataSerializableDictionary _values = new UIDataSerializableDictionary();

        public int Count
        {
            get
            {
                return _values.Count;
            }
        }

        /// <summary>
        /// The key is Id.ToString(), not UIName. If UIName parses to no member, the entry is stored
        /// under the invalid value's name, and Check then reports the key and UIName as different.
        /// </summary>
        public void Add(UIData value)
        {
            _values.Add(value.Id.ToString(), value);
        }

        public void Remove(UIDefine.Name id)
        {
            _values.Remove(id.ToString());
        }

        public void Remove(string idString)
        {
            _values.Remove(idString);
        }

        /// <summary>
        /// The callback returns false to stop the loop early; later entries are then not visited.
        /// </summary>
        public void Foreach(Func<string, UIData, bool> doAction)
        {
            foreach (var one in _values)
            {
                if (!doAction(one.Key, one.Value))
                {
                    break;
                }
            }
        }
        
        /// <summary>
        /// A missing id is logged and returned as null, so callers must check the result.
        /// </summary>
        public UIData Find(UIDefine.Name id)
        {
            UIData ret;
            if (!_values.TryGetValue(id.ToString(), out ret))
            {
                LogManager.LogError("找不到配置", id);
                return null;
            }

            return ret;
        }

        public void Check()
        {
            foreach (var one in _values)
            {
                // The both-empty case is tested first, so the next check can read one.Value.UIName
                // knowing Value is not null; each bad entry is logged once and skipped.
                if (string.IsNullOrEmpty(one.Key) && null == one.Value)
                {
                    LogManager.LogError("Null == Key && Null == Value");
                    continue;
                }

                if (string.IsNullOrEmpty(one.Key))
                {
                    LogManager.LogError("Null == Key : ", one.Value.UIName);
                    continue;
                }

                if (null == one.Value)
                {
                    LogManager.LogError("Null == Value : ", one.Key);
                    continue;
                }

                // Ordinal comparison makes the key and UIName match only when the characters are
                // identical, case included.
                if (string.Compare(one.Key, one.Value.UIName, StringComparison.Ordinal) != 0)
                {
                    LogManager.LogError("Key != Value : ", one.Key, ", ", one.Value.UIName);
                    continue;
                }
            }
        }
    }
}
