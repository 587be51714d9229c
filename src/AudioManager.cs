/*
 * Keeps one audio player alive across scenes, giving each configured Sound its own AudioSource and
 * starting the "BG" track in Start. Play and MPlay look a sound up by name and start it at
 * SettingWindows.volume scaled by a random factor. MStop finds a sound the same way and stops it.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using System;

public class AudioManager : MonoBehaviour {

    public static AudioManager instance;

    // Use this for initialization
    void Awake()
    {
        // A copy arriving with a later scene destroys itself, so only the first instance survives.
        if (instance != null) // case of other scenes
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }

        foreach (Sound s in sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;
            s.source.loop = s.loop;
        }
    }

    private void Start()
    {
        MPlay("BG");
    }

    public Sound[] sounds;

    public void Play(string sound)
    {
        // Array.Find returns the first sound with that name, so an earlier entry hides any later
        // entry with the same name.
        Sound s = Array.Find(sounds, item => item.name == sound);
        if (s == null)
        {
            Debug.LogWarning("Sound: " + sound + " not found!");
            return;
        }

        // The factor lies within 1 ± volumeVariance/2: with volume 0.8 and variance 0.1 the source
        // plays at between 0.76 and 0.84.
        s.source.volume = SettingWindows.volume * (1 + UnityEngine.Random.Range(-s.volumeVariance / 2f, s.volumeVariance / 2f));
        s.source.Play();
    }

    public void MPlay(string sound)
    {
        Sound s = Array.Find(sounds, item => item.name == sound);
        if (s == null)
        {
            Debug.LogWarning("Sound: " + sound + " not found!");
            return;
        }

        s.source.volume = SettingWindows.volume * (1 + UnityEngine.Random.Range(-s.volumeVariance / 2f, s.volumeVariance / 2f));
        s.source.Play();
    }

    public void MStop(string sound)
    {
        Sound s = Array.Find(sounds, item => item.name == sound);
        if (s == null)
        {
            Debug.LogWarning("Sound: " + sound + " not found!");
            return;
        }

        s.source.volume = SettingWindows.volume * (1 + UnityEngine.Random.Range(-s.volumeVariance / 2f, s.volumeVariance / 2f));
        s.source.Stop();
    }
}
