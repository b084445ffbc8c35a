// Stand-in for Unity's engine (UnityEngine is not on this machine): the base Object with Unity's fake null.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		internal bool pendingDestroy;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value ?? ""; } }

		/// <summary>
		/// Uses the runtime's identity hash code, which two live objects can share, whereas Unity's
		/// instance IDs are unique.
		/// </summary>
		public int GetInstanceID() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		// A destroyed object compares equal to null, as in Unity.
		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if(an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && IsNull(this); }
		public override int GetHashCode() { return GetInstanceID(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if(IsNull(obj)) return;
			World.ScheduleDestroy(obj, t);
		}
		public static void DestroyObject(Object obj) { Destroy(obj); }
		/// <summary>
		/// Marks the hierarchy's root to be kept on scene load even when the target is a child,
		/// whereas Unity acts only on root objects.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
			if(go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object Instantiate(Object original) { return World.Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return World.Clone(original, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)World.Clone(original, null, null); }

		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach(GameObject go in World.AllObjects)
			{
				if(!go.activeInHierarchy) continue;
				if(type.IsInstanceOfType(go)) found.Add(go);
				foreach(Component c in go.components) if(type.IsInstanceOfType(c)) found.Add(c);
			}
			return found.ToArray();
		}
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
	}

	// Assets: blank placeholders that keep their names and the few values the scripts read.
	public class TextAsset : Object
	{
		public string text = "";
		public TextAsset() { }
		public TextAsset(string text) { this.text = text; }
		public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(text); } }
	}

	public class AudioClip : Object
	{
		public float length = 1f;
		public AudioClip() { }
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class Texture : Object
	{
		public int width = 1, height = 1;
	}

	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Shader : Object
	{
		/// <summary>
		/// Always returns a new Shader with the given name, whereas Unity returns null for a name
		/// it cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public int renderQueue = 2000;
		public Shader shader;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Vector2 mainTextureScale = Vector2.one;
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Material() { }
		/// <summary>
		/// Copies only the name, color, render queue, shader and main texture, not the texture
		/// offset, texture scale or other colors that Unity's copy carries over.
		/// </summary>
		public Material(Material source) { name = source.name; color = source.color; renderQueue = source.renderQueue; shader = source.shader; mainTexture = source.mainTexture; }
		public Material(Shader shader) { this.shader = shader; }
		public void SetColor(string property, Color c) { if(property == "_Color") color = c; else colors[property] = c; }
		public Color GetColor(string property) { Color c; return property == "_Color" ? color : colors.TryGetValue(property, out c) ? c : Color.white; }
		public void SetTextureOffset(string property, Vector2 offset) { if(property == "_MainTex") mainTextureOffset = offset; else offsets[property] = offset; }
		public void SetFloat(string property, float value) { }
		public void SetTextureScale(string property, Vector2 scale) { if(property == "_MainTex") mainTextureScale = scale; }
	}

	public class AnimationClip : Object
	{
		public float length = 1f;
		public WrapMode wrapMode = WrapMode.Default;
		public AnimationClip() { }
		public AnimationClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class GUISkin : Object
	{
		public GUIStyle button = new GUIStyle(), box = new GUIStyle();
	}

}
