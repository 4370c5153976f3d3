// Stand-in for the engine's (Unity's) built-in components, assets and UI: only the members that
// the game and its host call. Nothing is drawn or heard; each keeps the state that would be.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture2D : Object
	{
		public int width, height;

		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public Bounds bounds { get; private set; }

		/// <summary>
		/// The bounds come from the rect at 100 pixels a unit.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { bounds = new Bounds { size = new Vector3(rect.width / 100, rect.height / 100, 0) } };
		}
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
		public int sortingOrder;
	}

	public class Collider2D : Behaviour
	{
		public virtual bool OverlapPoint(Vector2 point) { return false; }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;

		public override bool OverlapPoint(Vector2 point)
		{
			Vector2 center = transform.position;
			return Mathf.Abs(point.x - center.x) <= size.x / 2 && Mathf.Abs(point.y - center.y) <= size.y / 2;
		}
	}

	public static class Physics2D
	{
		/// <summary>
		/// Every enabled collider on an active object that holds the point.
		/// </summary>
		public static Collider2D[] OverlapPointAll(Vector2 point)
		{
			return Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled && c.OverlapPoint(point)).ToArray();
		}
	}

	/// <summary>
	/// An orthographic camera looking along z; the screen is Screen.width by Screen.height pixels.
	/// </summary>
	public class Camera : Behaviour
	{
		public static Camera main;
		public float orthographicSize = 5;

		void Awake()
		{
			if (main == null)
				main = this;
		}

		public Vector3 ScreenToWorldPoint(Vector3 screen)
		{
			float unit = 2 * orthographicSize / Screen.height;
			Vector3 eye = transform.position;
			return new Vector3(eye.x + (screen.x - Screen.width / 2f) * unit, eye.y + (screen.y - Screen.height / 2f) * unit, eye.z + screen.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			float unit = 2 * orthographicSize / Screen.height;
			Vector3 eye = transform.position;
			return new Vector3((world.x - eye.x) / unit + Screen.width / 2f, (world.y - eye.y) / unit + Screen.height / 2f, world.z - eye.z);
		}
	}

	/// <summary>
	/// Plays one clip: after length seconds of being enabled it calls onClipEnd once. Its integer
	/// parameters are kept for the host to show.
	/// </summary>
	public class Animator : Behaviour
	{
		public float length;
		public System.Action onClipEnd;
		public readonly SortedDictionary<string, int> parameters = new SortedDictionary<string, int>();
		float time;

		public void SetInteger(string name, int value) { parameters[name] = value; }

		void OnEnable() { time = 0; }

		void Update()
		{
			float before = time;
			time += Time.deltaTime;
			if (before < length && time >= length)
				onClipEnd?.Invoke();
		}
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	/// <summary>
	/// Keeps whether its clip plays; a clip that does not loop ends after its length in real time.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, mute;
		public bool isPlaying { get; private set; }
		bool paused, oneShot;
		float time;

		public void Play() { isPlaying = true; paused = false; time = 0; }
		public void Stop() { isPlaying = paused = false; }
		public void Pause() { paused = isPlaying || paused; isPlaying = false; }
		public void UnPause() { isPlaying = isPlaying || paused; paused = false; }

		void OnDisable() { Stop(); }

		void Update()
		{
			if (isPlaying && !loop && (time += Time.unscaledDeltaTime) >= clip.length)
			{
				Stop();
				if (oneShot)
					Destroy(gameObject);
			}
		}

		/// <summary>
		/// Makes a short-lived object that plays the clip once.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			var go = new GameObject("One shot audio");
			go.transform.position = position;
			AudioSource source = go.AddComponent<AudioSource>();
			source.clip = clip;
			source.oneShot = true;
			source.Play();
		}
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission;
	}

	public class HeaderAttribute : System.Attribute
	{
		public HeaderAttribute(string header) { }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { listeners.Add(call); }

		public void Invoke()
		{
			foreach (UnityAction call in listeners.ToArray())
				call();
		}
	}
}
