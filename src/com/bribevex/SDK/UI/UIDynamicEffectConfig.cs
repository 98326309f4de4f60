/*
 * Holds the prefab path, canvas layer and lifetime of each UI dynamic effect, keyed by effect name
 * string and loaded as JSON data. Find maps an enum value to its entry.
 */
using System;
using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// 界面动态特效配置：每种特效（以 UIDynamicEffectName 的名字为键）的预设路径、所在排序层和存在时长
    /// </summary>
    [Serializable]
    public class UIDynamicEffectConfig : JsonData
    {
        [Serializable]
        public class UIDynamicEffectDataSerializableDictionary : QuickSerializableSortedDictionary<string, UIDynamicEffectData>
        {
        }

        [Serializable]
        public class UIDynamicEffectData
        {
            /// <summary>
            /// 预设的资源路径
            /// </summary>
            public string PrefabPath;

            /// <summary>
            /// 没有指定父节点时挂到哪一层的画布下，空为 UITop
            /// </summary>
            public string SortingLayerTypeString;

            /// <summary>
            /// 播放后存在的时长，单位：秒；不大于0时一直存在，直到被销毁
            /// </summary>
            public float LifeTime;

            public SortingLayerType SortingLayerType
            {
                get
                {
                    // Empty and unparseable layer strings both fall back to UITop; the unparseable
                    // case gets it through the default passed to ToEnum.
                    if (string.IsNullOrEmpty(SortingLayerTypeString))
                    {
                        return SortingLayerType.UITop;
                    }

                    return StringUtils.ToEnum<SortingLayerType>(SortingLayerTypeString, SortingLayerType.UITop);
                }
            }
        }

        [SerializeField]
        private UIDynamicEffectDataSerializableDictionary _values = new UIDynamicEffectDataSerializableDictionary();

        public int Count
        {
            get
            {
                return _values.Count;
            }
        }

        public UIDynamicEffectData Find(UIDynamicEffectName name)
        {
            UIDynamicEffectData ret;
            // Keys are matched against the enum member's name, e.g. Prompt, not its number. A
            // missing key and a null entry are both logged and return null.
            if (!_values.TryGetValue(name.ToString(), out ret) || null == ret)
            {
                LogManager.LogError("找不到界面动态特效配置", name);
                return null;
            }

            return ret;
        }
    }
}
