/*
 * Profiles prefabs one at a time and gathers per-prefab timing and content statistics into reports
 * that can be logged, written to a file or passed to a callback. Each AnalyzeAll* method resets
 * state, sets the static IsStart flag and starts one AnalyzeSinglePrefab coroutine per path. The
 * coroutines stagger their starts by TestInterval and share _reports and UnfinishedCount. Stop
 * clears IsStart, and every coroutine checks it after its waits, destroys any copies it made and
 * decrements UnfinishedCount. The Print*, PrintToCsv and ForeachReport methods sort _reports in
 * place before output, so the order left in _reports is that of the last call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.bribevex;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 特效分析测试工具
/// </summary>
public class PrefabPerformanceChecker
{
    /// <summary>
    /// Shared by every coroutine of every checker instance, because it is static; a false value
    /// makes each running analysis destroy its copies and exit at its next check.
    /// </summary>
    public static bool IsStart { get; private set; }

    /// <summary>
    /// 每个特效开始测试的间隔
    /// </summary>
    public float TestInterval = 0f;

    /// <summary>
    /// 未完成任务的个数
    /// </summary>
    public int UnfinishedCount { get; private set; }

    /// <summary>
    /// 全部完成需要的时间
    /// </summary>
    public float TotalTime { get { return UnfinishedCount * (TestInterval + TestDuration); } }

    /// <summary>
    /// 出现次数
    /// </summary>
    public int CopyCount = 1;

    /// <summary>
    /// 每个特效测试时间
    /// </summary>
    public float TestDuration = 1;

    /// <summary>
    /// 耗时最多的N帧
    /// </summary>
    public int TopNFrame = 10;

    /// <summary>
    /// One report per prefab that got past the first stop check; reports are appended in the order
    /// the coroutines reach that point and are kept even when a run stops early or fails to load.
    /// </summary>
    private readonly List<PrefabPerformanceReport> _reports = new List<PrefabPerformanceReport>();

    /// <summary>
    /// 相机Transform数据
    /// </summary>
    public TransformHelper.TransformData CameraTransformData = new TransformHelper.TransformData()
    {
        Position = new Vector3(35.67f, 29.5f, -21.2f),
        Rotation = new Vector3(35f, -60f, 0)
    };

    private void Init()
    {
        _reports.Clear();

        if (ContextEntranceUtils.Entrance == Entrance.EditorBuilder)
        {
            // The measurement reads Time.deltaTime, which Unity clamps to maximumDeltaTime;
            // raising the clamp to 10 s and uncapping the frame rate lets slow frames be recorded
            // at their real length.
            Application.targetFrameRate = -1;
            Time.maximumDeltaTime = 10f;
        }

        CameraTransformData.Load(ManagerMediator.SceneCamera.transform);
        // AnalyzeAll* methods set the real count after this reset, once the path list is known.
        UnfinishedCount = 0;
    }

    private List<string> GetAllPrefabs(string key)
    {
        return new List<string>();
    }

    private IEnumerator AnalyzeSinglePrefab(string fxPath)
    {
        // _currentIndex is read and incremented when the coroutine first runs, so the n-th started
        // prefab waits n * TestInterval; e.g. with interval 2 the third starts after 4 s.
        yield return new WaitForSeconds(_currentIndex++ * TestInterval);

        if (!IsStart)
        {
            --UnfinishedCount;
            yield break;
        }

        var tempReport = new PrefabPerformanceReport();
        _reports.Add(tempReport);
        tempReport.Path = fxPath;

        //到此时不管执行了多少条加载上层界面的操作，图片都加载完了
        GC.Collect();
        // Forcing collection and unloading before the timed load keeps assets left over by earlier
        // prefabs from skewing LoadTime.
        yield return Resources.UnloadUnusedAssets();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        if (!IsStart)
        {
            foreach (var tempCopyPrefab in tempReport.CopyPrefabs)
            {
                UnityEngine.Object.DestroyImmediate(tempCopyPrefab);
            }

            tempReport.CopyPrefabs.Clear();
            --UnfinishedCount;
            yield break;
        }

        // Resources.Load is synchronous, so the real-time difference around it is the full load
        // time of this prefab.
        var time1 = Time.realtimeSinceStartup;
        var resource = Resources.Load(fxPath) as GameObject;
        var time2 = Time.realtimeSinceStartup;
        tempReport.LoadTime = time2 - time1;
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        if (!IsStart)
        {
            foreach (var tempCopyPrefab in tempReport.CopyPrefabs)
            {
                UnityEngine.Object.DestroyImmediate(tempCopyPrefab);
            }

            tempReport.CopyPrefabs.Clear();
            --UnfinishedCount;
            yield break;
        }

        // The report added above stays in _reports with only Path and LoadTime filled in.
        if (null == resource)
        {
            LogManager.LogError("不能加载", fxPath);
            --UnfinishedCount;
            yield break;
        }

        {
            tempReport.TotalPsCount = resource.GetComponentsInChildren<ParticleSystem>(true).Length;

            // Used only as a set of distinct shared materials; renderers with no shared material
            // are skipped. Renderers under inactive objects are not returned here, while the
            // particle system count above includes inactive ones.
            var materialList = new Dictionary<Material, bool>();
            tempReport.ActiveRendererCount = 0;
            var renderers = resource.GetComponentsInChildren<Renderer>();
            for (int i = 0; i < renderers.Length; i++)
            {
                var currentRenderer = renderers[i];
                bool setIsCurrent;
                if (null != currentRenderer.sharedMaterial && !materialList.TryGetValue(currentRenderer.sharedMaterial, out setIsCurrent))
                {
                    materialList.Add(currentRenderer.sharedMaterial, true);
                }

                if (currentRenderer.enabled)
                {
                    tempReport.ActiveRendererCount++;
                }
            }

            tempReport.MaterialCount = materialList.Count;
        }

        {
            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();

            if (!IsStart)
            {
                foreach (var tempCopyPrefab in tempReport.CopyPrefabs)
                {
                    UnityEngine.Object.DestroyImmediate(tempCopyPrefab);
                }

                tempReport.CopyPrefabs.Clear();
                --UnfinishedCount;
                yield break;
            }

            GameObject someFxInstance = null;
            // Any RectTransform in the prefab marks it as UI, so copies are parented to the
            // default canvas instead of the scene root.
            bool isUIEffectCheck = resource.GetComponentsInChildren<RectTransform>().Length != 0;

            time1 = Time.realtimeSinceStartup;
            // Counts down so the copy made last (i == 0) becomes the sampled instance; all copies
            // stay alive during the test so their combined cost shows in frame times.
            for (int i = CopyCount - 1; i >= 0; --i)
            {
                var go = UnityEngine.Object.Instantiate(resource, isUIEffectCheck ? Singleton<UIModel>.Instance.GetCanvas(SortingLayerType.Default).transform : null);
                go.transform.localPosition = Vector3.zero;
                tempReport.CopyPrefabs.Add(go);

                if (i == 0)
                {
                    someFxInstance = go;
                }
            }

            time2 = Time.realtimeSinceStartup;
            // Average per copy; e.g. 0.06 s for 3 copies is stored as 0.02.
            tempReport.InstiateTime = (time2 - time1) / CopyCount;

            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();

            if (!IsStart)
            {
                foreach (var tempCopyPrefab in tempReport.CopyPrefabs)
                {
                    UnityEngine.Object.DestroyImmediate(tempCopyPrefab);
                }

                tempReport.CopyPrefabs.Clear();
                --UnfinishedCount;
                yield break;
            }

            if (null != someFxInstance)
            {
                // Animation, Animator and particle counts are read from the sampled instance only,
                // not from all copies.
                tempReport.AnimationCount = someFxInstance.GetComponentsInChildren<Animation>().Length;
                tempReport.AnimatorCount = someFxInstance.GetComponentsInChildren<Animator>().Length;

                {
                    //关闭生命周期组件
                    var lifeTimeHelpers = someFxInstance.GetComponentsInChildren<LifeTimeHelper>();
                    for (int i = 0; i < lifeTimeHelpers.Length; i++)
                    {
                        // Only the sampled instance has these components disabled; the other
                        // copies keep theirs.
                        lifeTimeHelpers[i].enabled = false;
                    }
                }

                float runTime = 0;
                int frame = 0;
                tempReport.MinRenderTime = float.MaxValue;
                // Seeded with extreme values so the first sampled frame sets both.
                tempReport.MaxRenderTime = float.MinValue;

                List<float> timeList = new List<float>();

                // Sums frame deltas until TestDuration of game time has passed; one sample per
                // frame, taken before the end-of-frame wait.
                while (runTime < TestDuration)
                {
                    var currentNeedTime = Time.deltaTime;
                    ++frame;
                    tempReport.MinRenderTime = Mathf.Min(tempReport.MinRenderTime, currentNeedTime);

                    if (currentNeedTime > tempReport.MaxRenderTime)
                    {
                        tempReport.MaxRenderTime = currentNeedTime;
                        tempReport.MaxRenderOccurTime = runTime;
                    }
                    timeList.Add(currentNeedTime);

                    runTime += currentNeedTime;

                    var particleCount = 0;

                    // Re-queried every frame and summed across all particle systems of the sampled
                    // instance; MaxParticleOccurTime records the run time after this frame was
                    // added.
                    var particles = someFxInstance.GetComponentsInChildren<ParticleSystem>();
                    for (int i = particles.Length - 1; i >= 0; --i)
                    {
                        particleCount += particles[i].particleCount;
                    }

                    if (particleCount > tempReport.MaxParticleCount)
                    {
                        tempReport.MaxParticleOccurTime = runTime;
                        tempReport.MaxParticleCount = particleCount;
                    }

                    yield return new WaitForEndOfFrame();

                    if (!IsStart)
                    {
                        foreach (var tempCopyPrefab in tempReport.CopyPrefabs)
                        {
                            UnityEngine.Object.DestroyImmediate(tempCopyPrefab);
                        }

                        tempReport.CopyPrefabs.Clear();
                        --UnfinishedCount;
                        yield break;
                    }
                }

                // Frame times cover all copies rendered together and are divided into a per-copy
                // share; e.g. a 0.03 s max frame with CopyCount 3 becomes 0.01. MaxParticleCount
                // uses integer division, so 10 over 3 gives 3.
                tempReport.MinRenderTime /= CopyCount;
                tempReport.MaxRenderTime /= CopyCount;
                tempReport.MaxParticleCount /= CopyCount;

                timeList.Sort();
                // Descending order puts the slowest frames first, so the first topN entries are
                // averaged.
                timeList.Reverse();

                float averageSum = 0;
                // Caps N at the number of sampled frames; e.g. TopNFrame 10 with only 4 frames
                // averages those 4.
                var topN = Mathf.Min(TopNFrame, timeList.Count);

                for (var i = topN - 1; i >= 0; --i)
                {
                    averageSum += timeList[i];
                }

                tempReport.TopNFramesAvgRenderTime = averageSum / topN / CopyCount;
            }
        }

        yield return new WaitForEndOfFrame();

        // Normal completion path: copies are destroyed and the list cleared before the counter
        // drops, matching the stop paths.
        foreach (var go in tempReport.CopyPrefabs)
        {
            UnityEngine.Object.DestroyImmediate(go);
        }

        tempReport.CopyPrefabs.Clear();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        --UnfinishedCount;

        //显示当前测试的报告
        if (null != _showSingleLogAction)
        {
            // The callback is optional and receives one line per finished prefab.
            _showSingleLogAction(tempReport.GetLog());
        }
    }

    public void AnalyzeAllFxs()
    {
        Init();
        var allPrefabs = GetAllPrefabs("Prefabs/Effects");
        if (null == allPrefabs || allPrefabs.Count <= 0)
        {
            LogManager.LogError("一个预设都没找到");
            return;
        }

        LogManager.LogWarning("总共", allPrefabs.Count, "个预设");

        // Set after the empty check so an empty list leaves the counter at zero from Init.
        UnfinishedCount = allPrefabs.Count;

        _currentIndex = 0;
        IsStart = true;
        foreach (var t in allPrefabs)
        {
            // Each coroutine runs up to its first yield here, which is where it takes its stagger
            // index.
            ContextEntranceUtils.StaticStartCoroutine(AnalyzeSinglePrefab(t));
        }
    }

    public void AnalyzeAllUIEffects()
    {
        Init();
        var allPrefabs = GetAllPrefabs("Prefabs/UIEffects");
        if (null == allPrefabs || allPrefabs.Count <= 0)
        {
            LogManager.LogError("一个预设都没找到");
            return;
        }

        LogManager.LogWarning("总共", allPrefabs.Count, "个预设");

        // Repeats the resets done in Init, but applies the frame-rate and delta settings for every
        // entrance, not only the editor builder.
        _reports.Clear();

        Application.targetFrameRate = -1;
        Time.maximumDeltaTime = 10f;

        CameraTransformData.Load(ManagerMediator.SceneCamera.transform);
        UnfinishedCount = allPrefabs.Count;

        _currentIndex = 0;
        IsStart = true;
        foreach (var t in allPrefabs)
        {
            ContextEntranceUtils.StaticStartCoroutine(AnalyzeSinglePrefab(t));
        }
    }

    public void AnalyzeAllUIs()
    {
        Init();
        var allPrefabs = GetAllPrefabs("Prefabs/UIs");
        if (null == allPrefabs || allPrefabs.Count <= 0)
        {
            LogManager.LogError("一个预设都没找到");
            return;
        }

        LogManager.LogWarning("总共", allPrefabs.Count, "个预设");

        _reports.Clear();
        Application.targetFrameRate = -1;
        Time.maximumDeltaTime = 10f;

        CameraTransformData.Load(ManagerMediator.SceneCamera.transform);
        UnfinishedCount = allPrefabs.Count;

        _currentIndex = 0;
        IsStart = true;
        foreach (var t in allPrefabs)
        {
            // Paths containing UICanvas are not analysed.
            if (t.Contains("UICanvas")) continue;
            ContextEntranceUtils.StaticStartCoroutine(AnalyzeSinglePrefab(t));
        }
    }

    /// <summary>
    /// Does not wait for the coroutines; they observe the flag at their next check.
    /// </summary>
    public void Stop()
    {
        IsStart = false;
    }

    public void PrintToLog()
    {
        // Ascending by MaxParticleCount, unlike PrintToCsv and ForeachReport, which list the
        // largest first.
        _reports.Sort(delegate (PrefabPerformanceReport report1, PrefabPerformanceReport report2)
        {
            return report1.MaxParticleCount - report2.MaxParticleCount;
        });

        foreach (var report in _reports)
        {
            LogManager.LogWarning(report.GetLog());
        }
    }

    /// <summary>
    /// 按加载时间排序打印Report Log
    /// </summary>
    public void PrintMobileLogSortingWithLoadTime()
    {
        _reports.Sort((report1, report2) =>
        {
            // Sorted by load time, smallest first, and printed as tab-separated rows under the
            // column header.
            return report1.LoadTime.CompareTo(report2.LoadTime);
        });

        LogManager.LogWarning(PrefabPerformanceReport.GetFileHead());
        foreach (var report in _reports)
        {
            LogManager.LogWarning(report.GetFileContent());
        }
    }

    public void PrintToCsv()
    {
        //整数作差的结果应该映射到整数
        _reports.Sort(delegate (PrefabPerformanceReport report1, PrefabPerformanceReport report2)
        {
            return report2.MaxParticleCount - report1.MaxParticleCount;
        });

        var sb = new System.Text.StringBuilder();
        sb.AppendLine(PrefabPerformanceReport.GetFileHead());
        foreach (var report in _reports)
        {
            sb.AppendLine(report.GetFileContent());
        }

        // Rows are tab-separated even though the file is named .csv.
        FileUtils.WriteAllText(PathUtils.AssetsPath + "EffectPerformance.csv", sb.ToString());
    }

    public void ForeachReport(System.Action<string> refreshReportAction)
    {
        _reports.Sort(delegate (PrefabPerformanceReport report1, PrefabPerformanceReport report2)
        {
            return report2.MaxParticleCount - report1.MaxParticleCount;
        });

        using (var reportIter = _reports.GetEnumerator())
        {
            while (reportIter.MoveNext())
            {
                // Hands over the human-readable line, not the tab-separated row.
                refreshReportAction(reportIter.Current.GetLog());
            }
        }
    }

    /// <summary>
    /// Plain holder of texture name, size and byte count.
    /// </summary>
    public class TextureInfo
    {
        public string Name;
        public int Width;
        public int Height;
        public int Bytes;
    }

    /// <summary>
    /// Mutable result record filled in by AnalyzeSinglePrefab and formatted for logs or files.
    /// </summary>
    public class PrefabPerformanceReport
    {
        public Dictionary<string, TextureInfo> TextureNameList = new Dictionary<string, TextureInfo>();
        public string Path;
        public float LoadTime;
        public float InstiateTime;
        public float MinRenderTime;
        public float MaxRenderTime;
        public float TopNFramesAvgRenderTime;
        public float MaxRenderOccurTime;
        public int ActiveRendererCount;
        public int TotalPsCount;
        public int MaterialCount;
        public int MaxParticleCount;
        public float MaxParticleOccurTime;
        public int textureMemoryBytres;
        public int TextureMemoryCount;
        public int AnimationCount;
        public int AnimatorCount;

        /// <summary>
        /// Copies owned by this report while its analysis runs; they are destroyed and the list
        /// emptied whenever the analysis ends after instantiating.
        /// </summary>
        public readonly List<GameObject> CopyPrefabs = new List<GameObject>();

        public string GetLog()
        {
            return
                "单帧最大粒子数[ " + MaxParticleCount + " ]，单帧最大粒子数时运行时间[ " + MaxParticleOccurTime.ToString("0.000") + " ]，路径[ " + Path + " ]，加载时间[ " + LoadTime.ToString("0.000") + " ]，实例化时间[ " + InstiateTime.ToString("0.000") + " ]，单帧最大时间[ " + MaxRenderTime.ToString("0.000") + " ]，最耗时N帧平均时间[ " + TopNFramesAvgRenderTime.ToString("0.000") + " ]，单帧最大时间时运行时间[ " + MaxRenderOccurTime.ToString("0.000") + " ]，激活的Renderer个数[ " + ActiveRendererCount + " ]，发射器个数[ " + TotalPsCount + " ]，不同材质个数[ " + MaterialCount + " ]，贴图内存KB[ " + textureMemoryBytres + " ]，贴图个数[ " + TextureMemoryCount + " ]，Animation个数[ " + AnimationCount + " ]，Animator个数[ " + AnimatorCount + " ]";
        }

        /// <summary>
        /// Column names for GetFileContent; the two must list the same fifteen columns in the same
        /// order.
        /// </summary>
        public static string GetFileHead()
        {
            return "每帧最大粒子数\t单帧最大粒子数时运行时间\t路径\t加载时间\t实例化时间\t单帧最大时间\t最耗时N帧平均时间\t单帧最大时间时运行时间\t激活的Renderer个数\t发射器个数\t不同材质个数\t贴图内存KB\t贴图个数\tAnimation个数\tAnimator个数";
        }

        /// <summary>
        /// Times use three decimals; the column order must match GetFileHead.
        /// </summary>
        public string GetFileContent()
        {
            return MaxParticleCount + "\t" + MaxParticleOccurTime.ToString("0.000") + "\t" + Path + "\t" + LoadTime.ToString("0.000") + "\t" + InstiateTime.ToString("0.000") + "\t" + MaxRenderTime.ToString("0.000") + "\t" + TopNFramesAvgRenderTime.ToString("0.000") + "\t" + MaxRenderOccurTime.ToString("0.000") + "\t" + ActiveRendererCount + "\t" + TotalPsCount + "\t" + MaterialCount + "\t" + textureMemoryBytres + "\t" + TextureMemoryCount + "\t" + AnimationCount + "\t" + AnimatorCount;
        }
    }

    private int _currentIndex;
    /// <summary>
    /// Assigned only by the constructor and may be null.
    /// </summary>
    private readonly Action<string> _showSingleLogAction;

    public PrefabPerformanceChecker(System.Action<string> showSingleLogAction)
    {
        _showSingleLogAction = showSingleLogAction;
    }
}

/// <summary>
/// Aggregate of particle totals over a number of prefabs under one name.
/// </summary>
public class EffectPerformanceReport
{
    public string Name;
    public int PrefabCount;
    public int TotalParticleCount;

    /// <summary>
    /// 平均整体粒子数
    /// </summary>
    public int ParticleCountAverage
    {
        get
        {
            if (PrefabCount <= 0) return 0;
            // Truncates toward zero; e.g. 10 particles over 3 prefabs gives 3, and a zero or
            // negative PrefabCount gives 0 instead of dividing.
            return (int)(TotalParticleCount / (float)PrefabCount);
        }
    }

    public string GetLog()
    {
        return "整体粒子数[ " + TotalParticleCount + " ]，名字[ " + Name + " ]，平均粒子数[ " + ParticleCountAverage + " ]，预设个数[ " + PrefabCount + " ]";
    }

    public static string GetFileHead()
    {
        return "名字\t整体粒子数\t平均粒子数\t预设个数";
    }

    public string GetFileContent()
    {
        // Same column order as GetFileHead.
        return Name + "\t" + TotalParticleCount + "\t" + ParticleCountAverage + "\t" + PrefabCount;
    }
}
