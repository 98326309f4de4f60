/*
 * Prepares the game at startup and drives daily refreshes every frame. InitAsync first copies
 * packaged archive files into the writable archive directory, yields one frame, then loads the
 * priority config and waits for the data manager to finish registering. Tick forwards to the local
 * and the centre-server daily refresh managers.
 */
using System.Collections;
using System.IO;

namespace com.bribevex.Common
{
    /// <summary>
    /// 公共管理器：游戏启动时准备存档目录的文件、加载配置和表格，每帧驱动每日刷新
    /// </summary>
    public class CommonManager
    {
        private const string ArchiveName = "archive";

        /// <summary>
        /// Http管理器（上传日志）
        /// </summary>
        public HttpManager HttpManager { get; } = new HttpManager();

        public IEnumerator InitAsync()
        {
            UnpackArchive();
            yield return null;

            ConfigManager.LoadPriority();
            yield return ManagerMediator.DataManager.RegisterAsync();
        }

        /// <summary>
        /// 首次启动时把包内的存档文件（appinfo.json等）放到可读写的存档目录
        /// </summary>
        private static void UnpackArchive()
        {
            var packedPath = PathUtils.CombinePath(UnityEngine.Application.streamingAssetsPath, ArchiveName);
            // Without a packaged archive folder nothing is copied and the archive directory is not
            // created.
            if (!Directory.Exists(packedPath))
            {
                return;
            }

            PathUtils.DirectoryCreate(PathUtils.ArchivePath);
            // Only top-level files are copied, and an existing target is never overwritten, so
            // files already in the archive directory are kept across launches.
            foreach (var file in Directory.GetFiles(packedPath))
            {
                var target = PathUtils.CombinePath(PathUtils.ArchivePath, Path.GetFileName(file));
                if (!File.Exists(target))
                {
                    File.Copy(file, target);
                }
            }
        }

        public void Tick(float deltaTimeInSecond)
        {
            ManagerMediator.DailyRefreshTimeManager.Tick();
            ManagerMediator.CentreServerDailyRefreshTimeManager.Tick();
        }
    }
}
