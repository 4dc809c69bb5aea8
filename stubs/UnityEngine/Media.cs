// Stand-in for the game engine (UnityEngine): rendering, sound and legacy animation, plain. They
// keep state; nothing is drawn and no sound is made. Movies are blank placeholders whose duration
// the host gives.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }

	public class MovieTexture : Texture
	{
		public float duration { get; private set; }
		public bool loop;
		public bool isPlaying { get; private set; }
		public MovieTexture(float duration) { this.duration = duration; }
		/// <summary>
		/// isPlaying stays true once set, and loop is never read. In Unity, a movie that does not
		/// loop stops playing when it reaches its end.
		/// </summary>
		public void Play() { isPlaying = true; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		internal Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		internal Material() { }
		internal Material(Material source)
		{
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
			offsets = new Dictionary<string, Vector2>(source.offsets);
		}
		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
	}

	public class Renderer : Component
	{
		Material[] shared = { new Material() };
		bool ownCopies;
		bool isEnabled = true;
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
		/// <summary>Reading materials gives this renderer its own copies.</summary>
		public Material[] materials
		{
			get
			{
				if (!ownCopies) {
					for (int i = 0; i < shared.Length; i++) shared[i] = new Material(shared[i]);
					ownCopies = true;
				}
				return shared;
			}
			set { shared = value; ownCopies = true; }
		}
		public Material material
		{
			get { return materials[0]; }
			set { materials = new Material[] { value }; }
		}
		internal override Component CloneFor(GameObject owner)
		{
			Renderer r = (Renderer)base.CloneFor(owner);
			r.shared = (Material[])shared.Clone();
			r.ownCopies = false;
			return r;
		}
	}
	public class MeshRenderer : Renderer { }
	public class TrailRenderer : Renderer { }

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector3[] normals = new Vector3[0];
		public Vector4[] tangents = new Vector4[0];
		public int[] triangles = new int[0];
		public Color[] colors = new Color[0];
		public Vector2[] uv = new Vector2[0];
		public void Clear()
		{
			vertices = new Vector3[0]; normals = new Vector3[0]; tangents = new Vector4[0];
			triangles = new int[0]; colors = new Color[0]; uv = new Vector2[0];
		}
		public void RecalculateBounds() { }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Camera : Behaviour
	{
		/// <summary>The enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
					foreach (Camera c in go.GetComponents<Camera>())
						if (c.enabled) return c;
				return null;
			}
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool isPlaying { get; private set; }
		internal float delay;
		internal List<AudioClip> oneShots = new List<AudioClip>();
		/// <summary>
		/// isPlaying is never cleared, because this stub neither tracks a clip's length nor offers
		/// Stop. In Unity it goes false when a clip that does not loop ends.
		/// </summary>
		public void Play() { isPlaying = true; delay = 0; }
		public void PlayDelayed(float delay) { isPlaying = true; this.delay = delay; }
		public void PlayOneShot(AudioClip clip) { oneShots.Add(clip); }
		internal override Component CloneFor(GameObject owner)
		{
			AudioSource a = (AudioSource)base.CloneFor(owner);
			a.oneShots = new List<AudioClip>();
			return a;
		}
	}

	public static class AudioListener
	{
		public static bool pause;
		public static float volume = 1f;
	}

	public enum WrapMode { Default = 0, Once = 1 }

	public class AnimationEvent
	{
		public float time;
		public string functionName;
		public AnimationState animationState { get; internal set; }
	}

	public class AnimationClip : Object
	{
		public float length;
		internal readonly List<AnimationEvent> events = new List<AnimationEvent>();
		public void AddEvent(AnimationEvent evt) { events.Add(evt); }
	}

	public class AnimationState
	{
		public string name { get; internal set; }
		public AnimationClip clip { get; internal set; }
		public float speed = 1f;
		public WrapMode wrapMode;
	}

	/// <summary>
	/// Legacy animation: a play runs for its clip's length and then stops. A clip's events call their
	/// functions by message; a time-0 event fires as a play starts, and a reverse play (speed below 0),
	/// which starts at time 0 and runs back round, hits it again at its end.
	/// </summary>
	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();
		AnimationState current;
		float elapsed;
		bool fresh;
		int plays;

		/// <summary>For the host, as the editor sets a model's clips.</summary>
		public void AddClip(AnimationClip clip, string newName)
		{
			states.Add(new AnimationState { name = newName, clip = clip });
		}
		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }
		public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }
		public bool isPlaying { get { return current != null; } }
		public bool Play(string animation)
		{
			current = this[animation];
			elapsed = 0;
			fresh = true;
			plays++;
			return current != null;
		}
		public void Stop() { current = null; plays++; }

		internal void Step(float dt)
		{
			if (current == null) return;
			AnimationState state = current;
			int play = plays;
			float before = elapsed;
			elapsed += dt * System.Math.Abs(state.speed);
			float length = state.clip.length;
			foreach (AnimationEvent e in state.clip.events.ToArray()) {
				float at = state.speed < 0 ? length - e.time : e.time;
				bool start = fresh && e.time == 0;
				if (start || (at > before && at <= elapsed)) {
					e.animationState = state;
					gameObject.SendMessage(e.functionName, e, SendMessageOptions.DontRequireReceiver);
					if (play != plays) return;
				}
			}
			fresh = false;
			if (elapsed >= length) current = null;
		}

		internal override Component CloneFor(GameObject owner)
		{
			Animation a = (Animation)base.CloneFor(owner);
			a.states = new List<AnimationState>();
			foreach (AnimationState s in states) a.states.Add(new AnimationState { name = s.name, clip = s.clip, speed = s.speed, wrapMode = s.wrapMode });
			a.current = null;
			return a;
		}
	}

	public static class Screen
	{
		/// <summary>Set by the host.</summary>
		public static int width = 960;
	}
}
