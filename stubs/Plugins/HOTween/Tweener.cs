// Stand-in for HOTween's Tweener and its base: moves the target's named members from their values at start to the end values, honouring Ease and Delay, then calls OnStepComplete and OnComplete.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
    public abstract class ABSTweenComponent
    {
        internal bool killed;
        internal float elapsed;

        internal abstract float FullDuration { get; }
        /// <summary>Moves to the given time since the tween began; true once it is over.</summary>
        internal abstract bool Goto(float time);

        internal bool Advance(float deltaTime)
        {
            elapsed += deltaTime;
            return Goto(elapsed) || killed;
        }

        public void Kill()
        {
            killed = true;
            HOTween.Remove(this);
        }
    }

    public class Tweener : ABSTweenComponent
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        readonly object _target;
        internal object Target { get { return _target; } }
        readonly float _duration, _shakeAmplitude, _shakePeriod;
        readonly TweenParms _parms;
        readonly List<object[]> _props = new List<object[]>(); // member, start, end
        bool _started, _completed;

        internal Tweener(object target, float duration, TweenParms parms, float shakeAmplitude, float shakePeriod)
        {
            _target = target;
            _duration = duration;
            _parms = parms ?? new TweenParms();
            _shakeAmplitude = shakeAmplitude;
            _shakePeriod = shakePeriod;
        }

        internal override float FullDuration { get { return _parms.delay + _duration; } }

        internal override bool Goto(float time)
        {
            if (killed || _completed) return true;
            UnityEngine.Object unityTarget = _target as UnityEngine.Object;
            if (_target == null || (unityTarget is object && unityTarget == null)) { killed = true; return true; }
            float t = time - _parms.delay;
            if (t < 0f) return false;
            if (!_started) Start();
            float position = _duration <= 0f ? 1f : Math.Min(1f, t / _duration);
            float factor = _shakePeriod > 0f
                ? (position >= 1f ? 0f : _shakeAmplitude * (float)Math.Sin(2 * Math.PI * t / _shakePeriod) * (1f - position))
                : Easing.Apply(_parms.ease, position);
            foreach (object[] p in _props) SetValue((MemberInfo)p[0], Interpolate(p[1], p[2], factor));
            if (position < 1f) return false;
            _completed = true;
            // Both callbacks fire once at the end because this stub has no loops; HOTween calls
            // OnStepComplete after each loop cycle.
            if (_parms.onStepComplete != null) _parms.onStepComplete();
            if (_parms.onComplete != null) _parms.onComplete();
            return true;
        }

        void Start()
        {
            _started = true;
            foreach (TweenParms.PropParm prop in _parms.props)
            {
                MemberInfo member = (MemberInfo)_target.GetType().GetProperty(prop.name, Flags) ?? _target.GetType().GetField(prop.name, Flags);
                if (member == null) { UnityEngine.Debug.LogWarning("HOTween: " + _target.GetType().Name + " has no member " + prop.name); continue; }
                object start = GetValue(member);
                object end = prop.value is IConvertible && start is IConvertible ? Convert.ChangeType(prop.value, start.GetType()) : prop.value;
                if (prop.isRelative || _shakePeriod > 0f) end = Interpolate(start, end, 1f, true);
                _props.Add(new object[] { member, start, end });
            }
        }

        object GetValue(MemberInfo m) { return m is PropertyInfo p ? p.GetValue(_target) : ((FieldInfo)m).GetValue(_target); }

        void SetValue(MemberInfo m, object value)
        {
            if (m is PropertyInfo p) p.SetValue(_target, value); else ((FieldInfo)m).SetValue(_target, value);
        }

        /// <summary>a + (b - a) * t, or a + b * t when add is true.</summary>
        static object Interpolate(object a, object b, float t, bool add = false)
        {
            float[] x = Components(a), y = Components(b);
            float[] r = new float[x.Length];
            for (int i = 0; i < x.Length; i++) r[i] = x[i] + (add ? y[i] : y[i] - x[i]) * t;
            if (a is Vector3) return new Vector3(r[0], r[1], r[2]);
            if (a is Vector2) return new Vector2(r[0], r[1]);
            if (a is Color) return new Color(r[0], r[1], r[2], r[3]);
            if (a is int) return (int)Math.Round(r[0]);
            return Convert.ChangeType(r[0], a.GetType());
        }

        static float[] Components(object v)
        {
            if (v is Vector3 v3) return new[] { v3.x, v3.y, v3.z };
            if (v is Vector2 v2) return new[] { v2.x, v2.y };
            if (v is Color c) return new[] { c.r, c.g, c.b, c.a };
            return new[] { Convert.ToSingle(v) };
        }
    }
}
