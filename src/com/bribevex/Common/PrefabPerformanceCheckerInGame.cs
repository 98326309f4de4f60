/*
 * Takes a snapshot of the effects active under the effect manager's root, groups them by prefab
 * name, and reports per-name prefab and particle counts along with frame rate and time since the
 * last Restart. AnalyzeAllEffectsInGame must run before PrintToLog or AppendCsvContent, which only
 * format the last snapshot.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace com.bribevex.Common
{
    /// <summary>
    /// 游戏中的特效分析：统计特效根节点下正在显示的特效，按特效名（去掉"(Clone)"）汇总预设个数和粒子数
    /// </summary>
    public class PrefabPerformanceCheckerInGame
    {
        private const string CloneSuffix = "(Clone)";

        /// <summary>
        /// 定期监测开始的时间
        /// </summary>
        private static float s_StartTime;

        private readonly List<EffectPerformanceReport> _reports = new List<EffectPerformanceReport>();

        /// <summary>
        /// 分析时的帧率
        /// </summary>
        public float FPS { get; private set; }

        /// <summary>
        /// 分析时距离定期监测开始的秒数
        /// </summary>
        public float RunTime { get; private set; }

        /// <summary>
        /// 所有特效的粒子总计
        /// </summary>
        public int TotalParticleCount { get; private set; }

        /// <summary>
        /// 重新开始定期监测的计时
        /// </summary>
        public static void Restart()
        {
            s_StartTime = Time.realtimeSinceStartup;
        }

        /// <summary>
        /// 统计当前正在显示的所有特效
        /// </summary>
        public void AnalyzeAllEffectsInGame()
        {
            _reports.Clear();
            TotalParticleCount = 0;
            // Before any Restart the start time is 0, so RunTime equals the time since startup.
            RunTime = Time.realtimeSinceStartup - s_StartTime;

            var wfps = Object.FindObjectOfType<WFPS>();
            if (null != wfps)
            {
                FPS = wfps.FPS;
            }
            else
            {
                // Without a WFPS component the rate comes from the last frame only: a 0.02 s frame
                // gives 50, and a zero delta gives 0.
                FPS = Time.unscaledDeltaTime > 0 ? 1f / Time.unscaledDeltaTime : 0;
            }

            var reportDict = new Dictionary<string, EffectPerformanceReport>();
            var rootTransform = ManagerMediator.EffectManager.RootTransform;
            // Only direct children of the root are checked; the particle count of each child
            // includes all of its nested particle systems.
            for (int i = 0; i < rootTransform.childCount; ++i)
            {
                var effect = rootTransform.GetChild(i).gameObject;
                if (!effect.activeInHierarchy)
                {
                    continue;
                }

                var name = effect.name;
                if (name.EndsWith(CloneSuffix))
                {
                    // Example: "Fire(Clone)" and "Fire" are both counted under "Fire".
                    name = name.Substring(0, name.Length - CloneSuffix.Length);
                }

                var particleCount = 0;
                var particles = effect.GetComponentsInChildren<ParticleSystem>();
                for (int j = 0; j < particles.Length; ++j)
                {
                    particleCount += particles[j].particleCount;
                }

                EffectPerformanceReport report;
                // The dictionary finds an existing report by name while the list keeps reports for
                // sorting and output.
                if (!reportDict.TryGetValue(name, out report))
                {
                    report = new EffectPerformanceReport { Name = name };
                    reportDict.Add(name, report);
                    _reports.Add(report);
                }
                report.PrefabCount++;
                report.TotalParticleCount += particleCount;
                TotalParticleCount += particleCount;
            }

            //粒子多的在前
            _reports.Sort((report1, report2) => report2.TotalParticleCount - report1.TotalParticleCount);
        }

        /// <summary>
        /// 把统计结果打印到日志
        /// </summary>
        public void PrintToLog()
        {
            LogManager.LogWarning("帧率[ ", FPS.ToString("0.0"), " ]，特效个数[ ", _reports.Count, " ]，所有粒子总计[ ", TotalParticleCount, " ]");
            foreach (var report in _reports)
            {
                LogManager.LogWarning(report.GetLog());
            }
        }

        /// <summary>
        /// 追加csv内容：每个特效一行，依次是帧率、运行时间、所有粒子总计和特效的统计，没有特效时也记一行
        /// </summary>
        public void AppendCsvContent(StringBuilder builder)
        {
            // Fields are tab separated, and each row begins with a newline rather than ending with
            // one.
            var head = StringUtils.LinkText(FPS.ToString("0.0"), "\t", RunTime.ToString("0.000"), "\t", TotalParticleCount, "\t");
            if (_reports.Count == 0)
            {
                // A snapshot with no effects still writes the frame rate, run time and zero total.
                builder.Append("\n").Append(head);
                return;
            }

            foreach (var report in _reports)
            {
                builder.Append("\n").Append(head).Append(report.GetFileContent());
            }
        }
    }
}
