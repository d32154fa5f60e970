// Stand-in of the Unity engine's object model (Object, GameObject, Component, Transform): it
// keeps the objects of the world and follows the engine's rules the scripts rely on. Not the
// engine itself.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = string.Empty;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public static void Destroy(Object obj)
		{
			// Destruction happens at once, whereas the engine waits until the end of the current
			// frame, so later code in this frame already sees the object as null.
			if (obj)
				obj.DestroyNow();
		}

		public static void Destroy(Object obj, float t)
		{
			if (obj)
				World.destroyLater.Add((obj, World.time + t));
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go)
				go.kept = true;
		}

		/// <summary>Copies a blank placeholder object into the world.</summary>
		public static Object Instantiate(Object original)
		{
			// Only a GameObject is accepted, and only its name and local transform values are
			// carried over; the engine copies every component and child.
			Transform source = ((GameObject)original).transform;
			GameObject copy = new GameObject(original.name + "(Clone)");
			copy.transform.localPosition = source.localPosition;
			copy.transform.localRotation = source.localRotation;
			copy.transform.localScale = source.localScale;
			return copy;
		}

		internal virtual void DestroyNow()
		{
			destroyed = true;
		}

		public static implicit operator bool(Object obj)
		{
			return !ReferenceEquals(obj, null) && !obj.destroyed;
		}

		/// <summary>A destroyed object equals null, as in the engine.</summary>
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a, bNull = !b;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override string ToString()
		{
			return name;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		bool activeSelf = true;
		public int layer;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, true)
		{
		}

		internal GameObject(string name, bool inWorld)
		{
			this.name = name;
			transform = (Transform)AddComponent(typeof(Transform));
			if (inWorld)
				World.objects.Add(this);
		}

		public Transform transform { get; }

		/// <summary>
		/// The object's own state, as in the engine of that time: children keep theirs, and
		/// SetActiveRecursively changes a whole hierarchy.
		/// </summary>
		public bool active
		{
			get { return activeSelf; }
			set
			{
				activeSelf = value;
				if (value && !World.loading)
					World.AwakePending(this);
			}
		}

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.SetActiveRecursively(state);
		}

		public Component GetComponent(Type type)
		{
			if (type == null)
				return null;
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public Component GetComponent(string type)
		{
			return GetComponent(World.FindType(type));
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		/// <summary>
		/// Adds the components that RequireComponent names first. Awake runs at once on an active
		/// object, but while a scene loads only after all its objects exist.
		/// </summary>
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (!GetComponent(require.m_Type0))
					AddComponent(require.m_Type0);
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour && active && !World.loading)
				World.Awake((MonoBehaviour)c);
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// <summary>Finds an active object by name.</summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in World.objects)
				if (go.active && !go.destroyed && go.name == name)
					return go;
			return null;
		}

		internal override void DestroyNow()
		{
			if (destroyed)
				return;
			// Scripts get no OnDisable or OnDestroy message here, unlike in the engine.
			base.DestroyNow();
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.DestroyNow();
			transform.parent = null;
			foreach (Component c in components)
				c.destroyed = true;
			World.objects.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public string tag
		{
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public bool active
		{
			get { return gameObject.active; }
			set { gameObject.active = value; }
		}

		public AudioSource audio
		{
			get { return GetComponent<AudioSource>(); }
		}

		public Rigidbody rigidbody
		{
			get { return GetComponent<Rigidbody>(); }
		}

		public NetworkView networkView
		{
			get { return GetComponent<NetworkView>(); }
		}

		public Component GetComponent(Type type)
		{
			return gameObject.GetComponent(type);
		}

		public Component GetComponent(string type)
		{
			return gameObject.GetComponent(type);
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		internal override void DestroyNow()
		{
			base.DestroyNow();
			gameObject.components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;

		public RequireComponent(Type requiredComponent)
		{
			m_Type0 = requiredComponent;
		}
	}

	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}
}
