/*
 * Attaches the ShowLog, DebugSetting and WFPS components to its own object on Awake and switches
 * all three on or off together. They can only be on while ClientConfig.IsEnableDebug is true, and
 * the requested state starts from Debug.isDebugBuild. While debug is enabled in config, a hidden
 * gesture flips the state: eleven qualifying taps within four seconds of the first one.
 */
using UnityEngine;

namespace com.bribevex.Common
{
    public class ClientDebug : MonoBehaviour
    {
        void Awake()
        {
            // Development builds start with the tools shown and release builds start with them
            // hidden.
            _debugDisplayState = Debug.isDebugBuild;
            // The components must exist before SetDebugActive runs, because it only toggles
            // components it finds on this object.
            gameObject.AddComponent<ShowLog>();
            gameObject.AddComponent<DebugSetting>();
            gameObject.AddComponent<WFPS>();

            SetDebugActive(_debugDisplayState);
        }

		void Update()
        {
            // This is checked every frame, so turning debug off in config also stops the gesture
            // from toggling anything.
            if (ManagerMediator.ConfigManager.ClientConfig.IsEnableDebug)
            {
	            ContinueClick();
            }
        }
		
		/// <summary>
		/// Requested on/off state; the effective state also needs the config flag.
		/// </summary>
		bool _debugDisplayState;
        /// <summary>
        /// Number of qualifying taps counted in the current window.
        /// </summary>
        int _clickCount;
        /// <summary>
        /// Realtime of the window's first tap; it is 0 when no window is open.
        /// </summary>
        float _startTime;

        /// <summary>
        /// The effective state is the config flag AND bActive, so with debug disabled in config
        /// every component is switched off. A component that is missing is skipped.
        /// </summary>
        public void SetDebugActive(bool bActive)
        {
            bool enable = ManagerMediator.ConfigManager.ClientConfig.IsEnableDebug && bActive;
            
            DebugSetting pProduceCon = gameObject.GetComponent<DebugSetting>();
            ShowLog showLog = gameObject.GetComponent<ShowLog>();
            WFPS wfps = gameObject.GetComponent<WFPS>();
            if (null != pProduceCon)
            {
                pProduceCon.enabled = enable;
            }
            if (null != showLog)
            {
                showLog.enabled = enable;
            }
            if (null != wfps)
            {
                wfps.enabled = enable;
            }
        }

        private void ContinueClick()
        {
            // A tap only counts on a frame where exactly two touches are down and mouse button 0
            // is released.
            if (2 != Input.touchCount)
            {
                return;
            }
            if (!Input.GetMouseButtonUp(0))
            {
                return;
            }

            // The first tap of a window records its start in realtime, which time scale does not
            // affect.
            if (_clickCount == 0)
            {
                _startTime = Time.realtimeSinceStartup;
            }

            // Taps 1 to 10 raise the count to 10. The eleventh tap sees 10 here, toggles the state
            // and closes the window, so the else branch below leaves the count at 0.
            if (_clickCount >= 10)
            {
                _startTime = 0;
                _clickCount = 0;
                _debugDisplayState = !_debugDisplayState;
                SetDebugActive(_debugDisplayState);
            }

            // A tap more than 4 seconds after the window start resets the count to 0, so the next
            // tap opens a new window.
            if (_startTime > 0 && Time.realtimeSinceStartup <= _startTime + 4)
            {
                _clickCount++;
            }
            else
            {
                _clickCount = 0;
            }
        }
    }
}
