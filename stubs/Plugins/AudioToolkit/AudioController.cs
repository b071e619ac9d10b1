// Stand-in for ClockStone Audio Toolkit's AudioController, SingletonMonoBehaviour, AudioObject and AudioCategory: nothing is heard; the playing objects, their time and the category volumes are kept.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    static T s_instance;

    /// <summary>The instance in the scene, or a new one on its own GameObject.</summary>
    public static T Instance
    {
        get
        {
            if (s_instance == null) s_instance = FindObjectOfType<T>();
            if (s_instance == null) s_instance = new GameObject(typeof(T).Name).AddComponent<T>();
            return s_instance;
        }
    }
}

public class AudioController : SingletonMonoBehaviour<AudioController>
{
    /// <summary>What an audio ID plays: its category, length in seconds and whether it loops. An ID not listed plays for 1 s with no category.</summary>
    [Serializable]
    public class AudioItem
    {
        public string name;
        public string category;
        public float length = 1f;
        public bool loop;
    }

    public List<AudioItem> items = new List<AudioItem>();
    public List<AudioCategory> categories = new List<AudioCategory>();

    readonly List<AudioObject> _playing = new List<AudioObject>();
    AudioObject _music;

    public AudioCategory _GetCategory(string name)
    {
        AudioCategory category = categories.Find(c => c.Name == name);
        if (category == null) categories.Add(category = new AudioCategory { Name = name });
        return category;
    }

    public static AudioObject Play(string audioID) { return Play(audioID, 1f, 0f, 0f); }

    public static AudioObject Play(string audioID, float volume, float delay, float startTime)
    {
        AudioController controller = Instance;
        // An ID missing from items still gives an AudioObject here, playing for 1 s with no
        // category; the toolkit instead logs a warning and returns null for an audio ID it does
        // not know.
        AudioItem item = controller.items.Find(i => i.name == audioID) ?? new AudioItem();
        AudioObject audio = new AudioObject
        {
            audioID = audioID,
            volume = volume,
            category = item.category == null ? null : controller._GetCategory(item.category),
            length = item.length,
            loop = item.loop,
            time = startTime - delay,
        };
        controller._playing.Add(audio);
        return audio;
    }

    /// <summary>Stops the music started before and plays this one.</summary>
    public static AudioObject PlayMusic(string audioID)
    {
        if (Instance._music != null) Instance._music.Stop();
        return Instance._music = Play(audioID);
    }

    public static void Stop(string audioID)
    {
        foreach (AudioObject audio in GetPlayingAudioObjects(audioID, true)) audio.Stop();
    }

    public static void StopAll()
    {
        foreach (AudioObject audio in GetPlayingAudioObjects(true)) audio.Stop();
    }

    public static void PauseAll(float fadeOut)
    {
        foreach (AudioObject audio in GetPlayingAudioObjects(false)) audio.Pause(fadeOut);
    }

    public static void UnpauseAll(float fadeIn)
    {
        foreach (AudioObject audio in GetPlayingAudioObjects(true)) audio.Unpause(fadeIn);
    }

    public static AudioObject[] GetPlayingAudioObjects(bool includePausedAudio) { return GetPlayingAudioObjects(null, includePausedAudio); }

    public static AudioObject[] GetPlayingAudioObjects(string audioID, bool includePausedAudio)
    {
        Instance._playing.RemoveAll(a => a.stopped);
        return Instance._playing.FindAll(a => (audioID == null || a.audioID == audioID) && (includePausedAudio || !a.paused)).ToArray();
    }

    void Update()
    {
        foreach (AudioObject audio in _playing)
        {
            if (audio.paused || audio.stopped) continue;
            audio.time += Time.deltaTime;
            if (!audio.loop && audio.time >= audio.length) audio.stopped = true;
        }
        _playing.RemoveAll(a => a.stopped);
    }
}

public class AudioObject
{
    public string audioID;
    public AudioCategory category;
    public float volume = 1f;
    internal float time, length;
    internal bool loop, paused, stopped;

    public bool IsPlaying() { return !stopped && !paused; }
    public void Stop() { stopped = true; }
    /// <summary>
    /// The fade time is ignored: the object pauses at once, where the toolkit first fades it out
    /// over fadeOutTime seconds; Unpause likewise resumes at once, with no fade-in.
    /// </summary>
    public void Pause(float fadeOutTime) { paused = true; }
    public void Unpause(float fadeInTime) { paused = false; }
}

[Serializable]
public class AudioCategory
{
    public string Name;
    public float Volume = 1f;
}
