// Stand-in for the DOTween add-on (DG.Tweening): tweens that run frame by frame on the engine stand-in.
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening.Core;

namespace DG.Tweening.Core
{
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
	/// <summary>
	/// Only these members exist here; DOTween's Ease has the full set of curves, its LoopType adds
	/// Incremental, and its UpdateType adds Late, Fixed and Manual.
	/// </summary>
	public enum Ease { Unset, Linear }
	public enum LoopType { Restart, Yoyo }
	public enum UpdateType { Normal }
	public delegate void TweenCallback();

	public static class DOTween
	{
		class Runner : MonoBehaviour
		{
			void Update()
			{
				foreach (Tweener t in tweens.ToArray()) {
					// Tweens of a destroyed target die with it.
					if (t.target is Object o && !o) tweens.Remove(t);
					else t.Step(t.independent ? Time.unscaledDeltaTime : Time.deltaTime);
				}
			}
		}

		static readonly List<Tweener> tweens = new List<Tweener>();
		static Runner runner;

		static DOTween() { Engine.Resetting += tweens.Clear; }

		internal static void Add(Tweener t)
		{
			if (!runner) runner = new GameObject("[DOTween]").AddComponent<Runner>();
			tweens.Add(t);
		}

		internal static void Remove(Tweener t) { tweens.Remove(t); }

		internal static void Rewind(object target)
		{
			foreach (Tweener t in tweens.ToArray()) if (t.target == target) t.Rewind();
		}

		public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
		{
			return new Tweener(null, () => new Vector3(getter(), 0, 0), v => setter(Mathf.RoundToInt(v.x)), new Vector3(endValue, 0, 0), duration);
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
		{
			return new Tweener(t, () => t.position, v => t.position = v, endValue, duration) { snapping = snapping };
		}

		public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
		{
			return new Tweener(t, () => t.localPosition, v => t.localPosition = v, endValue, duration) { snapping = snapping };
		}

		public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
		{
			return new Tweener(t, () => t.localScale, v => t.localScale = v, endValue, duration);
		}

		// Shakes vibrato times around the start scale, rebounds scaled by elasticity, dying out to the start.
		public static Tweener DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
		{
			return new Tweener(t, () => t.localScale, v => t.localScale = v, Vector3.zero, duration) { relative = true, offset = p => {
				float s = Mathf.Sin(p * Mathf.PI * vibrato) * (1 - p);
				return punch * (s < 0 ? s * elasticity : s);
			} };
		}

		// Puts every tween of that target back to its start, paused.
		public static void DORewind(this Component target, bool includeDelay = true)
		{
			// includeDelay is ignored here and the delay always starts over; in DOTween, false
			// leaves the delay skipped, and DORewind returns how many tweens it rewound.
			DOTween.Rewind(target);
		}
	}

	// Every ease runs linear here.
	public class Tweener
	{
		internal object target;
		internal bool independent, snapping, relative;
		internal System.Func<float, Vector3> offset;
		System.Func<Vector3> getter;
		System.Action<Vector3> setter;
		Vector3 start, end;
		float duration, delay, waited, position;
		int loops = 1, done;
		LoopType loopType;
		bool from, fromRelative, speedBased, autoKill = true, captured, started, complete, playing = true;
		TweenCallback onStart, onUpdate, onComplete;

		internal Tweener(object target, System.Func<Vector3> getter, System.Action<Vector3> setter, Vector3 end, float duration)
		{
			this.target = target; this.getter = getter; this.setter = setter; this.end = end; this.duration = duration;
			DOTween.Add(this);
		}

		public Tweener SetSpeedBased() { speedBased = true; return this; }
		public Tweener SetRelative(bool isRelative) { relative = isRelative; return this; }
		/// <summary>
		/// The id is dropped here; DOTween stores it so tweens can be found and controlled by id.
		/// </summary>
		public Tweener SetId(string id) { return this; }
		public Tweener SetDelay(float delay) { this.delay = delay; return this; }
		public Tweener SetEase(Ease ease) { return this; }
		public Tweener SetLoops(int loops, LoopType loopType) { this.loops = loops; this.loopType = loopType; return this; }
		public Tweener SetAutoKill(bool autoKill) { this.autoKill = autoKill; return this; }
		/// <summary>
		/// Ignored here; DOTween uses it to decide whether a killed tween is pooled for reuse.
		/// </summary>
		public Tweener SetRecyclable(bool recyclable) { return this; }
		public Tweener SetUpdate(UpdateType updateType, bool isIndependentUpdate) { independent = isIndependentUpdate; return this; }
		public Tweener From(bool isRelative) { from = true; fromRelative = isRelative; return this; }
		public Tweener OnStart(TweenCallback action) { onStart = action; return this; }
		public Tweener OnUpdate(TweenCallback action) { onUpdate = action; return this; }
		public Tweener OnComplete(TweenCallback action) { onComplete = action; return this; }
		public void Play() { playing = true; }
		public void Pause() { playing = false; }
		public void Kill() { DOTween.Remove(this); }

		internal void Restart() { Rewind(); playing = true; }

		internal void Rewind()
		{
			waited = position = 0;
			done = 0;
			started = complete = playing = false;
			if (captured) Apply(0, 0);
		}

		internal void Step(float dt)
		{
			if (!playing || complete) return;
			if (waited < delay) {
				waited += dt;
				if (waited < delay) return;
				dt = waited - delay;
			}
			if (!started) Startup();
			int total = loops < 0 ? int.MaxValue : System.Math.Max(loops, 1);
			position += dt;
			while (position >= duration && done < total) {
				done++;
				if (duration <= 0) break;
				if (done < total) position -= duration;
			}
			complete = done >= total;
			Apply(complete || duration <= 0 ? 1 : position / duration, complete ? total - 1 : done);
			if (onUpdate != null) onUpdate();
			if (!complete) return;
			if (autoKill) DOTween.Remove(this);
			if (onComplete != null) onComplete();
		}

		// Start and end are taken once, when the tween first starts; From swaps them, relative adds the end to the start.
		void Startup()
		{
			started = true;
			if (!captured) {
				captured = true;
				Vector3 a = getter(), b = relative || from && fromRelative ? a + end : end;
				start = from ? b : a;
				end = from ? a : b;
				if (speedBased) duration = duration > 0 ? (end - start).magnitude / duration : 0;
			}
			if (onStart != null) onStart();
		}

		void Apply(float p, int loop)
		{
			if (loopType == LoopType.Yoyo && loop % 2 == 1) p = 1 - p;
			Vector3 v = Vector3.LerpUnclamped(start, end, p) + (offset != null ? offset(p) : Vector3.zero);
			if (snapping) v = new Vector3(Mathf.RoundToInt(v.x), Mathf.RoundToInt(v.y), Mathf.RoundToInt(v.z));
			setter(v);
		}
	}
}
