/*
 * Uploads log archives to the server as a coroutine on the shared coroutine host. UploadLogFiles
 * sets a busy flag and starts the run. The run first waits for the log manager to compress all
 * logs, then posts each zip file's raw bytes with its file name in a header, deletes a file only
 * after a successful upload, and clears the flag at the end. Failed reads and uploads skip to the
 * next file, so those files stay for a later call.
 */
using System.Collections;
using System.IO;
using UnityEngine.Networking;

namespace com.bribevex.Common
{
    /// <summary>
    /// Http管理器：上传日志。先把日志打包压缩到日志压缩目录，再把压缩目录里的文件逐个POST到服务器（ServerBaseURL/uploadLog），上传成功的文件删除
    /// 服务器连不上时不报错，没传上的文件留到下次再传
    /// </summary>
    public class HttpManager
    {
        private const string UploadLogPath = "uploadLog";

        /// <summary>
        /// 上传请求的超时（秒）
        /// </summary>
        private const int UploadTimeout = 30;

        /// <summary>
        /// 请求头里带的日志文件名
        /// </summary>
        private const string FileNameHeader = "File-Name";

        private bool _isUploadingLogFiles;

        /// <summary>
        /// 是否正在上传日志
        /// </summary>
        public bool IsUploadingLogFiles
        {
            get { return _isUploadingLogFiles; }
        }

        /// <summary>
        /// 打包并上传日志文件（正在上传时忽略）
        /// </summary>
        public void UploadLogFiles()
        {
            if (_isUploadingLogFiles)
            {
                return;
            }
            // The flag is set before the coroutine starts, so a second call in the same frame is
            // ignored.
            _isUploadingLogFiles = true;
            ContextEntranceUtils.StaticStartCoroutine(UploadLogFilesAsync());
        }

        private IEnumerator UploadLogFilesAsync()
        {
            //打包出错时协程结束，照样上传之前打包好的文件
            yield return ContextEntranceUtils.StaticStartCoroutine(Singleton<LogManager>.Instance.CompressAllLogFiles());

            var url = GetUploadLogUrl();
            var files = Singleton<LogManager>.Instance.GetLogZipFiles();
            // With no server URL or no file list the run stops here and clears the busy flag so
            // later calls can start again.
            if (string.IsNullOrEmpty(url) || null == files)
            {
                _isUploadingLogFiles = false;
                yield break;
            }

            foreach (var file in files)
            {
                byte[] bytes;
                try
                {
                    bytes = File.ReadAllBytes(file);
                }
                catch (IOException e)
                {
                    LogManager.LogWarning("读取日志文件失败", file, e.Message);
                    continue;
                }

                using (var request = new UnityWebRequest(url, "POST", new DownloadHandlerBuffer(), new UploadHandlerRaw(bytes) { contentType = "application/octet-stream" }))
                {
                    request.timeout = UploadTimeout;
                    request.SetRequestHeader(FileNameHeader, Path.GetFileName(file));
                    yield return request.SendWebRequest();

                    if (request.isNetworkError || request.isHttpError)
                    {
                        LogManager.Log("上传日志失败", url, request.error);
                        // continue leaves the using block, so the request is disposed and the file
                        // is kept for a later upload.
                        continue;
                    }
                }

                try
                {
                    // Deletion happens only after a successful post; a failed delete is logged and
                    // the file may be sent again next time.
                    File.Delete(file);
                }
                catch (IOException e)
                {
                    LogManager.LogWarning("删除已上传的日志文件失败", file, e.Message);
                }
            }

            _isUploadingLogFiles = false;
        }

        /// <summary>
        /// 日志上传地址：包信息里的服务器地址 + /uploadLog，没有服务器地址时为空
        /// </summary>
        private static string GetUploadLogUrl()
        {
            if (null == ConfigManager.AppInfoConfig || string.IsNullOrEmpty(ConfigManager.AppInfoConfig.ServerBaseURL))
            {
                return string.Empty;
            }
            return ConfigManager.AppInfoConfig.ServerBaseURL.TrimEnd('/') + "/" + UploadLogPath;
        }
    }
}
