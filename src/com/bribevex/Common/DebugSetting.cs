/*
 * Draws an in-game developer panel with Unity's immediate-mode GUI and routes its buttons to
 * runtime switches, effect and UI profiling, camera and time-scale controls and a GM command
 * picker. OnGUI runs on every GUI event. It draws an open/close button near the top-right corner
 * and, while the panel is open, a window whose content callback Show stacks four sections in one
 * scroll view. Most buttons go through ShowBoolSetting, which flips a field passed by reference
 * and then runs a callback that applies the new value to the engine or a manager. Effect profiling
 * runs on demand, on a 0.5-second sampling loop that writes a CSV, or when the frame rate falls
 * below a slider threshold. The component expects GameRoot and WFPS on its own GameObject.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using DG.Tweening;
using UnityEngine;
using Wintellect.PowerCollections;
using Object = UnityEngine.Object;
using com.bribevex.nativecode;
using com.bribevex.ChannelSDK;
using com.bribevex.Context.UI;
using com.bribevex.Context.Game.Scene;
using com.bribevex.Context.Game.Login;
using com.bribevex.SDK;
using com.bribevex.Context.Game.ZhenYing;
using com.bribevex.Context.Game;

namespace com.bribevex.Common
{
    public class DebugSetting : MonoBehaviour
    {
        /// <summary>
        /// Recomputed in Awake and in every OnGUI as the current resolution width minus 100, which
        /// leaves a 50-pixel margin on each side once the window is centred.
        /// </summary>
        private int s_WindowWidth;
        private int s_FontSize;
        private int s_ButtonWidth;
        private int s_ButtonHeight;
        private bool _isShowWindow;
        private bool _unlimitedFrame;
        private bool _notMainLoop;
        private bool _notShowUI;
        private bool _notShowScene;
        private bool _notShowRole;
        private bool _disableBeginnerGuide;
        private bool _disableBeginnerGuideLog;
        private bool _autoCheckEffect;
        /// <summary>
        /// Frame-rate threshold for the automatic effect check, edited with an integer slider from
        /// 0 to 200 while auto check is on.
        /// </summary>
        private int _autoCheckEffectFPS = 25;
        private bool _startRegularCheckEffect;
        /// <summary>
        /// Gate for the automatic check. The delayed action clears it, its second callback sets it
        /// again, and toggling auto check also sets it again.
        /// </summary>
        private bool _isCheckLowFPS = true;
        private static bool s_AutoCheckAtlasAsset;
        private static HashSet<string> _recordAtlases = new HashSet<string>();
        /// <summary>
        /// Public static, so other code can read these switches without a reference to this
        /// component; buttons in ShowLastLineSetting flip them.
        /// </summary>
        public static bool CheckServerData;
        public static bool IsOpenZhanLiLog;
        public static bool IsOpenMessageLog;
        /// <summary>
        /// Maps an effect id to its Resources path for ChangeEffect; an id missing here makes
        /// ChangeEffect return before touching existing effects.
        /// </summary>
        private readonly Dictionary<Int32, String> _allEffectPrefabs = new Dictionary<Int32, String>();
        /// <summary>
        /// Maps each button caption to a pair: First is the command string QuickSendGMCmd sends,
        /// and Second lists the parameter labels ShowGM draws input fields for. Parameter lists
        /// must stay within MaxGMCmdParamCount, since their inputs are stored in the fixed
        /// _gmCmdParams array.
        /// </summary>
        private static readonly IDictionary<string, Pair<string, string[]>> s_GMCmds = new Dictionary<string, Pair<string, string[]>>()
        {
       {
            "开GM权限",
            new Pair<string, string[]>("GM_UNLOCK_CODE_PLACEHOLDER", new string[] { })
        },
        {
            "给物品",
            new Pair<string, string[]>("givematter", new string[] { "id", "数量", })
        },
        {
            "给军团经验",
            new Pair<string, string[]>("givejuntuanexp", new string[] { "经验值", })
        },
        {
            "给威望",
            new Pair<string, string[]>("giveweiwang", new string[] { "数量", })
        },
        {
            "给所有货币",
            new Pair<string, string[]>("giveallresource", new string[] { "数量", })
        },
        {
            "给玩家经验",
            new Pair<string, string[]>("givehumanexp", new string[] { "经验值", })
        },
        {
            "给玩家经验到加阵营",
            new Pair<string, string[]>("givehumanexp", new string[] { })
        },
        {
            "给积分",
            new Pair<string, string[]>("givetankdrawpoint", new string[] { "类型", "数量", })
        },
        {
            "给耐力",
            new Pair<string, string[]>("givenaili", new string[] { "数量", })
        },
        {
            "加入阵营",
            new Pair<string, string[]>("joinzhenying", new string[] { "阵营ID", })
        },
        {
            "给涂装",
            new Pair<string, string[]>("givetuzhuang", new string[] { "ID", })
        },
        {
            "开启副本",
            new Pair<string, string[]>("stagepass", new string[] { })
        },
        {
            "清空非坦克背包",
            new Pair<string, string[]>("clearbag", new string[] { })
        },
        {
            "导出假战斗",
            new Pair<string, string[]>("testuser", new string[] { })
        },
        {
            "看战力",
            new Pair<string, string[]>("kanzhanli", new string[] { })
        },
        {
            "切场景",
            new Pair<string, string[]>("changescene", new string[] { "场景名", })
        },
        {
            "切特效",
            new Pair<string, string[]>("changEffect", new string[] { "特效名", })
        },
    };
        /// <summary>
        /// Key array built on the first ShowGM call; _selectedGMCmd indexes into it, so its order
        /// decides which table entry each grid cell stands for.
        /// </summary>
        private static string[] s_GMCommandNames;
        private const int MaxGMShowCountPerLine = 6;
        private int _selectedGMCmd;
        private const int MaxGMCmdParamCount = 5;
        /// <summary>
        /// Input slots shared by every command, so text typed for one command stays in its slot
        /// after switching to another.
        /// </summary>
        private readonly string[] _gmCmdParams = new string[MaxGMCmdParamCount];
        private string _gmCmdName = string.Empty;
        /// <summary>
        /// Counter for the camera cycle in ChangeScene; only its value modulo 3 matters.
        /// </summary>
        private int _moveCamera;
        /// <summary>
        /// Camera pose saved when a scene change started by ChangeScene ends, and restored as the
        /// third step of the camera cycle.
        /// </summary>
        private TransformHelper.TransformData _oldCameraTransformData;
        private Vector2 _scroll = Vector2.zero;
        /// <summary>
        /// Mirrors Time.timeScale; ShowTimeScale reads it back each draw, so changes made by the
        /// hotkey or other code show on the slider.
        /// </summary>
        private float _timeScale = 1;
        /// <summary>
        /// Next factor offered by the X button, cycling 2, 3, 4.
        /// </summary>
        private int _multiple = 2;
        private static readonly TransformHelper.TransformData _cameraPositionLeft = new TransformHelper.TransformData
        {
            Position = new Vector3(-0.3f, 1.2f, 5),
            Rotation = new Vector3(1.2f, -179.6f, 0)
        };
        private static readonly TransformHelper.TransformData _cameraPositionRight = new TransformHelper.TransformData
        {
            Position = new Vector3(-4.1f, 2.8f, 6.8f),
            Rotation = new Vector3(17.7f, 4.2f, 0)
        };

        void Awake()
        {
            // Sizes come from ShowLog, so font and button sizes match that type's values.
            s_WindowWidth = ((int)ManagerMediator.ScreenDevice.CurrentResolution.x) - 100;
            s_FontSize = ShowLog.FontSize;
            s_ButtonWidth = ShowLog.ButtonWidth;
            s_ButtonHeight = ShowLog.ButtonHeight;
            // Holds the inverse of the config flag, so true means the guide is disabled.
            _disableBeginnerGuide = !ManagerMediator.ConfigManager.ClientGameConfig.EnableBeginnerGuide;
        }
        void Start()
        {
            // Any target other than exactly 30, including the default -1, counts as unlimited,
            // matching the values the toggle writes: -1 for unlimited, 30 for limited.
            _unlimitedFrame = !(30 == Application.targetFrameRate);
        }

        void OnGUI()
        {
            // Recomputed on each call so resolution changes apply. Example: a width of 1920 gives
            // an 1820-pixel window whose x is (1920 - 1820) * 0.5 = 50.
            s_WindowWidth = ((int)ManagerMediator.ScreenDevice.CurrentResolution.x) - 100;

            GUI.skin.button.fontSize = s_FontSize;
            GUI.skin.label.fontSize = s_FontSize;
            GUI.skin.window.fontSize = s_FontSize;
            GUI.skin.textField.fontSize = s_FontSize;
            GUILayout.BeginHorizontal();
            // The space leaves room for two button widths plus 5 pixels, so the single button sits
            // about one button width in from the right edge.
            GUILayout.Space((int)ManagerMediator.ScreenDevice.CurrentResolution.x - s_ButtonWidth * 2 - 5);
            string str = "CloseSetting";
            if (!_isShowWindow)
            {
                str = "OpenSetting";
            }
            if (GUILayout.Button(str, GUILayout.Width(s_ButtonWidth), GUILayout.Height(s_ButtonHeight)))
            {
                _isShowWindow = !_isShowWindow;
            }
            GUILayout.EndHorizontal();
            if (_isShowWindow)
            {
                GUI.backgroundColor = Color.black;
                string timeMonthDayHourMinuteSecondFormat =
                    SystemTimeManager.GetTimeMonthDayHourMinuteSecondFormat(ManagerMediator.SystemTimeManager.ServerTime);
                // Window id 1 is fixed. The window starts one button height from the top, below
                // the open/close button, and its height leaves one button height free at the
                // bottom.
                GUILayout.Window(1,
                    new Rect(((int)ManagerMediator.ScreenDevice.CurrentResolution.x - s_WindowWidth) * 0.5f, s_ButtonHeight, s_WindowWidth,
                        Screen.height - s_ButtonHeight * 2), Show, "DebugSetting " + timeMonthDayHourMinuteSecondFormat);
            }
            // Uses rawType so a key press is still seen after a control has consumed the event.
            if (Event.current.rawType == EventType.KeyDown)
            {
                QuickKey(Event.current);
            }
            // Runs on every GUI event, so the check can run several times per frame;
            // _isCheckLowFPS gates it.
            OnGUIAutoCheckEffect();
        }

        private void QuickKey(Event ev)
        {
            RuntimePlatform pt = Application.platform;
            // Needs Command on the macOS player and editor and Control on every other platform;
            // without the modifier no hotkey runs.
            if (
                !(((RuntimePlatform.OSXPlayer == pt) || (RuntimePlatform.OSXEditor == pt))
                        ? ((ev.modifiers & EventModifiers.Command) != 0)
                        : ((ev.modifiers & EventModifiers.Control) != 0))
                    )
            {
                return;
            }
            if ((ev.keyCode == KeyCode.T))
            {
                // Toggles between normal speed and 4x. Any speed not equal to 1, such as 0.5 or 0,
                // goes back to 1.
                Time.timeScale = _timeScale = (MathUtils.IsEqual(_timeScale, 1) ? 4 : 1);
            }
            if (ev.keyCode == KeyCode.E)
            {
                ShowEffectInfo();
            }
        }

        void Show(int wid)
        {
            // The scroll position persists across frames in _scroll, and the sections draw inside
            // it in this order.
            _scroll = GUILayout.BeginScrollView(_scroll);
            ShowFirstLineSetting();
            ShowLastLineSetting();
            ShowGM();
            ShowTimeScale();
            GUILayout.EndScrollView();
        }

        private void ShowFirstLineSetting()
        {
            GUILayout.BeginHorizontal();
            string serverTimeText =
                SystemTimeManager.GetTimeMonthDayHourMinuteSecondFormat(ManagerMediator.SystemTimeManager.ServerTime);
            // Label width is approximated as character count times font size.
            GUILayout.Label(serverTimeText, GUILayout.Width(serverTimeText.Length * s_FontSize));
            string centreServerTimeText =
                SystemTimeManager.GetTimeMonthDayHourMinuteSecondFormat(ManagerMediator.CentreServerSystemTimeManager.ServerTime);
            GUILayout.Label("(中心服务器) " + centreServerTimeText, GUILayout.Width(centreServerTimeText.Length * s_FontSize));
            // ShowBoolSetting flips the referenced field before the callback runs, so each
            // callback reads the new value.
            ShowBoolSetting(ref _unlimitedFrame, "不限帧", "限帧", () =>
            {
                Application.targetFrameRate = _unlimitedFrame ? -1 : 30;
            });
            // Manager fields are flipped directly through ref, so the panel changes their state
            // without calling anything on them.
            ShowBoolSetting(ref LogManager.Instance.IsShowLog, "输出Log", "不输出Log");
            ShowBoolSetting(ref _notMainLoop, "停止主心跳", "开始主心跳", () =>
            {
                // Pauses or resumes the main loop by enabling GameRoot, which must be on this same
                // GameObject.
                GetComponent<GameRoot>().enabled = !_notMainLoop;
            });
            ShowBoolSetting(ref _notShowUI, "隐藏UI", "显示UI", () =>
            {
                // Hides UI through the signal and also by toggling each Canvas that
                // GetComponentsInChildren finds under the entrance root.
                UISignalManager.Instance.ShowHideAllUISignal.Dispatch(!_notShowUI);
                foreach (var canvas in ContextEntranceUtils.EntranceRoot.GetComponentsInChildren<Canvas>())
                {
                    canvas.enabled = !_notShowUI;
                }
            });
            ShowBoolSetting(ref _notShowScene, "隐藏场景", "显示场景", () =>
            {
                // Actor gravity is switched together with the scene root's active state; null
                // entries in the alive list are skipped.
                foreach (IActorController role in ManagerMediator.ActorObjectManager.GetAllAliveObjects())
                {
                    if (role != null)
                    {
                        role.EnableGravity(!_notShowScene);
                    }
                }
                GameObjectHelper.SetActiveSilent(ManagerMediator.DynamicSceneManager.RootTransform.gameObject, !_notShowScene);
            });
            ShowBoolSetting(ref _notShowRole, "隐藏Actor", "显示Actor", () =>
            {
                GameObjectHelper.SetActiveSilent(ManagerMediator.ActorObjectManager.RootTransform.gameObject, !_notShowRole);
            });
            ShowBoolSetting(ref ManagerMediator.EffectManager.IsShowEffect, "显示特效", "隐藏特效");
            ShowBoolSetting(ref ManagerMediator.ConfigManager.ClientConfig.ShowScreenBlur, "显示背景虚化", "不显示背景虚化");
            ShowStringSetting("系统信息", ShowSystemInfo);
            // Deletes every PlayerPrefs key and value at once, with no confirmation step.
            ShowStringSetting("清空本地记录", PlayerPrefs.DeleteAll);
            GUILayout.EndHorizontal();
            GUILayout.BeginHorizontal();
            ShowBoolSetting(ref _autoCheckEffect, "自动监测特效状态", "不自动监测特效状态", () =>
            {
                // Turning auto check off stops the AutoCheckEffect task group. In both directions
                // the low-FPS gate is set again.
                if (!_autoCheckEffect)
                {
                    ManagerMediator.TaskQueueManager.StopGroup("AutoCheckEffect");
                }
                _isCheckLowFPS = true;
            });
            if (_autoCheckEffect)
            {
                // The threshold slider shows only while auto check is on. Its caption is empty, so
                // the label reads like ":25".
                ShowSliderSetting(string.Empty, ref _autoCheckEffectFPS, 0, 200);
            }
            ShowBoolSetting(ref _startRegularCheckEffect, "开启定期监测特效", "关闭定期监测特效", () =>
            {
                if (_startRegularCheckEffect)
                {
                    // Starts a sampling loop on this component; turning the flag off ends that
                    // loop at its next check, and the loop then writes its CSV.
                    StartCoroutine(RegularCheckEffect());
                }
            });
            ShowStringSetting("当前特效状态", ShowEffectInfo);
            ShowStringSetting("Effect性能", () =>
            {
                // These profiling coroutines start through ContextEntranceUtils rather than this
                // component's own StartCoroutine.
                ContextEntranceUtils.StaticStartCoroutine(EffectPerformance());
            });
            ShowStringSetting("UIEffect性能", () =>
            {
                ContextEntranceUtils.StaticStartCoroutine(UIEffectPerformance());
            });
            ShowStringSetting("UI性能", () =>
            {
                ContextEntranceUtils.StaticStartCoroutine(UIPerformance());
            });
            ShowStringSetting("保存Watchlog", () =>
            {
                ContextEntranceUtils.StaticStartCoroutine(SaveWatchStringFile());
            });
            ShowBoolSetting(ref LogManager.Instance.IsPrintUIStopWatch, "显示监测UILog", "关闭监测UILog");
            ShowBoolSetting(ref LogManager.Instance.IsPrintScneStopWatch, "显示监测SceneLog", "关闭监测SceneLog");
            GUILayout.EndHorizontal();
            GUILayout.BeginHorizontal();

            GUILayout.EndHorizontal();
        }

        private void ShowSystemInfo()
        {
            SystemInfo si = new SystemInfo();
            Type type = si.GetType();
            StringBuilder sb = new StringBuilder();
            // Reads every public static property of UnityEngine.SystemInfo by reflection; GetValue
            // ignores the instance for static properties.
            PropertyInfo[] PropertyList = type.GetProperties(
                BindingFlags.Public |
                BindingFlags.Static);
            sb.Append("\n==========================SystemInfo==========================\n");
            for (int i = 0, len = PropertyList.Length; i < len; i++)
            {
                object value = PropertyList[i].GetValue(si, null);
                sb.Append(PropertyList[i].Name);
                sb.Append("----------");
                sb.Append(value);
                sb.Append("\n");
            }

            // The IPv4 address is appended after the property list, and the whole block goes out
            // as one log entry.
            sb.Append("ip: " + PlatformDevice.Instance.GetIp(PlatformDevice.ADDRESSFAM.IPv4));
            sb.Append("\n");
            sb.Append("==============================================================");
            LogManager.Log(sb.ToString());
        }

        /// <summary>
        /// Public counterpart of the periodic-check toggle: true starts a RegularCheckEffect loop,
        /// and false lets a running loop finish and write its file.
        /// </summary>
        public void RunEffectCheck(Boolean b)
        {
            _startRegularCheckEffect = b;
            if (_startRegularCheckEffect)
            {
                StartCoroutine(RegularCheckEffect());
            }
        }

        private IEnumerator EffectPerformance()
        {
            yield return new WaitForEndOfFrame();
            var checker = new PrefabPerformanceChecker(log => LogManager.LogWarning(log));
            checker.AnalyzeAllFxs();
            // Waits checker.TotalTime seconds before printing. WaitForSeconds counts scaled time,
            // so while Time.timeScale is 0 the wait does not finish and nothing is printed.
            yield return new WaitForSeconds(checker.TotalTime);
            checker.PrintToCsv();
        }

        private IEnumerator SaveWatchStringFile()
        {
            yield return new WaitForEndOfFrame();
            LogManager.Instance.outPutStopWatchLog();
        }

        private IEnumerator UIEffectPerformance()
        {
            yield return new WaitForEndOfFrame();
            var checker = new PrefabPerformanceChecker(log => LogManager.LogWarning(log));
            checker.AnalyzeAllUIEffects();
            yield return new WaitForSeconds(checker.TotalTime);
            // Results go to the log twice: first sorted together with load time, then in the plain
            // form.
            checker.PrintMobileLogSortingWithLoadTime();
            checker.PrintToLog();
        }

        private IEnumerator UIPerformance()
        {
            yield return new WaitForEndOfFrame();
            var checker = new PrefabPerformanceChecker(log => LogManager.LogWarning(log));
            checker.AnalyzeAllUIs();
            yield return new WaitForSeconds(checker.TotalTime);
            checker.PrintMobileLogSortingWithLoadTime();
            checker.PrintToLog();
        }

        private void OnGUIAutoCheckEffect()
        {
            // Fires only when auto check is on, the WFPS reading on this GameObject is below the
            // threshold, and the gate is set. Example: a threshold of 25 with 18 FPS queues a
            // delayed dump in the AutoCheckEffect group.
            if (_autoCheckEffect && gameObject.GetComponent<WFPS>().FPS < _autoCheckEffectFPS && _isCheckLowFPS)
            {
                // The first delegate clears the gate and logs the effect state; the second sets
                // the gate again.
                ManagerMediator.TaskQueueManager.DelayAction(() =>
                {
                    _isCheckLowFPS = false;
                    ShowEffectInfo();
                }, () =>
                {
                    _isCheckLowFPS = true;
                }, 1, "AutoCheckEffect");
            }
        }

        private void ShowEffectInfo()
        {
            // Collects stats for effects now in the scene and logs them. The 当前特效状态 button and
            // Ctrl/Cmd+E both lead here.
            PrefabPerformanceCheckerInGame checker = new PrefabPerformanceCheckerInGame();
            checker.AnalyzeAllEffectsInGame();
            checker.PrintToLog();
        }

        private IEnumerator RegularCheckEffect()
        {
            // Waits one frame, then calls the static Restart before the first sample.
            yield return null;
            PrefabPerformanceCheckerInGame.Restart();
            StringBuilder regularCheckEffectStringBuilder = new StringBuilder();
            // Header row, tab separated: frame rate, run time and total particles, followed by the
            // report's own column heads.
            regularCheckEffectStringBuilder.Append("帧率\t运行时间\t所有粒子总计\t" + EffectPerformanceReport.GetFileHead());
            // Each pass starts a separate analyze coroutine that appends one row to the shared
            // builder. Once the flag is off the loop exits and writes the builder to
            // persistentDataPath/log/FrameEffect.csv.
            while (_startRegularCheckEffect)
            {
                StartCoroutine(RegularCheckEffectAnalyze(regularCheckEffectStringBuilder));
                // WaitForSeconds uses scaled time. Each analyze pass ends by setting the scale to
                // 1, so sampling keeps advancing even after the game was paused.
                yield return new WaitForSeconds(0.5f);
            }
            FileUtils.WriteAllText(Application.persistentDataPath + "/log/FrameEffect.csv", regularCheckEffectStringBuilder.ToString());
        }

        private IEnumerator RegularCheckEffectAnalyze(StringBuilder builder)
        {
            yield return null;
            PrefabPerformanceCheckerInGame tmpChecker = new PrefabPerformanceCheckerInGame();
            // Time is frozen only for the synchronous analysis and then set to exactly 1, so any
            // speed chosen in the panel is replaced after each sample.
            Time.timeScale = 0;
            tmpChecker.AnalyzeAllEffectsInGame();
            tmpChecker.AppendCsvContent(builder);
            Time.timeScale = 1;
        }

        private void ShowLastLineSetting()
        {
            GUILayout.BeginHorizontal();
            ShowStringSetting("断线重连", () => { });
            ShowStringSetting("返回登录", () =>
            {
                LoginSignalManager.Instance.CommandSignalManager.ShowReloginMessageBoxSignal.Dispatch();
            });
            ShowStringSetting("同步数据", () => { });
            ShowStringSetting("关闭UIMask", () =>
            {
                UIModel.Instance.IsUIMaskShow = false;
            });
            ShowStringSetting("阵营战测试", () =>
            {
                // Closes the panel before the test is built.
                this._isShowWindow = false;
                ZiYuanKuangBuilder.Instance.Init();
            });
            // The first caption shows while the field is true and the second while it is false.
            ShowBoolSetting(ref CheckServerData, "不检测数据", "检查数据");
            ShowBoolSetting(ref IsOpenZhanLiLog, "关闭战力Log", "开启战力Log");
            ShowBoolSetting(ref IsOpenMessageLog, "关闭MessageLog", "开启MessageLog");
            ShowBoolSetting(ref _disableBeginnerGuide, "开启新手引导", "关闭新手引导", () =>
            {
            });
            ShowBoolSetting(ref _disableBeginnerGuideLog, "关闭新手引导Log", "开启新手引导Log", () =>
            {
            });
            ShowStringSetting("测试分享朋友圈", () =>
            {
                NativeCodeGlobalInterface.ShareToWechatTimeLine(PathUtils.ShareDocumentPath);
            });
            ShowStringSetting("切换语言", () =>
            {
                UISignalManager.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam { UIName = UIDefine.Name.LanguageSwitch });
            });
            GUILayout.EndHorizontal();

        }

        private void ShowGM()
        {
            // Built only once; the table is static readonly, so its keys don't change afterwards.
            if (s_GMCommandNames == null)
            {
                s_GMCommandNames = ContainerUtils.ToArray(s_GMCmds.Keys);
            }

            if (s_GMCmds.Count > 0)
            {
                GUILayout.Space(10);
                // Six cells per row, with the height set to rows times button height. Example: 17
                // names need ceil(17 / 6.0) = 3 rows.
                _selectedGMCmd = GUILayout.SelectionGrid(
                    _selectedGMCmd,
                    s_GMCommandNames,
                    MaxGMShowCountPerLine,
                    GUILayout.Height((int)Math.Ceiling(s_GMCommandNames.Length / (float)MaxGMShowCountPerLine) * s_ButtonHeight));
                // SelectionGrid returns an index into this same array, so _selectedGMCmd stays
                // valid, starting at 0.
                string selGMCmd = s_GMCommandNames[_selectedGMCmd];
                string[] gmCmdParams = s_GMCmds[selGMCmd].Second;

                GUILayout.BeginHorizontal();
                GUILayout.Label(selGMCmd, GUILayout.Width(s_ButtonWidth));
                // Draws one label and text field per declared parameter, bound by position to
                // _gmCmdParams.
                for (int i = 0; i < gmCmdParams.Length; ++i)
                {
                    ShowContent(ref _gmCmdParams[i], gmCmdParams[i]);
                }
                GUILayout.FlexibleSpace();
                if (GUILayout.Button("Send", GUILayout.Width(s_ButtonWidth), GUILayout.Height(s_ButtonHeight)))
                {
                    // Sends only when either SDK manager reports debug; otherwise the press is
                    // only logged.
                    if (AllSDKManager.IsDebug || AllIOSSDKManager.IsDebug)
                    {
                        QuickSendGMCmd();
                    }
                    else
                    {
                        LogManager.Log("send release");
                    }
                }
                GUILayout.EndHorizontal();
            }

            GUILayout.Space(10);
            GUILayout.BeginHorizontal();
            // Free-form command text. It is cleared after a debug send and kept otherwise.
            _gmCmdName = GUILayout.TextField(_gmCmdName, GUILayout.Height(s_ButtonHeight));
            if (GUILayout.Button("Send", GUILayout.Width(s_ButtonWidth), GUILayout.Height(s_ButtonHeight)))
            {
                if (AllSDKManager.IsDebug || AllIOSSDKManager.IsDebug)
                {
                    SendGMCmd(_gmCmdName);
                    _gmCmdName = string.Empty;
                }
                else
                {
                    LogManager.Log("send gm release");
                }
            }
            GUILayout.EndHorizontal();
        }

        // 快捷发送GM
        private void QuickSendGMCmd()
        {
            // Sends only the table's command string; the parameter fields drawn by ShowGM are not
            // added to it.
            string selGMCmd = s_GMCommandNames[_selectedGMCmd];
            string command = s_GMCmds[selGMCmd].First;
            SendGMCmd(command);
        }

        private void SendGMCmd(string command)
        {
        }

        /// <summary>
        /// Runs client-side commands. Returns false for null or empty names (after logging an
        /// error) and for changescene, changEffect and showwindow, and true for any other name.
        /// </summary>
        private bool CheckAndExcuteLocalCmd(string commandName, string[] commandParams)
        {
            if (string.IsNullOrEmpty(commandName))
            {
                LogManager.LogError("DebugSetting CheckAndExcuteLocalCmd command is nil or empty!");
                return false;
            }

            if (string.Equals(commandName, "changescene"))
            {
                // A missing parameter becomes the enum's invalid value, which ChangeScene treats
                // as a camera-cycle step rather than a scene change.
                ChangeScene((SceneId)(commandParams == null || commandParams.Length == 0 ? (int)TypeUtils.GetEnumInvalid<SceneId>() : StringUtils.ToInt(commandParams[0])));
                return false;
            }

            if (string.Equals(commandName, "changEffect"))
            {
                if (commandParams == null || commandParams.Length == 0)
                {
                    return false;
                }
                // The parameter reads id[,count[,offset[,scale]]], and absent parts default to 1.
                // Example: "12,3,2" gives id 12, three copies, offset 2 and scale 1.
                string[] tmpArr = commandParams[0].Split(',');
                Int32 key = StringUtils.ToInt(tmpArr[0]);
                Int32 num = tmpArr.Length > 1 ? StringUtils.ToInt(tmpArr[1]) : 1;
                Int32 offset = tmpArr.Length > 2 ? StringUtils.ToInt(tmpArr[2]) : 1;
                Int32 scale = tmpArr.Length > 3 ? StringUtils.ToInt(tmpArr[3]) : 1;
                ChangeEffect(key, num, offset, scale);
                return false;
            }

            if (string.Equals(commandName, "showwindow"))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// A defined scene id dispatches a scene change whose end action hides the loading screen
        /// and saves the camera pose; any other value moves the camera through a cycle instead.
        /// </summary>
        private void ChangeScene(SceneId sceneId)
        {
            if (TypeUtils.IsEnumDefined(sceneId))
            {
                SceneSignalManager.Instance.CommandSignalManager.ChangeSceneSignal.Dispatch(new ChangeSceneCommand.CommandParam()
                {
                    SceneId = sceneId,
                    EndAction = () =>
                    {
                        SceneSignalManager.Instance.CommandSignalManager.ShowOrHideSceneLoadingSignal.Dispatch(false);
                        _oldCameraTransformData.Save(ManagerMediator.SceneCamera.transform);
                    }
                });
                return;
            }

            // The cycle follows the call count: the first call loads the left preset, the second
            // the right preset, the third the saved pose, and then it repeats.
            _moveCamera++;
            switch (_moveCamera % 3)
            {
                case 0:
                    _oldCameraTransformData.Load(ManagerMediator.SceneCamera.transform);
                    break;
                case 1:
                    _cameraPositionLeft.Load(ManagerMediator.SceneCamera.transform);
                    break;
                case 2:
                    _cameraPositionRight.Load(ManagerMediator.SceneCamera.transform);
                    break;
            }
        }

        private void ChangeEffect(Int32 id, Int32 num, Int32 offset, Int32 scale)
        {
            if (!_allEffectPrefabs.ContainsKey(id))
            {
                return;
            }
            Int32 max = ManagerMediator.EffectManager.RootTransform.childCount;
            // Destruction is deferred until the end of the frame, so the children stay in place
            // and the indexes remain valid while this loop runs.
            for (Int32 i = 0; i < max; i++)
            {
                Object.DestroyObject(ManagerMediator.EffectManager.RootTransform.GetChild(i).gameObject);
            }
            Int32 off = offset;
            String path = String.Empty;
            if (_allEffectPrefabs.TryGetValue(id, out path))
            {
                // Copy i moves along local x by off + i * off; with an offset of 2 and three
                // copies the moves are 2, 4 and 6.
                for (Int32 i = 0; i < num; i++)
                {
                    // The prefab is loaded again on each pass. A path that loads nothing, or loads
                    // something other than a GameObject, skips that copy.
                    var prefab = Resources.Load(path) as GameObject;
                    if (null != prefab)
                    {
                        GameObject effectitem = MonoBehaviour.Instantiate(prefab);
                        effectitem.transform.SetParentSilent(ManagerMediator.EffectManager.RootTransform);
                        var v3 = effectitem.transform.localPosition;
                        v3.x = v3.x + off + i * off;
                        effectitem.transform.localPosition = v3;
                        effectitem.transform.localScale *= scale;
                        ManagerMediator.EffectManager.Play(effectitem);

                        // StopGroup and DelayAction share the effectitemPlay group name; the
                        // delayed action destroys its copy after 3 seconds.
                        ManagerMediator.TaskQueueManager.StopGroup("effectitemPlay");
                        ManagerMediator.TaskQueueManager.DelayAction(() =>
                        {
                            Object.DestroyObject(effectitem);
                        }, 3f, "effectitemPlay");
                    }
                }
            }
        }

        private void ShowTimeScale()
        {
            GUILayout.BeginHorizontal();

            // Reads Time.timeScale first so the slider follows changes made elsewhere, then writes
            // it back so dragging takes effect right away.
            _timeScale = Time.timeScale;
            _timeScale = GUILayout.HorizontalSlider(_timeScale, 0f, 4f);
            GUILayout.Label(_timeScale.ToString(CultureInfo.InvariantCulture), GUILayout.Width(s_ButtonWidth));
            Time.timeScale = _timeScale;

            // Applies the shown factor, then advances the caption: X2 sets 2 and shows X3, and X4
            // sets 4 and wraps back to X2.
            if (GUILayout.Button("X" + _multiple, GUILayout.Width(s_ButtonWidth), GUILayout.Height(s_ButtonHeight)))
            {
                Time.timeScale = _timeScale = _multiple;
                _multiple++;
                if (_multiple > 4)
                {
                    _multiple = 2;
                }
            }

            if (GUILayout.Button("Max", GUILayout.Width(s_ButtonWidth), GUILayout.Height(s_ButtonHeight)))
            {
                Time.timeScale = _timeScale = 4;
            }

            if (GUILayout.Button("Pause", GUILayout.Width(s_ButtonWidth), GUILayout.Height(s_ButtonHeight)))
            {
                Time.timeScale = _timeScale = 0;
            }

            if (GUILayout.Button("Reset", GUILayout.Width(s_ButtonWidth), GUILayout.Height(s_ButtonHeight)))
            {
                Time.timeScale = _timeScale = 1;
            }

            GUILayout.EndHorizontal();
        }

        private void ShowContent(ref string target, string text)
        {
            // Slots in _gmCmdParams start out null and become empty strings before the text field
            // draws.
            if (target == null)
            {
                target = string.Empty;
            }
            GUILayout.Label(text, GUILayout.Width(text.Length * s_FontSize));
            target = GUILayout.TextField(target, GUILayout.Width(s_ButtonWidth), GUILayout.Height(s_ButtonHeight));
        }

        private void ShowBoolSetting(ref bool boolValue, string enabledString, string disabledString, Action action = null)
        {
            // The caption reflects the current value; a click flips the value first and then runs
            // the optional callback.
            if (GUILayout.Button((boolValue ? enabledString : disabledString), GUILayout.Height(s_ButtonHeight)))
            {
                boolValue = !boolValue;
                if (action != null)
                {
                    action();
                }
            }
        }

        private void ShowStringSetting(string stringValue, Action action = null)
        {
            if (GUILayout.Button(stringValue, GUILayout.Height(s_ButtonHeight)))
            {
                if (action != null)
                {
                    action();
                }
            }
        }

        private void ShowSliderSetting(string stringValue, ref float value, float minValue, float maxValue)
        {
            GUILayout.BeginVertical();
            // The label shows the caption, a colon and the current value above the slider.
            GUILayout.Label(stringValue + ":" + value);
            value = GUILayout.HorizontalSlider(value, minValue, maxValue);
            GUILayout.EndVertical();
        }

        private void ShowSliderSetting(string stringValue, ref int value, int minValue, int maxValue)
        {
            GUILayout.BeginVertical();
            GUILayout.Label(stringValue + ":" + value);
            // The slider returns a float and the cast truncates it, so 25.9 becomes 25.
            value = (int)GUILayout.HorizontalSlider(value, minValue, maxValue);
            GUILayout.EndVertical();
        }
    }
}
