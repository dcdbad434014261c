/*
 * Loads every AudioClip under the Resources "audio" folder into a dictionary keyed by clip name.
 * It plays them through three AudioSource components on the same GameObject: the first loops
 * background music, and the second and third play one-shot effects independently, so two effects
 * can overlap. Awake must run before any play call, because it fills the dictionary and assigns
 * the sources. PlayBGaudio crossfades through a coroutine, while PlayBGaudioQuick switches clips
 * at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class AudioManager : MonoBehaviour
{
    private Dictionary<string, AudioClip> _soundDictionary;

    private AudioSource[] audioSources;
    AudioSource bgAudioSource;  //循环播放的音轨
    AudioSource audioSourceEffect; //单次播放的音效(通用)
    AudioSource audioSourceEffect2; //单次播放的音效(全双工时)

    private AudioManager() { }

    /// <summary>
    /// Needs at least three AudioSource components, in the order music, effect, second effect. Two
    /// clips with the same name make Dictionary.Add throw.
    /// </summary>
    void Awake()
    {
        _soundDictionary = new Dictionary<string, AudioClip>();

        AudioClip[] clips = Resources.LoadAll<AudioClip>("audio");

        audioSources = GetComponents<AudioSource>();
        bgAudioSource = audioSources[0];
        bgAudioSource.loop = true;
        audioSourceEffect = audioSources[1];
        audioSourceEffect2 = audioSources[2];

        foreach (AudioClip clip in clips)
        {
            _soundDictionary.Add(clip.name, clip);
        }
    }

    /// <summary>
    /// Fades the current track to silence over 1.5 s, waits that long, then swaps the clip and
    /// fades back to volume 1. If the name is unknown, the source stays at volume 0.
    /// </summary>
    private IEnumerator internalPlayBGAudio(string audioName)
    {
        if (bgAudioSource.clip != null)
        {
            bgAudioSource.DOFade(0.0f, 1.5f);
            yield return new WaitForSeconds(1.5f);
        }

        if (_soundDictionary.ContainsKey(audioName))
        {
            bgAudioSource.clip = _soundDictionary[audioName];
            bgAudioSource.Play();

            bgAudioSource.DOFade(1.0f, 1.5f);
        }
    }

    public void PlayBGaudioQuick(string audioName)
    {
        if (_soundDictionary.ContainsKey(audioName))
        {
            bgAudioSource.clip = _soundDictionary[audioName];
            bgAudioSource.Play();
        }
    }

    public void PlayBGaudio(string audioName)
    {
        // Unlike the other play methods, this indexer throws KeyNotFoundException for an unknown
        // name. Asking for the track already assigned does nothing.
        if (_soundDictionary[audioName] != bgAudioSource.clip)
            StartCoroutine(internalPlayBGAudio(audioName));
    }

    public void StopBGAudio()
    {
        bgAudioSource.Stop();
    }

    public void ResumeBGAudio()
    {
        if (!bgAudioSource.isPlaying)
        {            
            bgAudioSource.Play();
        }
    }


    public void PlayAudioEffect(string audioEffectName)
    {
        // Replacing the clip cuts off any effect still playing on this source, while an effect on
        // the second source keeps playing.
        if (_soundDictionary.ContainsKey(audioEffectName))
        {
            audioSourceEffect.clip = _soundDictionary[audioEffectName];
            audioSourceEffect.Play();
        }
    }

    public void PlayAudioEffect2(string audioEffectName)
    {
        if (_soundDictionary.ContainsKey(audioEffectName))
        {
            audioSourceEffect2.clip = _soundDictionary[audioEffectName];
            audioSourceEffect2.Play();
        }
    }

    void OnApplicationQuit()
    {

    }
}
