/*
 * Enforces play limits for players who have not passed real-name verification or whose ID card
 * gives an age under 18. A hidden runner object calls Tick every frame with unscaled time; each
 * whole second TickSecond recomputes the day's state, counts the second only while play is
 * allowed, saves progress and opens the real-name or limit dialog. The counted seconds, stop time
 * and resume time are kept in the system record and written through SaveSystem, and the day's
 * count resets only once the stored resume time has passed. Init or Start must run first, since
 * only they create the runner and set the verification flag.
 */
using System;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using RealName;
using UnityEngine;

namespace com.bribevex.SDK
{
    /// <summary>
    /// 防沉迷管理器
    /// 未成年人（按身份证号第7~14位的出生日期算年龄，不满18周岁）和未实名的玩家：每天只能在8:00~22:00之间游戏，每天累计在线最多1.5小时
    /// 游戏运行时累计今日在线时间并存到系统设定（SystemSetting）里；到时间后进入防沉迷状态，到可以继续游戏的时间（EndTime）为止
    /// StopTime：必须停止游戏的时间（还能玩时为预计的停止时间）；EndTime：停止结束、可以继续游戏的时间（StopTime之后的下一个8:00），过了EndTime今日在线时间重新计算
    /// </summary>
    public class AntiAddictionManager : Singleton<AntiAddictionManager>
    {
        /// <summary>
        /// 每天累计可以游戏的秒数（1.5小时）
        /// </summary>
        private const int DailyOnlineSeconds = 90 * 60;

        /// <summary>
        /// 每天可以开始游戏的时间（点）
        /// </summary>
        private const int PlayStartHour = 8;

        /// <summary>
        /// 每天必须停止游戏的时间（点）
        /// </summary>
        private const int PlayEndHour = 22;

        /// <summary>
        /// 成年的年龄
        /// </summary>
        private const int AdultAge = 18;

        /// <summary>
        /// 身份证号的长度
        /// </summary>
        private const int IdCardLength = 18;

        /// <summary>
        /// 在线时间每累计多少秒存一次
        /// </summary>
        private const int SaveIntervalSeconds = 30;

        /// <summary>
        /// 处于防沉迷状态时每隔多少秒检查一次提示界面是否还开着
        /// </summary>
        private const int PromptIntervalSeconds = 10;

        private const long MillisecondsPerSecond = 1000L;

        /// <summary>
        /// 每帧驱动计时的常驻对象
        /// </summary>
        private class AntiAddictionRunner : MonoBehaviour
        {
            public AntiAddictionManager Manager;

            private void Update()
            {
                if (null != Manager)
                {
                    // Unscaled delta time keeps counting while the game's time scale is changed or
                    // set to zero.
                    Manager.Tick(Time.unscaledDeltaTime);
                }
            }

            private void OnApplicationPause(bool isPause)
            {
                // Saving on pause and on quit keeps up to 29 counted but unsaved seconds from
                // being lost when the app is backgrounded or closed.
                if (isPause && null != Manager)
                {
                    Manager.Save();
                }
            }

            private void OnApplicationQuit()
            {
                if (null != Manager)
                {
                    Manager.Save();
                }
            }
        }

        private AntiAddictionRunner _runner;

        /// <summary>
        /// 是否已实名（实名后按身份证号的年龄判断，未实名按未成年人的规定）
        /// </summary>
        private bool _isRealName;

        /// <summary>
        /// 本次运行是否已经弹过首次的实名认证界面
        /// </summary>
        private bool _isRealNamePopped;

        /// <summary>
        /// 上一秒是否处于防沉迷状态
        /// </summary>
        private bool _wasAntiAddictionState;

        /// <summary>
        /// _elapsedTime holds the fraction of a second not yet counted, _unsavedSeconds the counted
        /// seconds since the last Save, _promptWaitSeconds the seconds since the last prompt while
        /// limited.
        /// </summary>
        private float _elapsedTime;
        private int _unsavedSeconds;
        private int _promptWaitSeconds;

        /// <summary>
        /// 这次弹出的实名认证界面是否是首次弹出（首次弹出时取消只关闭界面，可以继续游戏）
        /// </summary>
        public bool IsFirstPopupRealnameAuthentication { get; set; }

        /// <summary>
        /// 防沉迷停止结束、可以继续游戏的时间（毫秒时间戳）
        /// </summary>
        public long EndTime
        {
            // Recomputed from the current time on every read rather than taken from the record, so
            // it already reflects a day that has rolled over.
            get
            {
                int onlineTime;
                long stopTime, endTime;
                Calculate(Now, out onlineTime, out stopTime, out endTime);
                return endTime;
            }
        }

        /// <summary>
        /// 距离可以继续游戏还剩的秒数
        /// </summary>
        public long RemainEndTime
        {
            // Clamped at zero once EndTime has passed.
            get { return Math.Max(0, ManagerMediator.SystemTimeManager.GetCurrentTimeToTargerTime(EndTime)); }
        }

        /// <summary>
        /// 是否处于防沉迷状态：未成年人或未实名的玩家在禁止游戏的时段，或今日的游戏时间已用完
        /// </summary>
        public bool IsAntiAddictionState
        {
            get
            {
                if (!IsUnderRule)
                {
                    return false;
                }
                // For example at 21:30 with 40 minutes counted a player under the rule may still
                // play; at 22:00, or after 90 counted minutes, the state is on.
                return IsStopped(Now, GetOnlineTime(Now));
            }
        }

        /// <summary>
        /// 是否受防沉迷限制：未实名，或身份证号的年龄不满18周岁
        /// </summary>
        private bool IsUnderRule
        {
            get
            {
                if (!_isRealName)
                {
                    return true;
                }
                // An ID card that cannot be parsed gives age 0 and so stays under the rule.
                return GetAge(ManagerMediator.GameRecord.System.IdCard, ManagerMediator.SystemTimeManager.ConvertIntDateTime(Now)) < AdultAge;
            }
        }

        /// <summary>
        /// 当前时间（毫秒时间戳），登录后以服务器时间为准
        /// </summary>
        private static long Now
        {
            get { return ManagerMediator.SystemTimeManager.GetTimeStamp(); }
        }

        /// <summary>
        /// 界面是否已可以打开
        /// </summary>
        private static bool IsUIReady
        {
            get { return Singleton<UIModel>.Instance.Canvases.Count > 0; }
        }

        /// <summary>
        /// 初始化（登录、进入游戏、切回前台时调用）：未实名的玩家首次弹出实名认证界面，然后开始计时
        /// </summary>
        public void Init()
        {
            EnsureRunner();
            bool isRealName = IsValidIdCard(ManagerMediator.GameRecord.System.IdCard);
            // The first real-name dialog is shown at most once per run, only once UI canvases
            // exist and only while play is allowed; when already limited, Start's prompt opens the
            // dialog instead with IsFirstPopupRealnameAuthentication cleared.
            if (!isRealName && !_isRealNamePopped && IsUIReady && !IsStopped(Now, GetOnlineTime(Now)))
            {
                _isRealNamePopped = true;
                IsFirstPopupRealnameAuthentication = true;
                Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam
                {
                    UIName = UIDefine.Name.RealNameAuthentication
                });
            }
            // The verification flag comes from the stored ID card, not from the dialog just
            // opened, which finishes later.
            Start(isRealName);
        }

        /// <summary>
        /// 开始防沉迷计时：算出今天的停止时间和可以继续游戏的时间并保存，已到时间时提示
        /// </summary>
        /// <param name="isRealName">是否已实名认证</param>
        public void Start(bool isRealName)
        {
            EnsureRunner();
            // Passing true is not enough: the stored ID card must also parse to a birthday no
            // later than today.
            _isRealName = isRealName && IsValidIdCard(ManagerMediator.GameRecord.System.IdCard);
            // Resetting the counters makes each Start begin a fresh second and a fresh prompt
            // interval.
            _elapsedTime = 0;
            _promptWaitSeconds = 0;
            _wasAntiAddictionState = false;
            if (!IsUnderRule)
            {
                return;
            }

            // Save also refreshes the stored stop and resume times before writing.
            Save();
            if (IsAntiAddictionState)
            {
                // Setting the flag here keeps the first TickSecond from treating the state as
                // newly reached and prompting a second time.
                _wasAntiAddictionState = true;
                Prompt();
            }
        }

        /// <summary>
        /// 实名认证：身份证号通过实名认证服务、且出生日期有效时保存姓名和身份证号
        /// </summary>
        /// <param name="name">姓名</param>
        /// <param name="idCard">身份证号</param>
        /// <param name="callback">认证结果</param>
        public void RealNameAuthentication(string name, string idCard, Action<bool> callback)
        {
            name = null == name ? string.Empty : name.Trim();
            // Letters in the number are uppercased before both the check and storage, so the
            // stored value has one form.
            idCard = null == idCard ? string.Empty : idCard.Trim().ToUpperInvariant();
            RealNameVerifier.Verify(name, idCard, isOk =>
            {
                // Even a number the service accepts is rejected if its birthday digits are not a
                // valid date up to today.
                if (isOk && !IsValidIdCard(idCard))
                {
                    isOk = false;
                }

                if (!isOk)
                {
                    LogManager.LogWarning("实名认证失败", name);
                    Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("实名认证失败，请输入正确的姓名和身份证号！");
                }
                else
                {
                    // Only the record is updated; the manager's own verification flag changes at
                    // the next Start or Init.
                    var system = ManagerMediator.GameRecord.System;
                    system.Name = name;
                    system.IdCard = idCard;
                    ManagerMediator.GameRecord.SaveSystem();
                }

                if (null != callback)
                {
                    callback(isOk);
                }
            });
        }

        /// <summary>
        /// 每帧累计时间，每过一秒累计一次在线时间
        /// </summary>
        private void Tick(float deltaTime)
        {
            _elapsedTime += deltaTime;
            // A long frame yields several counted seconds: a 2.5 s hitch runs TickSecond twice and
            // carries 0.5 s over.
            while (_elapsedTime >= 1f)
            {
                _elapsedTime -= 1f;
                TickSecond();
            }
        }

        private void TickSecond()
        {
            // Players outside the rule are never counted or prompted.
            if (!IsUnderRule)
            {
                _wasAntiAddictionState = false;
                return;
            }

            var now = Now;
            var system = ManagerMediator.GameRecord.System;
            //先换到当前的可玩时段（过了可以继续游戏的时间就从0算起），再累计这一秒
            Refresh(now);
            // The second counts only inside the allowed hours and below the daily limit; the
            // second Refresh recomputes the stop and resume times from the new total.
            if (!IsStopped(now, system.TodayOnlineTime))
            {
                ++system.TodayOnlineTime;
                ++_unsavedSeconds;
                Refresh(now);
            }

            bool isAntiAddictionState = IsStopped(now, system.TodayOnlineTime);
            // On the first limited second progress is saved at once and a prompt shown; while
            // limited it retries every 10 seconds, and Prompt does nothing when the dialog is
            // already open.
            if (isAntiAddictionState && !_wasAntiAddictionState)
            {
                //刚到时间
                Save();
                _promptWaitSeconds = 0;
                Prompt();
            }
            else if (isAntiAddictionState)
            {
                if (++_promptWaitSeconds >= PromptIntervalSeconds)
                {
                    _promptWaitSeconds = 0;
                    Prompt();
                }
            }
            else if (_unsavedSeconds >= SaveIntervalSeconds)
            {
                Save();
            }
            _wasAntiAddictionState = isAntiAddictionState;
        }

        /// <summary>
        /// 提示防沉迷：未实名的玩家弹出实名认证界面（取消后提示防沉迷），已实名的未成年人弹出防沉迷提示
        /// </summary>
        private void Prompt()
        {
            // No canvases means the UI cannot open yet; the next periodic retry tries again.
            if (!IsUIReady)
            {
                return;
            }

            var uiModel = Singleton<UIModel>.Instance;
            if (uiModel.IsUIActive(UIDefine.Name.AntiAddiction))
            {
                return;
            }

            UIDefine.Name uiName;
            if (_isRealName)
            {
                uiName = UIDefine.Name.AntiAddiction;
            }
            else
            {
                if (uiModel.IsUIActive(UIDefine.Name.RealNameAuthentication))
                {
                    return;
                }
                // A dialog opened here is not the first popup, so cancelling it does not simply
                // return to the game.
                IsFirstPopupRealnameAuthentication = false;
                uiName = UIDefine.Name.RealNameAuthentication;
            }

            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam
            {
                UIName = uiName
            });
        }

        /// <summary>
        /// 把今日在线时间、停止时间和可以继续游戏的时间写到系统设定
        /// </summary>
        private void Refresh(long now)
        {
            int onlineTime;
            long stopTime, endTime;
            Calculate(now, out onlineTime, out stopTime, out endTime);

            // Changes only the in-memory record; Save is what writes it.
            var system = ManagerMediator.GameRecord.System;
            system.TodayOnlineTime = onlineTime;
            system.StopTime = stopTime;
            system.EndTime = endTime;
        }

        private void Save()
        {
            _unsavedSeconds = 0;
            if (!IsUnderRule)
            {
                return;
            }
            Refresh(Now);
            ManagerMediator.GameRecord.SaveSystem();
        }

        /// <summary>
        /// 算出今日在线时间、停止时间和可以继续游戏的时间
        /// </summary>
        private void Calculate(long now, out int onlineTime, out long stopTime, out long endTime)
        {
            var system = ManagerMediator.GameRecord.System;
            onlineTime = GetOnlineTime(now);
            if (IsStopped(now, onlineTime))
            {
                // Already limited: keep a recorded stop window that contains now, otherwise open a
                // new one from now to the next 08:00, so being limited at 23:10 with no matching
                // record gives stop 23:10 and resume 08:00 the next day.
                if (system.StopTime <= now && now < system.EndTime)
                {
                    //仍在记下的停止时段里
                    stopTime = system.StopTime;
                    endTime = system.EndTime;
                }
                else
                {
                    stopTime = now;
                    endTime = GetNextPlayStartTime(now);
                }
                return;
            }

            // Allowed: stop at whichever comes first, the daily total or 22:00. With 30 minutes
            // counted at 10:00 the stop is 11:00; at 21:00 with the same total it is 22:00; either
            // way resume is 08:00 the next day.
            var remainTime = now + (DailyOnlineSeconds - onlineTime) * MillisecondsPerSecond;
            stopTime = Math.Min(remainTime, GetTodayTime(now, PlayEndHour));
            endTime = GetNextPlayStartTime(stopTime);
        }

        /// <summary>
        /// 今日在线时间（秒）：过了上次记下的可以继续游戏的时间，就是新的一天，从0算起
        /// </summary>
        private static int GetOnlineTime(long now)
        {
            var system = ManagerMediator.GameRecord.System;
            // Reaching the stored resume time starts a new count, so the day boundary is the 08:00
            // after a stop rather than midnight; a negative stored value counts as 0.
            if (now >= system.EndTime)
            {
                return 0;
            }
            return Math.Max(0, system.TodayOnlineTime);
        }

        /// <summary>
        /// 是否必须停止游戏：在禁止游戏的时段，或今日的游戏时间已用完
        /// </summary>
        private static bool IsStopped(long now, int onlineTime)
        {
            var hour = ManagerMediator.SystemTimeManager.ConvertIntDateTime(now).Hour;
            // Play is allowed from 08:00 up to 21:59; 22:00 itself is already stopped, as is the
            // moment the total reaches 5400 seconds.
            return hour < PlayStartHour || hour >= PlayEndHour || onlineTime >= DailyOnlineSeconds;
        }

        /// <summary>
        /// 当天某个整点的时间戳
        /// </summary>
        private static long GetTodayTime(long timeStamp, int hour)
        {
            var date = ManagerMediator.SystemTimeManager.ConvertIntDateTime(timeStamp).Date;
            return ManagerMediator.SystemTimeManager.GetSpecifiedTimeStamp(date.Year, date.Month, date.Day, hour, 0, 0);
        }

        /// <summary>
        /// 某个时间之后的下一个可以开始游戏的时间（8:00）
        /// </summary>
        private static long GetNextPlayStartTime(long timeStamp)
        {
            var dateTime = ManagerMediator.SystemTimeManager.ConvertIntDateTime(timeStamp);
            // Before 08:00 the same day's 08:00 is returned, otherwise the next day's: 03:00 gives
            // 08:00 today, while 08:00 or 23:30 gives 08:00 tomorrow.
            var date = dateTime.Hour < PlayStartHour ? dateTime.Date : dateTime.Date.AddDays(1);
            return ManagerMediator.SystemTimeManager.GetSpecifiedTimeStamp(date.Year, date.Month, date.Day, PlayStartHour, 0, 0);
        }

        /// <summary>
        /// 身份证号是否有效：18位，第7~14位是不晚于今天的出生日期
        /// </summary>
        private static bool IsValidIdCard(string idCard)
        {
            DateTime birthday;
            return TryGetBirthday(idCard, out birthday) &&
                   birthday <= ManagerMediator.SystemTimeManager.ConvertIntDateTime(Now).Date;
        }

        /// <summary>
        /// 身份证号第7~14位的出生日期（yyyyMMdd）
        /// </summary>
        private static bool TryGetBirthday(string idCard, out DateTime birthday)
        {
            birthday = DateTime.MinValue;
            if (string.IsNullOrEmpty(idCard) || idCard.Length != IdCardLength)
            {
                return false;
            }
            // Characters 7 to 14 are parsed exactly as yyyyMMdd with the invariant culture, so an
            // impossible month or day makes the number invalid; the other characters are not
            // checked.
            return DateTime.TryParseExact(idCard.Substring(6, 8), "yyyyMMdd",
                System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out birthday);
        }

        /// <summary>
        /// 按身份证号的出生日期算到某天的周岁，无效的身份证号算0岁
        /// </summary>
        private static int GetAge(string idCard, DateTime today)
        {
            DateTime birthday;
            if (!TryGetBirthday(idCard, out birthday))
            {
                return 0;
            }

            // Year difference minus one if the birthday has not come yet this year: one day before
            // the eighteenth birthday gives 18 - 1 = 17, still under the rule.
            var age = today.Year - birthday.Year;
            if (today.Month < birthday.Month || (today.Month == birthday.Month && today.Day < birthday.Day))
            {
                --age;
            }
            return Math.Max(0, age);
        }

        private void EnsureRunner()
        {
            if (null != _runner)
            {
                return;
            }
            // One persistent runner per manager; it survives scene loads and carries the frame
            // updates and the pause and quit hooks.
            var go = new GameObject("AntiAddictionManager");
            UnityEngine.Object.DontDestroyOnLoad(go);
            _runner = go.AddComponent<AntiAddictionRunner>();
            _runner.Manager = this;
        }
    }
}
