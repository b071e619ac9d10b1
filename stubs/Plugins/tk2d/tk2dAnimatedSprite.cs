// Stand-in for 2D Toolkit's tk2dAnimatedSprite: plays named clips as frames pass and calls animationCompleteDelegate when a non-looping clip ends; draws nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dAnimatedSprite : tk2dSprite
{
    public delegate void AnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId);

    /// <summary>A clip lasts frameCount / fps seconds. A clip not in the list plays as a 1 s non-looping clip.</summary>
    [Serializable]
    public class Clip
    {
        public string name;
        public int frameCount = 1;
        public float fps = 1f;
        public bool loop;
    }

    public List<Clip> clips = new List<Clip>();
    /// <summary>The clip Play() starts.</summary>
    public int clipId;
    public AnimationCompleteDelegate animationCompleteDelegate;

    int _current = -1;
    float _time;
    bool _playing;

    public bool Playing { get { return _playing; } }

    public bool IsPlaying(string name) { return _playing && clips[_current].name == name; }

    public int GetClipIdByName(string name) { return clips.FindIndex(c => c.name == name); }

    public void Play() { Play(clipId >= 0 && clipId < clips.Count ? clips[clipId].name : string.Empty); }

    public void Play(string name) { Play(name, 0f); }

    /// <summary>Starts the named clip clipStartTime seconds in.</summary>
    public void Play(string name, float clipStartTime)
    {
        int id = GetClipIdByName(name);
        if (id < 0) { clips.Add(new Clip { name = name }); id = clips.Count - 1; }
        _current = id;
        _time = clipStartTime;
        _playing = true;
    }

    public void Stop() { _playing = false; }

    public void SetFrame(int frame)
    {
        if (_current >= 0) _time = frame / clips[_current].fps;
    }

    void Update()
    {
        if (!_playing) return;
        Clip clip = clips[_current];
        _time += Time.deltaTime;
        if (clip.loop || _time < clip.frameCount / clip.fps) return;
        _playing = false;
        if (animationCompleteDelegate != null) animationCompleteDelegate(this, _current);
    }
}
