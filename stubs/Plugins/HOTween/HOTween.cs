// Stand-in for HOTween's HOTween class: To/Shake start tweens that a hidden GameObject's Update advances by Time.deltaTime each frame.
using System.Collections.Generic;
using UnityEngine;

namespace Holoville.HOTween
{
    public static class HOTween
    {
        static readonly List<ABSTweenComponent> s_running = new List<ABSTweenComponent>();
        static HOTweenDriver s_driver;

        public static void Init() { EnsureDriver(); }
        public static void Init(bool permanentInstance, bool renameInstanceToCountTweens, bool allowOverwriteManager) { EnsureDriver(); }

        /// <summary>Tweens the named properties or fields of target to the values in parms over duration seconds, starting now.</summary>
        public static Tweener To(object target, float duration, TweenParms parms)
        {
            Tweener tweener = new Tweener(target, duration, parms, 0f, 0f);
            Add(tweener);
            return tweener;
        }

        /// <summary>Shakes each property about its start value towards start + the parms value, fading out over duration.</summary>
        public static Tweener Shake(object target, float duration, TweenParms parms, float amplitude, float period)
        {
            Tweener tweener = new Tweener(target, duration, parms, amplitude, period);
            Add(tweener);
            return tweener;
        }

        /// <summary>Kills every running tween of target and returns how many there were.</summary>
        public static int Kill(object target)
        {
            int count = 0;
            foreach (ABSTweenComponent tween in s_running.ToArray())
            {
                Tweener tweener = tween as Tweener;
                if (tweener == null || !ReferenceEquals(tweener.Target, target)) continue;
                tweener.Kill();
                count++;
            }
            return count;
        }

        /// <summary>Tweens start as they are created, so there is nothing paused to resume.</summary>
        public static void Play() { }

        internal static void Add(ABSTweenComponent tween)
        {
            EnsureDriver();
            if (!s_running.Contains(tween)) s_running.Add(tween);
        }

        internal static void Remove(ABSTweenComponent tween) { s_running.Remove(tween); }

        static void EnsureDriver()
        {
            if (s_driver != null) return;
            // A driver that was destroyed (the engine was reset) leaves nothing to finish.
            if (!ReferenceEquals(s_driver, null)) s_running.Clear();
            GameObject go = new GameObject("HOTween");
            go.hideFlags = HideFlags.HideInHierarchy;
            Object.DontDestroyOnLoad(go);
            s_driver = go.AddComponent<HOTweenDriver>();
        }

        internal static void Step(float deltaTime)
        {
            foreach (ABSTweenComponent tween in s_running.ToArray())
                if (!tween.killed && tween.Advance(deltaTime)) s_running.Remove(tween);
        }
    }

    /// <summary>The hidden component whose Update drives every running tween.</summary>
    internal class HOTweenDriver : MonoBehaviour
    {
        void Update() { HOTween.Step(Time.deltaTime); }
    }
}
