// Stand-in for Unity's engine (UnityEngine is not on this machine): GameObject.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool keepOnLoad;
		Transform transformComponent;
		string tagName = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transformComponent = (Transform)World.AttachComponent(this, typeof(Transform));
			World.Register(this);
		}
		public GameObject(string name, params Type[] types) : this(name)
		{
			foreach(Type t in types) AddComponent(t);
		}

		public Transform transform { get { return transformComponent; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any name is accepted and null becomes "Untagged", where Unity throws for a tag the
		/// project does not define.
		/// </summary>
		public string tag { get { return tagName; } set { tagName = value ?? "Untagged"; } }
		/// <summary>
		/// Any number is kept, where Unity accepts only layers 0 to 31 and logs an error for any
		/// other.
		/// </summary>
		public int layer { get; set; }
		public bool CompareTag(string t) { return tagName == t; }

		public bool activeSelf { get { return activeSelfFlag; } }
		public bool activeInHierarchy
		{
			get
			{
				if(destroyed) return false;
				for(Transform t = transform; t != null; t = t.parentTransform)
					if(!t.gameObject.activeSelfFlag) return false;
				return true;
			}
		}
		// Unity 4 kept the old property: reading gives activeInHierarchy, writing is SetActive.
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public void SetActive(bool value) { World.SetActive(this, value); }
		public void SetActiveRecursively(bool value)
		{
			World.ChangeActivation(this, () =>
			{
				foreach(Transform t in transform.SelfAndDescendants()) t.gameObject.activeSelfFlag = value;
			});
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public Component AddComponent(Type type) { return World.AddComponent(this, type); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string className)
		{
			Type t = World.FindType(className);
			if(t == null) { Debug.LogError("AddComponent: no class named " + className); return null; }
			return AddComponent(t);
		}

		public Component GetComponent(Type type)
		{
			foreach(Component c in components) if(!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(string type)
		{
			foreach(Component c in components) if(!c.destroyed && c.GetType().Name == type) return c;
			return null;
		}
		public Component[] GetComponents(Type type) { return components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray(); }
		public T[] GetComponents<T>() where T : Component { return GetComponents(typeof(T)).Cast<T>().ToArray(); }
		public Component GetComponentInChildren(Type type)
		{
			foreach(Transform t in transform.SelfAndDescendants())
			{
				if(!t.gameObject.activeInHierarchy) continue;
				Component c = t.gameObject.GetComponent(type);
				if(c != null) return c;
			}
			return null;
		}
		public T GetComponentInChildren<T>() where T : Component { return (T)GetComponentInChildren(typeof(T)); }
		public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> list = new List<Component>();
			foreach(Transform t in transform.SelfAndDescendants())
				if(includeInactive || t.gameObject.activeInHierarchy) list.AddRange(t.gameObject.GetComponents(type));
			return list.ToArray();
		}
		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if(!World.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// Active objects only, by name, or by a path such as "Parent/Child" ("/Root/Child" from a root).
		public static GameObject Find(string name)
		{
			if(name == null) return null;
			if(name.Contains("/"))
			{
				string[] parts = name.Split('/');
				bool rooted = name.StartsWith("/");
				IEnumerable<string> rest = parts.Skip(rooted ? 1 : 0);
				string first = rest.First();
				foreach(GameObject go in World.AllObjects)
				{
					if(go.name != first || (rooted && go.transform.parent != null)) continue;
					Transform t = go.transform;
					foreach(string p in rest.Skip(1))
					{
						t = t == null ? null : t.Find(p);
					}
					if(t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			return World.AllObjects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		/// <summary>
		/// A tag no active object carries gives null here, or an empty array from
		/// FindGameObjectsWithTag, whatever the name; Unity throws for a tag the project does not
		/// define, and gives null or an empty array only for a defined tag.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return World.AllObjects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return World.AllObjects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }
	}
}
