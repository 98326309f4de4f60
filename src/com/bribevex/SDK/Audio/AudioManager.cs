/*
 * Plays sounds from the audio table through AudioSource objects that are created only when first
 * needed, all under one root object that survives scene loads. Music has one shared source. Each
 * short effect gets its own source per id, plus one shared source for overlapping one-shots.
 * Volume fades move forward only when Tick is called every frame. Per-group mute flags are stored
 * and applied to sources created later. If the root is destroyed, it is rebuilt and the source
 * caches are cleared, but loaded clips stay cached.
 */
using System.Collections.Generic;
using System.IO;
using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.SDK.Audio
{
    /// <summary>
    /// 音频管理：按音频表加载并播放背景音乐和短音效，受系统设定（音乐、音效开关）和静音状态控制
    /// </summary>
    public class AudioManager
    {
        /// <summary>
        /// 音频分组：背景音乐、短音效
        /// </summary>
        public enum AudioSetType
        {
            Music = 0,
            Short = 1,
        }

        /// <summary>
        /// 播放源：一个AudioSource及其分组、正在播放的音频和音量渐变状态
        /// </summary>
        public class AudioTypeSource
        {
            /// <summary>
            /// 音频表中的音频类型
            /// </summary>
            public enum AudioType
            {
                /// <summary>
                /// Table-side type. GetSetType sends Music to the Music group and every other value
                /// to Short.
                /// </summary>
                Music = 0,
                Short = 1,
            }

            public AudioSetType SetType { get; private set; }
            public AudioSource Source { get; private set; }
            public AudioId AudioId { get; set; }
            public bool IsFadeOut { get; set; }

            /// <summary>
            /// Fade state. A _fadeSpeed of zero or less means no fade is running.
            /// </summary>
            private float _targetVolume;
            private float _fadeSpeed;
            private bool _isStopAfterFade;

            public AudioTypeSource(AudioSetType setType, AudioSource source)
            {
                SetType = setType;
                Source = source;
                AudioId = TypeUtils.GetEnumInvalid<AudioId>();
            }

            public static AudioSetType GetSetType(AudioType audioType)
            {
                return AudioType.Music == audioType ? AudioSetType.Music : AudioSetType.Short;
            }

            /// <summary>
            /// 在fadeTime秒内把音量渐变到targetVolume，isStopAfterFade为true时渐变完成后停止
            /// </summary>
            public void FadeTo(float targetVolume, float fadeTime, bool isStopAfterFade)
            {
                _targetVolume = targetVolume;
                // Speed is distance over time, with both clamped to 0.0001. This avoids dividing
                // by zero and never gives a zero speed. Example: fading from 0.2 to 1.0 with
                // fadeTime 1 gives a speed of 0.8 per second. If the target equals the current
                // volume, the speed is still positive, so the next Tick finishes at once.
                _fadeSpeed = Mathf.Max(Mathf.Abs(targetVolume - Source.volume), 0.0001f) / Mathf.Max(fadeTime, 0.0001f);
                _isStopAfterFade = isStopAfterFade;
            }

            public void StopFade()
            {
                _fadeSpeed = 0f;
                _isStopAfterFade = false;
            }

            public void Tick(float deltaTime)
            {
                if (_fadeSpeed <= 0f)
                {
                    return;
                }
                // MoveTowards never overshoots. The fade ends once the volume is within 0.0001 of
                // the target.
                Source.volume = Mathf.MoveTowards(Source.volume, _targetVolume, _fadeSpeed * deltaTime);
                if (Mathf.Abs(Source.volume - _targetVolume) > 0.0001f)
                {
                    return;
                }
                if (_isStopAfterFade)
                {
                    Source.Stop();
                }
                // Clears the fade so later Ticks do nothing until FadeTo is called again.
                StopFade();
            }
        }

        /// <summary>
        /// 渐入、渐出的时长（秒）
        /// </summary>
        public const float FadeTime = 1f;

        /// <summary>
        /// A null _root means no source exists yet, or the root object has been destroyed.
        /// GetSources and Tick then do nothing.
        /// </summary>
        private GameObject _root;
        private AudioTypeSource _musicSource;
        private AudioTypeSource _multipleShortSource;
        private readonly Dictionary<AudioId, AudioTypeSource> _shortSources = new Dictionary<AudioId, AudioTypeSource>();
        private readonly List<AudioTypeSource> _sources = new List<AudioTypeSource>();
        /// <summary>
        /// Keyed by audio id. EnsureRoot does not clear this, so loaded clips outlive a rebuilt
        /// root.
        /// </summary>
        private readonly Dictionary<AudioId, AudioClip> _clips = new Dictionary<AudioId, AudioClip>();
        /// <summary>
        /// Groups with no entry count as not muted.
        /// </summary>
        private readonly Dictionary<AudioSetType, bool> _isMutes = new Dictionary<AudioSetType, bool>();

        /// <summary>
        /// Last-seen sound-effect switches of the three game records, used by IsSoundEffectOn to
        /// find which one changed.
        /// </summary>
        private bool _isSoundEffectSettingRead = false;
        private bool _isSoundEffectOn = true;
        private bool _lastGameSoundEffectOn;
        private bool _lastBrickSoundEffectOn;
        private bool _lastBattleSoundEffectOn;

        /// <summary>
        /// 播放音频表中的音频：背景音乐替换当前音乐（同一首正在播放则不重播）；
        /// 短音效默认每个音频一个播放源，重播时从头开始，isMultiple为true时叠加播放（同一音效可同时响多次）
        /// </summary>
        public void PlayAudio(AudioId audioId, bool isMultiple = false)
        {
            if (!TypeUtils.IsEnumDefined(audioId))
            {
                LogManager.LogError("PlayAudio invalid audio id ", audioId);
                return;
            }
            var template = ManagerMediator.DataManager.GetTableData<TableTemplateAudio>((int)audioId);
            if (null == template)
            {
                return;
            }

            var setType = AudioTypeSource.GetSetType(template.AudioType);
            // When the setting is off, nothing is loaded or played. Sounds already playing are not
            // stopped here.
            if (!IsSettingOn(setType))
            {
                return;
            }

            var clip = LoadClip(audioId, template);
            if (null == clip)
            {
                return;
            }

            if (AudioSetType.Music == setType)
            {
                var musicSource = GetMusicSource();
                // The same music is already playing, so it is not restarted. FadeTo with
                // isStopAfterFade false also cancels a fade-out that was about to stop it.
                if (musicSource.AudioId == audioId && musicSource.Source.isPlaying)
                {
                    musicSource.FadeTo(template.DefaultVolume, FadeTime, false);
                    return;
                }
                Play(musicSource, audioId, template, clip);
            }
            else if (isMultiple)
            {
                var multipleSource = GetMultipleShortSource();
                // Records only the latest id. A later StopAudio for a specific id matches this
                // shared source only if that id was the last one played here.
                multipleSource.AudioId = audioId;
                multipleSource.Source.PlayOneShot(clip, template.DefaultVolume);
            }
            else
            {
                // Uses the per-id source. Play stops it first, so replaying the same effect
                // restarts it from the beginning.
                Play(GetShortSource(audioId), audioId, template, clip);
            }
        }

        /// <summary>
        /// 停止一个分组的音频：audioId为空时停止该分组全部，否则只停止该音频；配置了渐出的音频渐弱后停止
        /// </summary>
        public void StopAudio(AudioSetType setType, AudioId? audioId = null)
        {
            foreach (var audioTypeSource in GetSources(setType))
            {
                if (audioId.HasValue && audioTypeSource.AudioId != audioId.Value)
                {
                    continue;
                }
                // Sources marked to fade out, and still playing, are faded to zero and then
                // stopped by their own Tick. They stay in the list until then.
                if (audioTypeSource.IsFadeOut && audioTypeSource.Source.isPlaying)
                {
                    audioTypeSource.FadeTo(0f, FadeTime, true);
                    continue;
                }
                // Cancels any fade-in in progress, so a later Tick cannot change the volume of the
                // stopped source.
                audioTypeSource.StopFade();
                audioTypeSource.Source.Stop();
            }
        }

        /// <summary>
        /// 继续播放一个分组中被暂停的音频
        /// </summary>
        public void UnPauseAudio(AudioSetType setType)
        {
            foreach (var audioTypeSource in GetSources(setType))
            {
                audioTypeSource.Source.UnPause();
            }
        }

        /// <summary>
        /// 设置一个分组是否静音：静音期间照常加载和播放，只是听不到
        /// </summary>
        public void SetMute(AudioSetType setType, bool isMute)
        {
            // Stored so that CreateSource and Play apply the same flag to sources made or reused
            // later.
            _isMutes[setType] = isMute;
            foreach (var audioTypeSource in GetSources(setType))
            {
                audioTypeSource.Source.mute = isMute;
            }
        }

        /// <summary>
        /// 每帧推进音量渐变
        /// </summary>
        public void Tick(float deltaTime)
        {
            if (null == _root)
            {
                return;
            }
            for (int i = 0; i < _sources.Count; i++)
            {
                _sources[i].Tick(deltaTime);
            }
        }

        private void Play(AudioTypeSource audioTypeSource, AudioId audioId, TableTemplateAudio template, AudioClip clip)
        {
            var source = audioTypeSource.Source;
            audioTypeSource.AudioId = audioId;
            audioTypeSource.IsFadeOut = template.IsFadeOut;
            // Clears any old fade first. Otherwise a fade-out still running with stop-after would
            // stop the newly started clip.
            audioTypeSource.StopFade();

            source.Stop();
            source.clip = clip;
            source.loop = template.IsLoop;
            // Mute is set again on every play, so the source follows the current group flag.
            source.mute = IsMute(audioTypeSource.SetType);
            if (template.IsFadeIn)
            {
                // Fade-in starts from silence. Tick then raises the volume to DefaultVolume over
                // FadeTime.
                source.volume = 0f;
                audioTypeSource.FadeTo(template.DefaultVolume, FadeTime, false);
            }
            else
            {
                source.volume = template.DefaultVolume;
            }
            source.Play();
        }

        private AudioClip LoadClip(AudioId audioId, TableTemplateAudio template)
        {
            AudioClip clip;
            // The null check also catches a cached clip that Unity has since unloaded, which then
            // gets loaded again.
            if (_clips.TryGetValue(audioId, out clip) && null != clip)
            {
                return clip;
            }

            // Resources路径不带扩展名
            string resourcePath = template.ResourcePath.Replace('\\', '/');
            // Backslashes are replaced first, then the extension is removed, because
            // Resources.Load wants a path without one. For example, "a\b.ogg" becomes "a/b".
            if (Path.HasExtension(resourcePath))
            {
                resourcePath = Path.ChangeExtension(resourcePath, null);
            }
            clip = Resources.Load<AudioClip>(resourcePath);
            // Failed loads are not cached. Every later play of this id tries the load again and
            // logs again.
            if (null == clip)
            {
                LogManager.LogError("Can not load audio ", audioId, " from ", resourcePath);
                return null;
            }
            _clips[audioId] = clip;
            return clip;
        }

        private bool IsMute(AudioSetType setType)
        {
            bool isMute;
            return _isMutes.TryGetValue(setType, out isMute) && isMute;
        }

        private bool IsSettingOn(AudioSetType setType)
        {
            if (AudioSetType.Music == setType)
            {
                // Music follows only the main game record's switch.
                return ManagerMediator.GameRecord.System.IsMusicOn;
            }
            return IsSoundEffectOn();
        }

        /// <summary>
        /// 音效开关：三个玩法的存档各持有一份系统设定（同存于"SystemSetting"），各自的设置界面只改自己那份，以最近改动的一份为准
        /// </summary>
        private bool IsSoundEffectOn()
        {
            // The first call takes the main game's value. Later calls compare each record with its
            // value from the previous call, checking game, then brick, then battle. So if several
            // records changed, the earliest in that order wins. Example: all three are on and the
            // brick setting is turned off. brickOn now differs, so effects turn off even though
            // gameOn is still true.
            bool gameOn = ManagerMediator.GameRecord.System.IsSoundEffectOn;
            bool brickOn = ManagerMediator.BrickGameRecord.System.IsSoundEffectOn;
            bool battleOn = ManagerMediator.BattleGameRecord.System.IsSoundEffectOn;
            if (!_isSoundEffectSettingRead)
            {
                _isSoundEffectSettingRead = true;
                _isSoundEffectOn = gameOn;
            }
            else if (gameOn != _lastGameSoundEffectOn)
            {
                _isSoundEffectOn = gameOn;
            }
            else if (brickOn != _lastBrickSoundEffectOn)
            {
                _isSoundEffectOn = brickOn;
            }
            else if (battleOn != _lastBattleSoundEffectOn)
            {
                _isSoundEffectOn = battleOn;
            }
            _lastGameSoundEffectOn = gameOn;
            _lastBrickSoundEffectOn = brickOn;
            _lastBattleSoundEffectOn = battleOn;
            return _isSoundEffectOn;
        }

        /// <summary>
        /// A lazy iterator. It yields nothing while the root is missing, then only sources whose
        /// group matches.
        /// </summary>
        private IEnumerable<AudioTypeSource> GetSources(AudioSetType setType)
        {
            if (null == _root)
            {
                yield break;
            }
            for (int i = 0; i < _sources.Count; i++)
            {
                if (_sources[i].SetType == setType)
                {
                    yield return _sources[i];
                }
            }
        }

        private AudioTypeSource GetMusicSource()
        {
            EnsureRoot();
            // Created on first use. A rebuilt root resets this to null, so a fresh source is made.
            if (null == _musicSource)
            {
                _musicSource = CreateSource(AudioSetType.Music, "Music");
            }
            return _musicSource;
        }

        private AudioTypeSource GetMultipleShortSource()
        {
            EnsureRoot();
            if (null == _multipleShortSource)
            {
                _multipleShortSource = CreateSource(AudioSetType.Short, "ShortMultiple");
            }
            return _multipleShortSource;
        }

        private AudioTypeSource GetShortSource(AudioId audioId)
        {
            EnsureRoot();
            AudioTypeSource audioTypeSource;
            // One source per audio id, kept for reuse. Different effects can therefore sound at
            // the same time while each one restarts itself.
            if (!_shortSources.TryGetValue(audioId, out audioTypeSource))
            {
                audioTypeSource = CreateSource(AudioSetType.Short, audioId.ToString());
                _shortSources.Add(audioId, audioTypeSource);
            }
            return audioTypeSource;
        }

        /// <summary>
        /// 播放源挂在一个切换场景不销毁的对象下；该对象被销毁后重建
        /// </summary>
        private void EnsureRoot()
        {
            if (null != _root)
            {
                return;
            }
            _root = new GameObject("AudioManager");
            GameObject.DontDestroyOnLoad(_root);
            // Sources from an earlier root died with it. The caches are cleared so that no
            // destroyed AudioSource is used again.
            _sources.Clear();
            _shortSources.Clear();
            _musicSource = null;
            _multipleShortSource = null;
        }

        private AudioTypeSource CreateSource(AudioSetType setType, string name)
        {
            var go = new GameObject(name);
            // Requires EnsureRoot to have run, because the source object is parented under _root.
            go.transform.SetParent(_root.transform, false);
            var source = go.AddComponent<AudioSource>();
            source.mute = IsMute(setType);
            var audioTypeSource = new AudioTypeSource(setType, source);
            // Registering in _sources lets Tick, StopAudio, SetMute and UnPauseAudio reach this
            // source.
            _sources.Add(audioTypeSource);
            return audioTypeSource;
        }
    }
}
