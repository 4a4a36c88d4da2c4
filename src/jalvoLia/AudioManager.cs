/*
 * Plays named audio clips through pools of AudioSource components on one host GameObject, which
 * also carries the AudioListener. Init must run first: it creates the host and both pools, and can
 * load clips into a name-keyed cache that every play call reads. Each play request takes an idle
 * source from the music or sound pool, applies that pool's stored volume, swaps in the cached clip
 * when needed and starts it. Volume changes update the stored values and every pooled source.
 */
using System.Collections.Generic;
using UnityEngine;

namespace jalvoLia
{
    public class AudioManager : Singleton<AudioManager>
    {
        /// <summary>
        /// Clip cache keyed by the name passed to InitClip, not by the clip's asset name.
        /// </summary>
        private Dictionary<string, AudioClip> _audioClipDic;
        private List<AudioSource> _audioBgmList;
        private List<AudioSource> _audioSourceList;

        private GameObject _host;

        /// <summary>
        /// Sound sources created per Init call; GetSoundSource adds more when all are busy.
        /// </summary>
        private int _audioSourceCount = 5;
        /// <summary>
        /// Looping music sources created per Init call.
        /// </summary>
        private int _audioBgmCount = 1;

        /// <summary>
        /// Stored volumes reapplied to a source each time it is picked for playback.
        /// </summary>
        private float _volumeBgm = 1;
        private float _volumeSound = 1;
        private AudioManager()
        {
            _audioClipDic = new Dictionary<string, AudioClip>();
            _audioSourceList = new List<AudioSource>();
            _audioBgmList = new List<AudioSource>();
        }

        public void Init(params string[] clipNames)
        {
            // The host is created once, but the pool loops below run on every call, so a second
            // Init adds five more sound sources and one more music source.
            if (_host == null)
            {
                _host = new GameObject("AudioManager");
                _host.AddComponent<AudioListener>();
            }
            for (int i = 0; i < _audioSourceCount; i++)
            {
                AudioSource audioSource = SpawnAudioSource();
                _audioSourceList.Add(audioSource);
            }
            for (int i = 0; i < _audioBgmCount; i++)
            {
                AudioSource audioSource = SpawnAudioSource();
                audioSource.loop = true;
                _audioBgmList.Add(audioSource);
            }
            if (null != clipNames)
            {
                InitClip(clipNames);
            }
        }

        public void InitClip(string[] clipNames)
        {
            foreach (var clipName in clipNames)
            {
                // Clips load from a GameMuice folder under Resources; for a duplicate name the
                // first loaded clip stays cached.
                AudioClip clip = Resources.Load<AudioClip>(string.Format("GameMuice/{0}", clipName));
                if (!_audioClipDic.ContainsKey(clipName))
                {
                    _audioClipDic.Add(clipName, clip);
                }
            }
        }

        public void PlayBgm(string name)
        {
            AudioSource source = GetBgmSource();
            // Skips the cache lookup when the source already holds a clip with a matching asset
            // name; Play restarts it either way.
            if (source.clip == null || source.clip.name != name)
            {
                source.clip = GetAudioClip(name);
            }
            source.Play();
        }

        public void PlaySound(string name, bool isReuse = true)
        {
            AudioSource source = GetSoundSource(name);
            // With isReuse false the clip is reassigned even when it already matches.
            if (isReuse)
            {
                if (source.clip == null || source.clip.name != name)
                {
                    source.clip = GetAudioClip(name);
                }
            }
            else
            {
                source.clip = GetAudioClip(name);
            }
            source.Play();
        }

        private AudioSource SpawnAudioSource()
        {
            AudioSource audioSource = _host.AddComponent<AudioSource>();
            audioSource.playOnAwake = false;
            return audioSource;
        }

        private AudioSource GetBgmSource()
        {
            AudioSource source = null;
            for (int i = 0; i < _audioBgmList.Count; i++)
            {
                if (!_audioBgmList[i].isPlaying)
                {
                    source = _audioBgmList[i];
                    break;
                }
            }
            // When every BGM source is busy, the first one takes the new music, so one track plays.
            if (source == null)
            {
                source = _audioBgmList[0];
            }
            source.volume = _volumeBgm;
            return source;
        }

        private AudioSource GetBgmSource(string name)
        {
            for (int i = 0; i < _audioBgmList.Count; i++)
            {
                AudioClip clip = _audioBgmList[i].clip;
                if (clip != null && clip.name == name)
                {
                    return _audioBgmList[i];
                }
            }
            return SpawnAudioSource();
        }

        private AudioSource GetSoundSource(string name)
        {
            AudioSource source = null;
            for (int i = 0; i < _audioSourceList.Count; i++)
            {
                if (!_audioSourceList[i].isPlaying)
                {
                    source = _audioSourceList[i];
                    break;
                }
            }
            // Every sound source is busy, so the pool grows by one: after a single Init, a sixth
            // overlapping sound adds a source that stays in the pool.
            if (source == null)
            {
                source = SpawnAudioSource();
                _audioSourceList.Add(source);
            }
            source.volume = _volumeSound;
            return source;
        }

        private AudioClip GetAudioClip(string name)
        {
            if (_audioClipDic.ContainsKey(name))
            {
                return _audioClipDic[name];
            }
            // Unknown names are logged and answered with a new one-sample, one-channel placeholder
            // clip instead of a failed dictionary lookup.
            Debug.LogError("GetAudioClip name is null" + name);
            return AudioClip.Create(string.Empty, 1, 1, 1, false);
        }

        public void StopAllAudio()
        {
            for (int i = 0; i < _audioBgmList.Count; i++)
            {
                // Only mutes: sources keep playing and the stored volumes are untouched, so the
                // next source picked for playback gets its pool volume back.
                _audioBgmList[i].volume = 0;
            }
            for (int i = 0; i < _audioSourceList.Count; i++)
            {
                _audioSourceList[i].volume = 0;
            }
        }

        public void SetAllVolume(float bgm, float sound)
        {
            _volumeBgm = bgm;
            _volumeSound = sound;
            for (int i = 0; i < _audioBgmList.Count; i++)
            {
                _audioBgmList[i].volume = bgm;
            }
            for (int i = 0; i < _audioSourceList.Count; i++)
            {
                _audioSourceList[i].volume = sound;
            }
        }
    }
}
