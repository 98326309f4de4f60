/*
 * Wraps Unity's PlayerPrefs so callers can store and read ints, floats, strings and arrays of them
 * by key. The typed setters and getters funnel into generic helpers that pick the PlayerPrefs call
 * from the runtime type of the value or the default. Each setter flushes to disk with
 * PlayerPrefs.Save unless told not to. Arrays have no native PlayerPrefs form, so each element is
 * stored under the key with its index appended and is read back with a caller-given count.
 */
using System;
using UnityEngine;

namespace com.bribevex.Common
{
    /// <summary>
    /// 封装Unity的PlayerPrefs.
    /// </summary>
    public class PlayerPrefsSystem : Singleton<PlayerPrefsSystem>
    {
        /// <summary>
        /// 清除所有本地存储
        /// </summary>
        public void Clear()
        {
            // Removes every key, including those GameRecord writes its settings under.
            PlayerPrefs.DeleteAll();
        }

        /// <summary>
        /// 保存本地存储
        /// </summary>
        public void Save()
        {
            // Writes pending changes to disk; the setters call this by default.
            PlayerPrefs.Save();
        }

        /// <summary>
        /// 删除指定本地存储
        /// </summary>
        /// <param name="key">键值</param>
        public void DeletePref(string key)
        {
            // Deletes only the exact key; array elements stored under the key plus an index
            // remain.
            PlayerPrefs.DeleteKey(key);
        }

        /// <summary>
        /// 验证某个键是否存在本地存储
        /// </summary>
        /// <param name="key">键值</param>
        /// <returns>存在 true 不存在 false.</returns>
        public bool HasPref(string key)
        {
            // Array values live under key0, key1 and so on, so checking the bare array key returns
            // false.
            return PlayerPrefs.HasKey(key);
        }

        /// <summary>
        /// 设定整形值
        /// </summary>
        /// <param name="key">键值.</param>
        /// <param name="value">值.</param>
        public void SetInt(string key, int value, bool isSaveImmediately = true)
        {
            // When setting many keys, pass false for isSaveImmediately and call Save once
            // afterwards.
            SetValue(key, value, isSaveImmediately);
        }

        /// <summary>
        /// 取得整形值
        /// </summary>
        /// <returns>The int.</returns>
        /// <param name="key">键值.</param>
        /// <param name="defaultValue">取值错误时默认的返回值.</param>
        public int GetInt(string key, int defaultValue = -1)
        {
            // PlayerPrefs returns the default when the key is missing, which is -1 here unless
            // another value is given.
            return GetValue(key, defaultValue);
        }

        /// <summary>
        /// 设定浮点值
        /// </summary>
        /// <param name="key">键值.</param>
        /// <param name="value">值.</param>
        public void SetFloat(string key, float value, bool isSaveImmediately = true)
        {
            SetValue(key, value, isSaveImmediately);
        }

        /// <summary>
        /// 取得y浮点值
        /// </summary>
        /// <returns>The float.</returns>
        /// <param name="key">键值.</param>
        /// <param name="defaultValue">取值错误时默认的返回值.</param>
        public float GetFloat(string key, float defaultValue = 0.0f)
        {
            // A missing key reads as 0.0 unless another default is given.
            return GetValue(key, defaultValue);
        }

        /// <summary>
        /// 设定字符串值
        /// </summary>
        /// <param name="key">键值.</param>
        /// <param name="value">值.</param>
        public void SetString(string key, string value, bool isSaveImmediately = true)
        {
            SetValue(key, value, isSaveImmediately);
        }

        /// <summary>
        /// 取得字符串值
        /// </summary>
        /// <returns>The string.</returns>
        /// <param name="key">键值.</param>
        /// <param name="defaultValue">取值错误时默认的返回值.</param>
        public string GetString(string key, string defaultValue = "")
        {
            // A missing key reads as "" unless another default is given; GameRecord relies on this
            // to detect a record that was never saved.
            return GetValue(key, defaultValue);
        }

        /// <summary>
        /// 设定整形数组值
        /// </summary>
        /// <param name="key">键值.</param>
        /// <param name="value">值.</param>
        public void SetValueList(string key, int[] value, bool isSaveImmediately = true)
        {
            // For example, key "Ball" with {3, 8} writes "Ball0" = 3 and "Ball1" = 8.
            SetValueArray(key, value, isSaveImmediately);
        }

        /// <summary>
        /// 取得整形数组值
        /// </summary>
        /// <returns>The int array.</returns>
        /// <param name="key">键值.</param>
        /// <param name="count">数组长度，应小于等于要查找的个数.</param>
        /// <param name="defaultValue">取值错误时默认的返回值.</param>
        public int[] GetValueList(string key, int count, int defaultValue = -1)
        {
            // The length is not stored, so the caller supplies count; indexes past what was
            // written read as defaultValue.
            return GetValueArray(key, count, defaultValue);
        }

        /// <summary>
        /// 设定浮点数组值
        /// </summary>
        /// <param name="key">键值.</param>
        /// <param name="value">值.</param>
        public void SetValueList(string key, float[] value, bool isSaveImmediately = true)
        {
            SetValueArray(key, value, isSaveImmediately);
        }

        /// <summary>
        /// 取得y浮点数组值
        /// </summary>
        /// <returns>The float array.</returns>
        /// <param name="key">键值.</param>
        /// <param name="count">数组长度，应小于等于要查找的个数.</param>
        /// <param name="defaultValue">取值错误时默认的返回值.</param>
        public float[] GetValueList(string key, int count, float defaultValue = 0.0f)
        {
            return GetValueArray(key, count, defaultValue);
        }

        /// <summary>
        /// 设定字符串数组值
        /// </summary>
        /// <param name="key">键值.</param>
        /// <param name="value">值.</param>
        public void SetValueList(string key, string[] value, bool isSaveImmediately = true)
        {
            SetValueArray(key, value, isSaveImmediately);
        }

        /// <summary>
        /// 取得字符串数组值
        /// </summary>
        /// <returns>The string array.</returns>
        /// <param name="key">键值.</param>
        /// <param name="count">数组长度，应小于等于要查找的个数.</param>
        /// <param name="defaultValue">取值错误时默认的返回值.</param>
        public string[] GetValueList(string key, int count, string defaultValue = "")
        {
            return GetValueArray(key, count, defaultValue);
        }

        /// <summary>
        /// Handles only int, float and string; any other type writes nothing, though Save still
        /// runs when asked.
        /// </summary>
        private void SetValue<T>(string key, T value, bool isSaveImmediately = true)
        {
            // value must not be null, since its runtime type decides the branch.
            Type valueType = value.GetType();
            if (typeof(int) == valueType)
            {
                // The cast goes through object because a generic T cannot be cast straight to int.
                PlayerPrefs.SetInt(key, (int)(object)value);
            }
            else if (typeof(float) == valueType)
            {
                PlayerPrefs.SetFloat(key, (float)(object)value);
            }
            else if (typeof(string) == valueType)
            {
                PlayerPrefs.SetString(key, (string)(object)value);
            }

            if(isSaveImmediately)
            {
                Save();
            }
        }

        /// <summary>
        /// The runtime type of the default picks the matching PlayerPrefs getter, so the default
        /// must be of the stored type.
        /// </summary>
        private T GetValue<T>(string key, T defaultValue)
        {
            // For any type other than int, float or string, the default comes back unchanged.
            object value = defaultValue;
            Type defaultValueType = defaultValue.GetType();
            if (typeof(int) == defaultValueType)
            {
                value = PlayerPrefs.GetInt(key, (int)(object)defaultValue);
            }
            else if (typeof(float) == defaultValueType)
            {
                value = PlayerPrefs.GetFloat(key, (float)(object)defaultValue);
            }
            else if (typeof(string) == defaultValueType)
            {
                value = PlayerPrefs.GetString(key, (string)(object)defaultValue);
            }

            return (T)value;
        }

        private void SetValueArray<T>(string key, T[] value, bool isSaveImmediately = true)
        {
            // A null array is ignored and nothing is saved.
            if (value == null)
            {
                return;
            }
            for (int i = 0; i < value.Length; i++)
            {
                // Elements skip the per-item save, and a single Save follows the loop. Entries
                // past the new length from an earlier, longer array stay in storage.
                SetValue(key + i, value[i], false);
            }

            if(isSaveImmediately)
            {
                Save();
            }
        }

        private T[] GetValueArray<T>(string key, int count, T defaultValue)
        {
            // A count of zero or less gives null rather than an empty array.
            if (count <= 0)
            {
                return null;
            }

            T[] value = new T[count];
            for (int i = 0; i < count; i++)
            {
                // For example, key "Ball" and count 3 after writing {3, 8} returns {3, 8,
                // defaultValue}.
                value[i] = GetValue(key + i, defaultValue);
            }

            return value;
        }
    }
}
