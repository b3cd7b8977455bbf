// Stand-in for the HOTween tween library: the members the game calls. Each frame of the engine
// loop sets the named property by reflection between its start and end value.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
    public enum EaseType
    {
        Linear,
        EaseInCubic,
        EaseInOutCubic,
    }

    public class TweenParms
    {
        internal readonly List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
        internal EaseType ease;

        public TweenParms Prop(string _name, object _end)
        {
            props.Add(new KeyValuePair<string, object>(_name, _end));
            return this;
        }

        public TweenParms Ease(EaseType _ease)
        {
            ease = _ease;
            return this;
        }
    }

    public class Tweener
    {
        internal object target;
        internal float duration;
        internal TweenParms parms;
        private Accessor[] members;
        private object[] from;

        /// <summary>Sets every property at time _elapsed from the tween's start; start values are taken on the first call.</summary>
        internal void Apply(float _elapsed)
        {
            if (from == null)
            {
                members = parms.props.Select(p => Member(p.Key)).ToArray();
                from = members.Select(m => m.GetValue(target)).ToArray();
            }

            float t = duration <= 0f ? 1f : Math.Min(1f, _elapsed / duration);
            switch (parms.ease)
            {
                case EaseType.EaseInCubic: t = t * t * t; break;
                case EaseType.EaseInOutCubic: t = t < 0.5f ? 4f * t * t * t : 1f - (float)Math.Pow(-2f * t + 2f, 3) / 2f; break;
            }

            for (int i = 0; i < from.Length; ++i)
                members[i].SetValue(target, Lerp(from[i], parms.props[i].Value, t));
        }

        private static object Lerp(object _from, object _to, float t)
        {
            if (_to is Color)
            {
                Color a = (Color)_from, b = (Color)_to;
                return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
            }
            // Only Color and Vector3 values are eased here; HOTween also tweens floats and other
            // value types.
            Vector3 v = (Vector3)_from;
            return v + ((Vector3)_to - v) * t;
        }

        private Accessor Member(string _name)
        {
            PropertyInfo t_property = target.GetType().GetProperty(_name);
            if (t_property != null)
                return new Accessor { get = t_property.GetValue, set = t_property.SetValue };
            FieldInfo t_field = target.GetType().GetField(_name);
            return new Accessor { get = t_field.GetValue, set = t_field.SetValue };
        }

        private class Accessor
        {
            public Func<object, object> get;
            public Action<object, object> set;

            public object GetValue(object _target) { return get(_target); }
            public void SetValue(object _target, object _value) { set(_target, _value); }
        }
    }

    public static class HOTween
    {
        private static readonly List<Sequence> playing = new List<Sequence>();

        public static Tweener To(object _target, float _duration, TweenParms _parms)
        {
            // Only builds the tween, which moves only once inserted in a playing Sequence, unlike
            // HOTween, where To starts the tween at once.
            return new Tweener { target = _target, duration = _duration, parms = _parms };
        }

        internal static void Play(Sequence _sequence) { playing.Add(_sequence); }

        /// <summary>Advances every playing sequence by one frame; called by the engine loop.</summary>
        public static void Update(float _deltaTime)
        {
            foreach (Sequence t_sequence in playing.ToArray())
            {
                if (t_sequence.Advance(_deltaTime))
                {
                    playing.Remove(t_sequence);
                    if (t_sequence.parms.onComplete != null)
                        t_sequence.parms.onComplete();
                }
            }
        }
    }

    public class SequenceParms
    {
        internal Action onStart;
        internal Action onComplete;

        public SequenceParms OnStart(Action _action)
        {
            onStart = _action;
            return this;
        }

        public SequenceParms OnComplete(Action _action)
        {
            onComplete = _action;
            return this;
        }
    }

    public class Sequence
    {
        internal readonly SequenceParms parms;
        private readonly List<KeyValuePair<float, Tweener>> tweens = new List<KeyValuePair<float, Tweener>>();
        private float elapsed = -1f;

        public Sequence(SequenceParms _parms) { parms = _parms; }

        public void Insert(float _time, Tweener _tween) { tweens.Add(new KeyValuePair<float, Tweener>(_time, _tween)); }

        public void Play() { HOTween.Play(this); }

        /// <summary>Returns true once the last tween has ended.</summary>
        internal bool Advance(float _deltaTime)
        {
            if (elapsed < 0f)
            {
                elapsed = 0f;
                if (parms.onStart != null)
                    parms.onStart();
            }
            else
                elapsed += _deltaTime;

            foreach (KeyValuePair<float, Tweener> t_tween in tweens)
                if (elapsed >= t_tween.Key)
                    t_tween.Value.Apply(elapsed - t_tween.Key);

            return tweens.All(t => elapsed >= t.Key + t.Value.duration);
        }
    }
}
