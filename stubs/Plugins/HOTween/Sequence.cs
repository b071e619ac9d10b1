// Stand-in for HOTween's Sequence and SequenceParms: runs appended tweens and intervals one after another once played.
using System.Collections.Generic;

namespace Holoville.HOTween
{
    public class SequenceParms { }

    public class Sequence : ABSTweenComponent
    {
        readonly List<KeyValuePair<float, Tweener>> _items = new List<KeyValuePair<float, Tweener>>(); // start time, tween
        float _length;
        bool _completed;

        public Sequence() { }
        public Sequence(SequenceParms parms) { }

        internal override float FullDuration { get { return _length; } }

        /// <summary>Takes the tween out of HOTween's own running list; it now runs when the sequence reaches it.</summary>
        public void Append(Tweener tween)
        {
            HOTween.Remove(tween);
            _items.Add(new KeyValuePair<float, Tweener>(_length, tween));
            _length += tween.FullDuration;
        }

        public void AppendInterval(float duration) { _length += duration; }

        public void Play() { if (!_completed && !killed) HOTween.Add(this); }

        /// <summary>Jumps to the end: every tween takes its end values and its callbacks run.</summary>
        public void Complete()
        {
            if (_completed || killed) return;
            elapsed = _length;
            Goto(_length);
            HOTween.Remove(this);
        }

        internal override bool Goto(float time)
        {
            foreach (KeyValuePair<float, Tweener> item in _items)
                if (time >= item.Key) item.Value.Goto(time - item.Key);
            _completed = time >= _length;
            return _completed;
        }
    }
}
