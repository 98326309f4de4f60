/*
 * Fetches the affiche file from the configured server base URL into the archive location as a
 * coroutine. Without a URL it does nothing, and network, HTTP, empty-body or IO failures are only
 * logged or ignored, leaving any previous file in place.
 */
using System.Collections;
using System.IO;
using UnityEngine.Networking;

namespace com.bribevex.Common
{
    /// <summary>
    /// 下载管理器：从服务器（包信息里的ServerBaseURL）下载公告文件到存档目录；服务器连不上时保留原来的文件，不报错
    /// </summary>
    public class DownloadManager : Singleton<DownloadManager>
    {
        /// <summary>
        /// 下载请求的超时（秒）
        /// </summary>
        private const int DownloadTimeout = 10;

        /// <summary>
        /// 下载当前服务器的公告文件（PathUtils.AfficheFileName）到 PathUtils.AfficheFilePath
        /// </summary>
        public IEnumerator DownloadAffiche()
        {
            if (null == ConfigManager.AppInfoConfig || string.IsNullOrEmpty(ConfigManager.AppInfoConfig.ServerBaseURL))
            {
                yield break;
            }

            // Trailing slashes are trimmed so a base URL ending in '/' still yields a single '/'
            // before the file name.
            var url = ConfigManager.AppInfoConfig.ServerBaseURL.TrimEnd('/') + "/" + PathUtils.AfficheFileName;
            using (var request = UnityWebRequest.Get(url))
            {
                request.timeout = DownloadTimeout;
                yield return request.SendWebRequest();

                if (request.isNetworkError || request.isHttpError)
                {
                    LogManager.Log("下载公告失败", url, request.error);
                    yield break;
                }

                var data = request.downloadHandler.data;
                // An empty body is not written, so the existing file is not replaced with nothing.
                if (null == data || data.Length == 0)
                {
                    yield break;
                }

                try
                {
                    FileUtils.WriteAllBytes(PathUtils.AfficheFilePath, data);
                }
                catch (IOException e)
                {
                    LogManager.LogWarning("保存公告失败", PathUtils.AfficheFilePath, e.Message);
                }
            }
        }
    }
}
