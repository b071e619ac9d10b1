// Stand-in for HOTween's TweenParms: the members to tween with their end values, and Ease, Delay, OnComplete and OnStepComplete.
using System.Collections.Generic;
using Holoville.HOTween.Core;

namespace Holoville.HOTween
{
    public class TweenParms
    {
        internal class PropParm { public string name; public object value; public bool isRelative; }

        internal readonly List<PropParm> props = new List<PropParm>();
        internal EaseType ease = EaseType.Linear;
        internal float delay;
        internal TweenDelegate.TweenCallback onComplete, onStepComplete;

        public TweenParms Prop(string propName, object endValue) { return Prop(propName, endValue, false); }

        public TweenParms Prop(string propName, object endValue, bool isRelative)
        {
            props.Add(new PropParm { name = propName, value = endValue, isRelative = isRelative });
            return this;
        }

        public TweenParms Ease(EaseType easeType) { ease = easeType; return this; }
        public TweenParms Delay(float delay) { this.delay = delay; return this; }
        public TweenParms OnComplete(TweenDelegate.TweenCallback function) { onComplete = function; return this; }
        public TweenParms OnStepComplete(TweenDelegate.TweenCallback function) { onStepComplete = function; return this; }
    }
}
