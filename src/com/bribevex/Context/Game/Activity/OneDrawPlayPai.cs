/*
 * Forwards three calls to the shared activity signals, letting a Unity component trigger the
 * question-mark, card-setting and card-opening steps of the one-draw panel.
 */
using com.bribevex.Common;

namespace com.bribevex.Context.Game.Activity
{
    /// <summary>
    /// 播放问号
    /// </summary>
    public class OneDrawPlayPai : UnityEngine.MonoBehaviour
    {
        public void PlayWenHao()
        {
            Singleton<ActivitySignalManager>.Instance.ViewSignalManager.OneDrawPlayPaiSignal.Dispatch();
        }
        /// <summary>
        /// 设置牌
        /// </summary>
        public void SetPai()
        {
            Singleton<ActivitySignalManager>.Instance.ViewSignalManager.OneDrawSetPaiSignal.Dispatch();
        }
        
        public void Open()
        {
            Singleton<ActivitySignalManager>.Instance.ViewSignalManager.OneDrawOpenPaiSignal.Dispatch();
        }
    }

}
