// Stand-in for the engine (Unity): objects, components and the frame loop, with only the members
// that the game and its host call. Not the engine: a plain replacement that lets the game's own
// code run in a console program.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		/// <summary>
		/// A destroyed object compares equal to null, as in the engine.
		/// </summary>
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : (object)a == (object)b;
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return base.Equals(other); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Done at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj != null)
				Engine.destroys.Add(obj);
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var found = new List<T>();
			foreach (GameObject go in Engine.objects.Where(o => o.activeInHierarchy))
			{
				if (go is T t)
					found.Add(t);
				found.AddRange(go.components.OfType<T>());
			}
			return found.ToArray();
		}

		/// <summary>
		/// Copies the whole object with its children and components; references inside the copy
		/// point at the copy.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject source = original as GameObject ?? ((Component)(object)original).gameObject;
			GameObject copy = CloneTree(source, null, map);
			foreach (Component component in map.Values.OfType<Component>())
				for (Type type = component.GetType(); type != typeof(object); type = type.BaseType)
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object value = field.GetValue(component);
						if (value is Object && map.TryGetValue(value, out object mapped))
							field.SetValue(component, mapped);
						else if (value is Object[] array)
						{
							var remapped = (Object[])array.Clone();
							for (int i = 0; i < remapped.Length; i++)
								if (remapped[i] is object item && map.TryGetValue(item, out object to))
									remapped[i] = (Object)to;
							field.SetValue(component, remapped);
						}
					}
			copy.transform.position = position;
			if (Engine.loaded && copy.activeInHierarchy)
				Engine.Activate(copy);
			return (T)map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			var copy = new GameObject(source.name) { activeSelf = source.activeSelf };
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.SetParent(parent);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.eulerAngles = source.transform.eulerAngles;
			foreach (Component component in source.components.Where(c => !(c is Transform)))
			{
				var clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				clone.awoken = clone.started = false;
				copy.components.Add(clone);
				map[component] = clone;
			}
			foreach (Transform child in source.transform.children)
				CloneTree(child.gameObject, copy.transform, map);
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();

		public Transform transform { get; private set; }
		public bool activeSelf { get; internal set; } = true;

		/// <summary>
		/// A RectTransform among the component types makes it the object's transform.
		/// </summary>
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			transform.gameObject = this;
			this.components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (activeSelf == value)
				return;
			bool was = activeInHierarchy;
			if (Engine.loaded && was)
				Engine.Deactivate(this);
			activeSelf = value;
			if (Engine.loaded && !was && activeInHierarchy)
				Engine.Activate(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			if (Engine.loaded && activeInHierarchy)
				Engine.Wake(component);
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// The first active object with this name, or whose path ends with this path ("Menu/Play").
		/// </summary>
		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && ("/" + Path(o)).EndsWith("/" + name));
		}

		static string Path(GameObject o)
		{
			return o.transform.parent == null ? o.name : Path(o.transform.parent.gameObject) + "/" + o.name;
		}
	}

	public class Component : Object
	{
		internal bool awoken, started;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
				if (t.GetComponent<T>() is T found)
					return found;
			return default(T);
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value)
					return;
				isEnabled = value;
				if (awoken && gameObject.activeInHierarchy)
					Engine.Send(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
	}

	/// <summary>
	/// World position is the parent's world position plus the local position; rotation and scale
	/// do not move children.
	/// </summary>
	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 eulerAngles;

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		/// <summary>
		/// Setting it keeps the world position.
		/// </summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				SetParent(value);
				position = world;
			}
		}

		internal void SetParent(Transform value)
		{
			parentTransform?.children.Remove(this);
			parentTransform = value;
			value?.children.Add(this);
		}
	}

	/// <summary>
	/// The object's transform; its anchored position is its local x and y.
	/// </summary>
	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;

		public Vector2 anchoredPosition
		{
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
	}

	/// <summary>
	/// The frame loop that the host drives.
	/// </summary>
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroys = new List<Object>();
		internal static bool loaded;
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>
		/// Forgets every object, tween, setting and input, as at a new start of the program.
		/// </summary>
		public static void Reset()
		{
			objects.Clear();
			destroys.Clear();
			loaded = false;
			Time.timeScale = 1;
			Camera.main = null;
			PlayerPrefs.ints.Clear();
			Input.Reset();
			DG.Tweening.DOTween.Reset();
		}

		/// <summary>
		/// Runs one frame of the given length: input, Awake and OnEnable at the first frame, Start,
		/// Update, tweens, then the destroys.
		/// </summary>
		public static void Frame(float seconds)
		{
			Time.unscaledDeltaTime = seconds;
			Time.deltaTime = seconds * Time.timeScale;
			Input.BeginFrame();
			if (!loaded)
			{
				loaded = true;
				foreach (GameObject root in objects.Where(o => o.transform.parent == null).ToArray())
					if (root.activeSelf)
						Activate(root);
			}
			Behaviour[] live = objects.SelectMany(o => o.components).OfType<Behaviour>().Where(Live).ToArray();
			foreach (Behaviour behaviour in live)
				if (!behaviour.started && Live(behaviour))
				{
					behaviour.started = true;
					Send(behaviour, "Start");
				}
			foreach (Behaviour behaviour in live)
				if (Live(behaviour))
					Send(behaviour, "Update");
			DG.Tweening.DOTween.Step(Time.deltaTime);
			foreach (Object obj in destroys.ToArray())
				if (obj is GameObject go)
					Kill(go);
				else if (obj is Component component)
				{
					component.destroyed = true;
					component.gameObject.components.Remove(component);
				}
			destroys.Clear();
			objects.RemoveAll(o => o.destroyed);
			Input.EndFrame();
		}

		static bool Live(Behaviour b)
		{
			return b.awoken && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
		}

		static void Kill(GameObject go)
		{
			if (go.destroyed)
				return;
			if (go.activeInHierarchy)
				Deactivate(go);
			go.transform.SetParent(null);
			Mark(go);
		}

		static void Mark(GameObject go)
		{
			go.destroyed = true;
			foreach (Component component in go.components)
				component.destroyed = true;
			foreach (Transform child in go.transform.children)
				Mark(child.gameObject);
		}

		internal static void Wake(Component component)
		{
			if (!component.awoken)
			{
				component.awoken = true;
				Send(component, "Awake");
			}
			if (component is Behaviour behaviour && behaviour.enabled && component.gameObject.activeInHierarchy)
				Send(component, "OnEnable");
		}

		/// <summary>
		/// The object has just become active in the hierarchy.
		/// </summary>
		internal static void Activate(GameObject go)
		{
			foreach (Component component in go.components.ToArray())
				Wake(component);
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf)
					Activate(child.gameObject);
		}

		internal static void Deactivate(GameObject go)
		{
			foreach (Behaviour behaviour in go.components.OfType<Behaviour>().ToArray())
				if (behaviour.enabled && behaviour.awoken)
					Send(behaviour, "OnDisable");
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf)
					Deactivate(child.gameObject);
		}

		/// <summary>
		/// Calls a message method by name, public or not, as the engine does.
		/// </summary>
		internal static void Send(Component component, string message)
		{
			Type type = component.GetType();
			if (!messages.TryGetValue((type, message), out MethodInfo method))
			{
				for (Type t = type; method == null && t != typeof(Component); t = t.BaseType)
					method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				messages[(type, message)] = method;
			}
			method?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}
}
