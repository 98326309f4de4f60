/*
 * Reads text assets from Resources, or any file on disk, into read-only memory streams and passes
 * each stream to a callback with a success flag. LoadToMemory goes through the shared loader and
 * can release it once the stream is built. LoadToBytesAnyPath reads the file directly and calls
 * back at once.
 */
using System;
using System.IO;
using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.SDK
{
    /// <summary>
    /// 文本资源加载器：把 Resources 下或任意路径的文件读成内存流
    /// </summary>
    public sealed class RTextAssetLoader : RSimpleResourceLoader<RTextAssetLoader, TextAsset>
    {
        /// <summary>
        /// 把 Resources 下的文本资源（路径可带扩展名，如 "Bytes/PublicTableData.bytes"）读成内存流后回调；
        /// isAsync 为 false 时当场回调；isKeepLoader 为 false 时读完即放下加载器，由统一回收释放
        /// </summary>
        public static void LoadToMemory(string resourcePath, bool isAsync, Action<bool, MemoryStream> callback, bool isKeepLoader)
        {
            RTextAssetLoader loader = null;
            // isDone tells whether the callback already ran inside Load. In that case loader was
            // still null inside the callback, so the release happens here after Load returns
            // instead. When the callback runs later, loader is set and the callback releases it,
            // while isDone is still false at this check.
            bool isDone = false;
            loader = Load(resourcePath, (isOk, textAsset) =>
            {
                isDone = true;
                MemoryStream stream = null;
                if (isOk && null != textAsset)
                {
                    stream = ToMemoryStream(textAsset.bytes);
                }

                if (!isKeepLoader && null != loader)
                {
                    loader.Release();
                }

                if (null != callback)
                {
                    // Success means a stream was built; a failed load or null bytes give false
                    // with null.
                    callback(null != stream, stream);
                }
            }, isAsync);

            if (isDone && !isKeepLoader)
            {
                loader.Release();
            }
        }

        /// <summary>
        /// 把任意路径的文件读成内存流后当场回调
        /// </summary>
        public static void LoadToBytesAnyPath(string fullFilePath, Action<bool, MemoryStream> callback)
        {
            MemoryStream stream = null;
            try
            {
                // A null or empty path, a missing file or a read exception all end as
                // callback(false, null).
                if (!string.IsNullOrEmpty(fullFilePath) && File.Exists(fullFilePath))
                {
                    stream = ToMemoryStream(File.ReadAllBytes(fullFilePath));
                }
                else
                {
                    LogManager.LogError("文件不存在:", fullFilePath);
                }
            }
            catch (Exception e)
            {
                LogManager.LogError("读取文件失败:", fullFilePath, e.Message);
                stream = null;
            }

            if (null != callback)
            {
                callback(null != stream, stream);
            }
        }

        private static MemoryStream ToMemoryStream(byte[] bytes)
        {
            if (null == bytes)
            {
                return null;
            }

            // The stream wraps the array as non-writable with publiclyVisible set to true, so
            // GetBuffer can return the array.
            return new MemoryStream(bytes, 0, bytes.Length, false, true);
        }
    }
}
