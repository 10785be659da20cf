/*
 * Plays the background music on one looping source and each effect clip on an AudioSource of its
 * own, created the first time that clip is played and reused afterwards. Awake publishes the
 * instance and reads the starting volumes from the settings model; the two setters change the
 * volumes while the game runs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AcientSoldier.Manager
{
    /// <summary>
    /// 声音：挂在第一个场景的AudioManager物体上，切换场景时保留；
    /// 音乐按配置中的bgmProportion播放，音效按effectProportion
    /// </summary>
    public class AudioManager : MonoBehaviour
    {
        public static AudioManager Instance { get; private set; }

        public AudioClip BGM;//背景音乐
        public AudioClip CLK1;//点击
        public AudioClip PRK;//事件过程
        public AudioClip ESK;//事件面板滑动

        private AudioSource bgmSource = null;
        private Dictionary<AudioClip, AudioSource> effectSources = new Dictionary<AudioClip, AudioSource>();
        private float effectVolume = 1f;

        void Awake()
        {
            // Instance points at the AudioManager that woke most recently.
            Instance = this;
            DontDestroyOnLoad(gameObject);
            End.UIModel settings = new End.UIModel();
            effectVolume = settings.getEffectSlider();
            bgmSource = gameObject.AddComponent<AudioSource>();
            bgmSource.clip = BGM;
            bgmSource.loop = true;
            bgmSource.volume = settings.getBgmSlider();
            bgmSource.Play();
        }

        /// <summary>
        /// 播放音效，每个音效有自己的音源，可以单独停止
        /// </summary>
        public void playAudio(AudioClip clip, bool loop)
        {
            // Sources are keyed by clip, so playing the same clip again restarts its source rather
            // than adding another.
            if (!effectSources.ContainsKey(clip))
            {
                effectSources[clip] = gameObject.AddComponent<AudioSource>();
                effectSources[clip].clip = clip;
            }
            // Volume and loop are set again on every call, so they follow the latest settings and
            // the caller's choice.
            effectSources[clip].volume = effectVolume;
            effectSources[clip].loop = loop;
            effectSources[clip].Play();
        }

        public void stopAudio(AudioClip clip)
        {
            if (effectSources.ContainsKey(clip)) effectSources[clip].Stop();
        }

        public void setBGMVolume(float volume)
        {
            bgmSource.volume = volume;
        }

        public void setSFXVolume(float volume)
        {
            effectVolume = volume;
            // Only sources made so far are updated here; a source made later picks up effectVolume
            // in playAudio.
            foreach (AudioSource source in effectSources.Values) source.volume = volume;
        }
    }
}
