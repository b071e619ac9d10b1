// Stand-in for SmoothMoves' BoneAnimation: plays its named clips as frames pass, holds the mesh colour and calls the registered user-trigger delegates; draws nothing.
using System.Collections.Generic;
using UnityEngine;

namespace SmoothMoves
{
    public delegate void UserTriggerDelegate(UserTriggerEvent triggerEvent);

    public class BoneAnimation : MonoBehaviour
    {
        public AnimationClipSM_Lite[] mAnimationClips = new AnimationClipSM_Lite[0];
        public Color mMeshColor = new Color(1f, 1f, 1f, 1f);

        UserTriggerDelegate _triggerDelegates;
        AnimationClipSM_Lite _clip;
        float _time;

        public bool isPlaying { get { return _clip != null; } }

        public bool IsPlaying(string name) { return _clip != null && _clip.animationName == name; }

        /// <summary>The clip at that index.</summary>
        public AnimationClipSM_Lite this[int index] { get { return mAnimationClips[index]; } }

        /// <summary>The named clip; a name not in mAnimationClips is added as a 1 s non-looping clip.</summary>
        public AnimationClipSM_Lite this[string name]
        {
            get
            {
                foreach (AnimationClipSM_Lite clip in mAnimationClips)
                    if (clip.animationName == name) return clip;
                AnimationClipSM_Lite added = new AnimationClipSM_Lite { animationName = name };
                List<AnimationClipSM_Lite> list = new List<AnimationClipSM_Lite>(mAnimationClips) { added };
                mAnimationClips = list.ToArray();
                return added;
            }
        }

        /// <summary>HOTween tweens the "color" of this component.</summary>
        public Color color { get { return mMeshColor; } set { SetMeshColor(value); } }

        public void SetMeshColor(Color color) { mMeshColor = color; }

        public bool Play() { return Play(mAnimationClips.Length > 0 ? mAnimationClips[0].animationName : string.Empty); }

        public bool Play(string name)
        {
            _clip = this[name];
            _time = 0f;
            return true;
        }

        public void Stop() { _clip = null; }

        public void RegisterUserTriggerDelegate(UserTriggerDelegate triggerDelegate) { _triggerDelegates += triggerDelegate; }

        void Update()
        {
            if (_clip == null) return;
            AnimationClipSM_Lite clip = _clip;
            float from = _time;
            _time += Time.deltaTime;
            foreach (UserTriggerEvent e in clip.userTriggers)
            {
                if (e.time < from || (e.time >= _time && _time < clip.length)) continue;
                if (_triggerDelegates != null) _triggerDelegates(e);
                if (_clip != clip) return;
            }
            if (_time < clip.length) return;
            if (clip.loop) _time -= clip.length;
            else _clip = null;
        }
    }

    /// <summary>A clip: its name, length in seconds, frame rate, whether it loops, and the user triggers it raises.</summary>
    [System.Serializable]
    public class AnimationClipSM_Lite
    {
        public string animationName;
        public float length = 1f;
        public float fps = 30f;
        public bool loop;
        public List<UserTriggerEvent> userTriggers = new List<UserTriggerEvent>();

        public string name { get { return animationName; } }
    }

    /// <summary>A user trigger raised when its clip's time reaches <c>time</c>.</summary>
    [System.Serializable]
    public class UserTriggerEvent
    {
        public string tag;
        public string animationName;
        public float time;
    }
}
