using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 聲音管理：每個聲音名稱有自己的AudioSource
/// </summary>
public class MgrAudio : MonoBehaviour
{
    Dictionary<string, AudioSource> _audioSources = new Dictionary<string, AudioSource>();

    public void Play(string audioName, bool loop, float volume, float pitch)
    {
        AudioSource source = GetSource(audioName);
        source.loop = loop;
        source.volume = volume;
        source.pitch = pitch;
        source.Play();
    }

    public void Stop(string audioName)
    {
        GetSource(audioName).Stop();
    }

    /// <summary>
    /// 疊加播放一次，不打斷已在播放的同名聲音
    /// </summary>
    public void MultPlay(string audioName, float volume, float pitch)
    {
        AudioSource source = GetSource(audioName);
        source.pitch = pitch;
        source.PlayOneShot(source.clip, volume);
    }

    AudioSource GetSource(string audioName)
    {
        AudioSource source;
        if (!_audioSources.TryGetValue(audioName, out source))
        {
            source = gameObject.AddComponent<AudioSource>();
            source.clip = (AudioClip)Resources.Load(audioName, typeof(AudioClip));
            _audioSources[audioName] = source;
        }
        return source;
    }
}
