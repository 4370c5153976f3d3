// Stand-in for the DOTween tween library: only the members that the game calls. Tweens advance
// by Time.deltaTime in the engine's frame, read their start value when they start (after the
// delay), end exactly on the end value and then call OnComplete.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();
	public delegate void TweenCallback<in T>(T value);

	public enum Ease { Linear, OutBack, InOutExpo, OutBounce, InOutBounce, OutExpo }

	public class Tween
	{
		internal object target;
		internal float delay, duration, elapsed;
		/// <summary>
		/// A tween given no SetEase moves linearly in this stub, while DOTween's default ease is
		/// OutQuad.
		/// </summary>
		internal Ease ease;
		internal TweenCallback onComplete;
		internal bool started, killed;

		internal virtual void Begin() { }
		internal virtual void Apply(float t) { }

		/// <summary>
		/// Advances the tween; true once it has ended. A duration of 0 ends at the first step.
		/// </summary>
		internal bool Step(float dt)
		{
			if (!started)
			{
				delay -= dt;
				if (delay > 0)
					return false;
				dt = -delay;
				started = true;
				Begin();
			}
			elapsed += dt;
			float t = elapsed >= duration ? 1 : elapsed / duration;
			Apply(t);
			if (t < 1)
				return false;
			onComplete?.Invoke();
			return true;
		}
	}

	/// <summary>
	/// Tweens a value kept as a Vector3 (a float in its x).
	/// </summary>
	public class Tweener : Tween
	{
		internal System.Func<Vector3> getter;
		internal System.Action<Vector3> setter;
		internal Vector3 from, to;

		internal override void Begin()
		{
			if (getter != null)
				from = getter();
		}

		internal override void Apply(float t)
		{
			setter(t >= 1 ? to : from + (to - from) * DOTween.Evaluate(ease, t));
		}
	}

	public static class DOTween
	{
		static readonly List<Tween> tweens = new List<Tween>();
		static readonly List<Tween> added = new List<Tween>();

		internal static T Add<T>(T tween) where T : Tween
		{
			added.Add(tween);
			return tween;
		}

		internal static Tweener To(object target, System.Func<Vector3> getter, System.Action<Vector3> setter, Vector3 to, float duration)
		{
			return Add(new Tweener { target = target, getter = getter, setter = setter, to = to, duration = duration });
		}

		/// <summary>
		/// Kills the tween given and the tweens on the target given, without completing them.
		/// </summary>
		public static void Kill(object targetOrTween)
		{
			foreach (Tween tween in tweens.Concat(added))
				if (targetOrTween != null && (tween == targetOrTween || tween.target == targetOrTween))
					tween.killed = true;
		}

		public static void KillAll()
		{
			foreach (Tween tween in tweens.Concat(added))
				tween.killed = true;
		}

		/// <summary>
		/// Tweens made during this step start at the next one; a tween whose target was destroyed
		/// is killed.
		/// </summary>
		internal static void Step(float dt)
		{
			tweens.AddRange(added);
			added.Clear();
			foreach (Tween tween in tweens.ToArray())
				if (!tween.killed && ((tween.target is Object obj && obj == null) || tween.Step(dt)))
					tween.killed = true;
			tweens.RemoveAll(t => t.killed);
		}

		internal static void Reset()
		{
			tweens.Clear();
			added.Clear();
		}

		internal static float Evaluate(Ease ease, float t)
		{
			switch (ease)
			{
				case Ease.OutBack:
					t -= 1;
					return t * t * (2.70158f * t + 1.70158f) + 1;
				case Ease.InOutExpo:
					return t < 0.5f ? System.MathF.Pow(2, 20 * t - 10) / 2 : 1 - System.MathF.Pow(2, -20 * t + 10) / 2;
				case Ease.OutExpo:
					return 1 - System.MathF.Pow(2, -10 * t);
				case Ease.OutBounce:
					return Bounce(t);
				case Ease.InOutBounce:
					return t < 0.5f ? (1 - Bounce(1 - 2 * t)) / 2 : (1 + Bounce(2 * t - 1)) / 2;
				default:
					return t;
			}
		}

		static float Bounce(float t)
		{
			if (t < 1 / 2.75f)
				return 7.5625f * t * t;
			if (t < 2 / 2.75f)
				return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
			if (t < 2.5f / 2.75f)
				return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
			return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
		}
	}

	public static class DOVirtual
	{
		public static Tweener Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate)
		{
			Tweener tween = DOTween.To(null, null, v => onVirtualUpdate(v.x), new Vector3(to, 0, 0), duration);
			tween.from = new Vector3(from, 0, 0);
			return tween;
		}

		public static Tween DelayedCall(float delay, TweenCallback callback)
		{
			// The delay counts scaled time here, so a time scale of 0 holds the call back;
			// DOTween's DelayedCall ignores the time scale by default.
			return DOTween.Add(new Tween { delay = delay, onComplete = callback });
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
		{
			tween.onComplete = action;
			return tween;
		}

		public static T SetEase<T>(this T tween, Ease ease) where T : Tween
		{
			tween.ease = ease;
			return tween;
		}

		public static T SetDelay<T>(this T tween, float delay) where T : Tween
		{
			tween.delay = delay;
			return tween;
		}
	}

	public static class TweenExtensions
	{
		/// <summary>
		/// Does nothing on a null tween; the game only kills without completing.
		/// </summary>
		public static void Kill(this Tween tween, bool complete = false)
		{
			// The complete argument is ignored here: the tween just stops where it is and
			// OnComplete never runs, while DOTween with complete set to true jumps the tween to
			// its end and calls OnComplete.
			if (tween != null)
				tween.killed = true;
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOMove(this Transform t, Vector3 to, float duration)
		{
			return DOTween.To(t, () => t.position, v => t.position = v, to, duration);
		}

		public static Tweener DOMoveX(this Transform t, float to, float duration)
		{
			return DOTween.To(t, () => t.position, v => t.position = new Vector3(v.x, t.position.y, t.position.z), new Vector3(to, 0, 0), duration);
		}

		public static Tweener DOMoveY(this Transform t, float to, float duration)
		{
			return DOTween.To(t, () => t.position, v => t.position = new Vector3(t.position.x, v.y, t.position.z), new Vector3(0, to, 0), duration);
		}

		public static Tweener DOMoveZ(this Transform t, float to, float duration)
		{
			return DOTween.To(t, () => t.position, v => t.position = new Vector3(t.position.x, t.position.y, v.z), new Vector3(0, 0, to), duration);
		}

		public static Tweener DOLocalMoveX(this Transform t, float to, float duration)
		{
			return DOTween.To(t, () => t.localPosition, v => t.localPosition = new Vector3(v.x, t.localPosition.y, t.localPosition.z), new Vector3(to, 0, 0), duration);
		}

		public static Tweener DOLocalMoveY(this Transform t, float to, float duration)
		{
			return DOTween.To(t, () => t.localPosition, v => t.localPosition = new Vector3(t.localPosition.x, v.y, t.localPosition.z), new Vector3(0, to, 0), duration);
		}

		public static Tweener DOScale(this Transform t, Vector3 to, float duration)
		{
			return DOTween.To(t, () => t.localScale, v => t.localScale = v, to, duration);
		}

		public static Tweener DORotate(this Transform t, Vector3 to, float duration)
		{
			return DOTween.To(t, () => t.eulerAngles, v => t.eulerAngles = v, to, duration);
		}

		public static Tweener DOOrthoSize(this Camera camera, float to, float duration)
		{
			return DOTween.To(camera, () => new Vector3(camera.orthographicSize, 0, 0), v => camera.orthographicSize = v.x, new Vector3(to, 0, 0), duration);
		}
	}
}
