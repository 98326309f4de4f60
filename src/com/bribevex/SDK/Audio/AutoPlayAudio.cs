/*
 * Plays the configured AudioId through the shared audio manager each time the component becomes
 * enabled, re-enables included, unless TypeUtils.IsEnumDefined rejects it.
 */
using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.SDK.Audio
{
    /// <summary>
    /// 启用时自动播放一个音效
    /// </summary>
    public class AutoPlayAudio : MonoBehaviour
    {
        /// <summary>
        /// 要播放的音效
        /// </summary>
        public AudioId AudioId;

        private void OnEnable()
        {
            if (!TypeUtils.IsEnumDefined(AudioId))
            {
                return;
            }
            ManagerMediator.AudioManager.PlayAudio(AudioId);
        }
    }
}
