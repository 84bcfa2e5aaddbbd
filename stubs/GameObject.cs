// Stand-in for the Unity engine: objects, components and behaviours, only the members that the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static void Destroy(Object o)
		{
			// Here removal is immediate, while Unity destroys at the end of the frame; children of
			// a destroyed object stay in all.
			if (o is GameObject g) GameObject.all.Remove(g);
			else ((Component)o).gameObject.components.Remove((Component)o);
		}

		public static void DontDestroyOnLoad(Object o)
		{
			((GameObject)o).keep = true;
		}
	}

	public class GameObject : Object
	{
		// The live scene: every object that is neither destroyed nor unloaded.
		public static List<GameObject> all = new List<GameObject>();
		public List<Component> components = new List<Component>();
		public bool active = true;
		public bool keep;
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			all.Add(this);
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		// As the engine's scene loading does, public string fields start as "" and Awake runs at once.
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			foreach (FieldInfo f in type.GetFields())
				if (f.FieldType == typeof(string) && !f.IsStatic && f.GetValue(c) == null) f.SetValue(c, string.Empty);
			Engine.Call(c, "Awake");
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public Animation animation { get { return GetComponent<Animation>(); } }

		public static GameObject Find(string path)
		{
			string[] parts = path.Split('/', 2);
			// This stub matches only root objects by name; Unity's Find without a slash finds an
			// active object at any depth.
			GameObject root = all.FirstOrDefault(g => g.active && g.transform.parent == null && g.name == parts[0]);
			if (root == null || parts.Length == 1) return root;
			return root.transform.Find(parts[1])?.gameObject;
		}

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform t in transform.children) t.gameObject.SetActiveRecursively(state);
		}

		public void SendMessage(string method, object value)
		{
			foreach (Component c in components.ToArray())
				c.GetType().GetMethod(method, new[] { value.GetType() })?.Invoke(c, new[] { value });
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public Renderer renderer { get { return gameObject.renderer; } }

		public Animation animation { get { return gameObject.animation; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component
	{
		public List<Transform> children = new List<Transform>();
		private Transform p;

		public Transform parent
		{
			get { return p; }
			// Unlike Unity, the old parent keeps this child in its list, and a null parent throws.
			set { p = value; value.children.Add(this); }
		}

		public Transform Find(string path)
		{
			string[] parts = path.Split('/', 2);
			Transform t = children.FirstOrDefault(c => c.gameObject.name == parts[0]);
			return t == null || parts.Length == 1 ? t : t.Find(parts[1]);
		}
	}

	public class Material
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class Animation : Component
	{
		public bool isPlaying;

		public void Play() { isPlaying = true; }

		public void Stop() { isPlaying = false; }
	}

	public class MonoBehaviour : Component
	{
		public bool started;
		public List<IEnumerator> coroutines = new List<IEnumerator>();

		// Runs the routine to its first yield at once, then a step a frame.
		public void StartCoroutine(IEnumerator routine)
		{
			if (Engine.Step(routine)) coroutines.Add(routine);
		}
	}
}
