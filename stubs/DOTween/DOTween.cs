// Stand-in for DOTween (DG.Tweening): a small replacement. Tweens really run over game time: a hidden
// GameObject's component (DOTweenRunner) advances them each frame by Time.deltaTime, and OnComplete fires once
// when a tween has run its duration.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();
	public delegate float DOGetter();
	public delegate void DOSetter(float value);

	public abstract class Tween
	{
		internal float duration;
		internal float elapsed;
		internal bool started;
		internal bool complete;
		internal TweenCallback onComplete;

		public float Duration(bool includeLoops = true)
		{
			return duration;
		}

		// Places the tween at time t (0..duration) from its start.
		internal abstract void Goto(float t);

		// Advances a top-level tween; returns true once it has completed.
		internal bool Advance(float deltaTime)
		{
			if (complete)
				return true;
			elapsed += deltaTime;
			if (elapsed > duration)
				elapsed = duration;
			Goto(elapsed);
			if (elapsed < duration)
				return false;
			complete = true;
			if (onComplete != null)
				onComplete();
			return true;
		}
	}

	public class Tweener : Tween
	{
		readonly DOGetter getter;
		readonly DOSetter setter;
		float startValue;
		float endValue;

		internal Tweener(DOGetter getter, DOSetter setter, float endValue, float duration)
		{
			this.getter = getter;
			this.setter = setter;
			this.endValue = endValue;
			this.duration = duration;
		}

		// From(): the end value becomes the start, set at once; the tween goes back to the current value.
		internal void MakeFrom()
		{
			startValue = endValue;
			endValue = getter();
			started = true;
			setter(startValue);
		}

		internal override void Goto(float t)
		{
			if (!started)
			{
				started = true;
				startValue = getter();
			}
			float k = duration <= 0 ? 1f : t / duration;
			if (k > 1f)
				k = 1f;
			setter(startValue + (endValue - startValue) * k);
		}
	}

	public class Sequence : Tween
	{
		readonly List<KeyValuePair<float, Tween>> items = new List<KeyValuePair<float, Tween>>();
		float lastStart;

		internal void Insert(float at, Tween t)
		{
			DOTween.Detach(t);
			items.Add(new KeyValuePair<float, Tween>(at, t));
			lastStart = at;
			if (at + t.duration > duration)
				duration = at + t.duration;
		}

		internal float LastStart { get { return lastStart; } }

		internal override void Goto(float t)
		{
			foreach (var item in items)
			{
				if (t < item.Key)
					continue;
				float local = t - item.Key;
				Tween inner = item.Value;
				if (inner.complete)
					continue;
				inner.Goto(local > inner.duration ? inner.duration : local);
				if (local >= inner.duration)
				{
					inner.complete = true;
					if (inner.onComplete != null)
						inner.onComplete();
				}
			}
		}
	}

	public static class DOTween
	{
		static readonly List<Tween> active = new List<Tween>();
		static DOTweenRunner runner;

		public static Sequence Sequence()
		{
			var s = new Sequence();
			Add(s);
			return s;
		}

		internal static void Add(Tween t)
		{
			if (runner == null)
			{
				active.Clear();
				var go = new GameObject("[DOTween]");
				Object.DontDestroyOnLoad(go);
				runner = go.AddComponent<DOTweenRunner>();
			}
			active.Add(t);
		}

		internal static void Detach(Tween t)
		{
			active.Remove(t);
		}

		internal static void Update(float deltaTime)
		{
			foreach (Tween t in active.ToArray())
			{
				if (t.Advance(deltaTime))
					active.Remove(t);
			}
		}
	}

	/// <summary>The hidden component that advances the running tweens once per frame.</summary>
	public class DOTweenRunner : MonoBehaviour
	{
		void Update()
		{
			DOTween.Update(Time.deltaTime);
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
		{
			var t = new Tweener(() => target.alpha, v => target.alpha = v, endValue, duration);
			DOTween.Add(t);
			return t;
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onComplete = action;
			return t;
		}

		public static Tweener From(this Tweener t)
		{
			t.MakeFrom();
			return t;
		}

		public static Sequence Append(this Sequence s, Tween t)
		{
			s.Insert(s.Duration(), t);
			return s;
		}

		public static Sequence Join(this Sequence s, Tween t)
		{
			s.Insert(s.LastStart, t);
			return s;
		}
	}
}
