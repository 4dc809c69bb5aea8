// Stand-in for the tweening package (namespaces Holoville.HOTween and Holoville.HOTween.Core): a
// working replacement written from its callers. Tweens move a float or Vector3 field or property of
// their target over scaled time, frame by frame, driven by a behaviour on the engine stand-in.
using System;
using System.Collections.Generic;
using System.Reflection;
using Holoville.HOTween.Core;
using UnityEngine;

namespace Holoville.HOTween.Core
{
	public class TweenDelegate
	{
		public delegate void TweenCallback();
	}
}

namespace Holoville.HOTween
{
	/// <summary>
	/// Only four ease types exist here; HOTween itself offers many more.
	/// </summary>
	public enum EaseType { EaseOutQuint, EaseInOutQuad, EaseOutQuad, EaseInQuad }

	public enum CallbackType { OnComplete }

	public class TweenParms
	{
		internal string property;
		internal object endValue;
		internal EaseType ease = EaseType.EaseOutQuad;
		internal float delay;
		internal TweenDelegate.TweenCallback onStart;

		public TweenParms Prop(string propName, object endValue) { property = propName; this.endValue = endValue; return this; }
		public TweenParms Ease(EaseType easeType) { ease = easeType; return this; }
		public TweenParms Delay(float delay) { this.delay = delay; return this; }
		public TweenParms OnStart(TweenDelegate.TweenCallback function) { onStart = function; return this; }
	}

	public class Tweener
	{
		public EaseType easeType;
		internal object target;
		internal string property;
		internal float duration;
		readonly object endValue;
		readonly float delay;
		readonly TweenDelegate.TweenCallback onStart;
		TweenDelegate.TweenCallback onComplete;
		object startValue;
		float elapsed;
		internal bool started;

		internal Tweener(object target, float duration, TweenParms parms)
		{
			this.target = target;
			this.duration = duration;
			property = parms.property;
			endValue = parms.endValue;
			easeType = parms.ease;
			delay = parms.delay;
			onStart = parms.onStart;
		}

		/// <summary>
		/// The callback type is ignored and the callback always becomes the completion callback,
		/// whereas HOTween keeps a separate callback for each CallbackType.
		/// </summary>
		public void ApplyCallback(CallbackType callbackType, TweenDelegate.TweenCallback callback) { onComplete = callback; }

		object Value
		{
			get
			{
				PropertyInfo p = target.GetType().GetProperty(property);
				return p != null ? p.GetValue(target, null) : target.GetType().GetField(property).GetValue(target);
			}
			set
			{
				PropertyInfo p = target.GetType().GetProperty(property);
				if (p != null) p.SetValue(target, value, null);
				else target.GetType().GetField(property).SetValue(target, value);
			}
		}

		/// <summary>True once the tween is over.</summary>
		internal bool Step(float dt, TweenRunner runner)
		{
			UnityEngine.Object unityTarget = target as UnityEngine.Object;
			if ((object)unityTarget != null && unityTarget == null) return true;
			elapsed += dt;
			if (elapsed < delay) return false;
			if (!started) {
				started = true;
				startValue = Value;
				if (runner.overwrite) runner.tweens.RemoveAll(t => t != this && t.started && t.target == target && t.property == property);
				if (onStart != null) onStart();
			}
			float t = duration > 0 ? Math.Min(1f, (elapsed - delay) / duration) : 1f;
			float e = Ease(easeType, t);
			if (startValue is Vector3) {
				Vector3 a = (Vector3)startValue, b = (Vector3)endValue;
				Value = a + (b - a) * e;
			} else {
				float a = Convert.ToSingle(startValue), b = Convert.ToSingle(endValue);
				Value = a + (b - a) * e;
			}
			if (t < 1f) return false;
			if (onComplete != null) onComplete();
			return true;
		}

		static float Ease(EaseType type, float t)
		{
			switch (type) {
			case EaseType.EaseOutQuint: return 1f - (float)Math.Pow(1f - t, 5);
			case EaseType.EaseInOutQuad: return t < 0.5f ? 2f * t * t : 1f - (float)Math.Pow(-2f * t + 2f, 2) / 2f;
			case EaseType.EaseInQuad: return t * t;
			default: return 1f - (1f - t) * (1f - t);
			}
		}
	}

	/// <summary>Runs the tweens each frame over scaled time.</summary>
	internal class TweenRunner : MonoBehaviour
	{
		internal readonly List<Tweener> tweens = new List<Tweener>();
		internal bool overwrite;

		void Update()
		{
			foreach (Tweener t in tweens.ToArray())
				if (tweens.Contains(t) && t.Step(Time.deltaTime, this)) tweens.Remove(t);
		}
	}

	public static class HOTween
	{
		static TweenRunner runner;

		static TweenRunner Runner
		{
			get
			{
				if (runner == null) {
					GameObject go = new GameObject("HOTween");
					UnityEngine.Object.DontDestroyOnLoad(go);
					runner = go.AddComponent<TweenRunner>();
				}
				return runner;
			}
		}

		public static void Init() { TweenRunner r = Runner; }
		/// <summary>A new tween of the same property on the same target replaces the running one as it starts.</summary>
		public static void EnableOverwriteManager(bool enable) { Runner.overwrite = enable; }

		public static Tweener To(object target, float duration, string propName, object endValue)
		{
			return To(target, duration, new TweenParms().Prop(propName, endValue));
		}
		public static Tweener To(object target, float duration, TweenParms parms)
		{
			Tweener tween = new Tweener(target, duration, parms);
			Runner.tweens.Add(tween);
			return tween;
		}
		public static int Kill(object target)
		{
			return Runner.tweens.RemoveAll(t => t.target == target);
		}
	}
}
