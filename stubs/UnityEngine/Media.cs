// Stand-in for Unity's engine (UnityEngine is not on this machine): plain animation, audio and rendering state.
// Nothing is drawn or heard; clips only know their name and length.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Plain animation, audio and render state, moved forward only by the StepAll methods: each
	/// Animation or AudioSource registers itself when constructed, and StepAll drops destroyed
	/// ones, advances time on active objects and stops clips at their length unless they loop.
	/// </summary>
	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float time, speed = 1f, weight = 1f;
		public int layer;
		public WrapMode wrapMode;
		public bool enabled;
		public float length { get { return clip != null ? clip.length : 0f; } }
		internal AnimationState Copy() { return (AnimationState)MemberwiseClone(); }
		public static implicit operator bool(AnimationState s) { return s != null; }
	}

	// An Animation plays named clips: a clip is playing for its length (looping ones until stopped).
	public class Animation : Behaviour, IEnumerable, ICloneState
	{
		List<AnimationState> states = new List<AnimationState>();
		List<string> queue = new List<string>();
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode = WrapMode.Default;
		static List<Animation> all = new List<Animation>();

		public Animation() { all.Add(this); }

		void ICloneState.CopyState(Component source)
		{
			Animation src = (Animation)source;
			states = src.states.Select(s => s.Copy()).ToList();
		}

		internal override void EngineAwake()
		{
			if(playAutomatically && clip != null) Play();
		}

		public AnimationState this[string name] { get { return states.FirstOrDefault(s => s.name == name); } }
		public IEnumerator GetEnumerator() { return states.ToList().GetEnumerator(); }
		public AnimationClip GetClip(string name) { AnimationState s = this[name]; return s != null ? s.clip : null; }
		public void AddClip(AnimationClip c, string name)
		{
			states.RemoveAll(s => s.name == name);
			states.Add(new AnimationState { name = name, clip = c, wrapMode = c.wrapMode });
			if(clip == null) clip = c;
		}

		public bool isPlaying { get { return states.Any(s => s.enabled); } }
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }

		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(PlayMode mode) { return Play(); }
		public bool Play(string name) { return Play(name, PlayMode.StopSameLayer); }
		public bool Play(string name, PlayMode mode)
		{
			AnimationState s = this[name];
			if(s == null) { Debug.Log("The animation state " + name + " could not be played because it couldn't be found!"); return false; }
			foreach(AnimationState o in states)
				if(o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) { o.enabled = false; o.time = 0; }
			s.enabled = true;
			s.time = 0;
			return true;
		}
		/// <summary>
		/// CrossFade ignores fadeLength and switches at once, as Play does; Unity blends the state
		/// weights over the fade time.
		/// </summary>
		public void CrossFade(string name) { Play(name); }
		public void CrossFade(string name, float fadeLength) { Play(name); }
		public void CrossFade(string name, float fadeLength, PlayMode mode) { Play(name, mode); }
		public AnimationState PlayQueued(string name) { return PlayQueued(name, QueueMode.CompleteOthers); }
		/// <summary>
		/// Returns the named state itself; Unity returns a separate queued copy of the state.
		/// </summary>
		public AnimationState PlayQueued(string name, QueueMode mode)
		{
			if(mode == QueueMode.PlayNow || !isPlaying) Play(name); else queue.Add(name);
			return this[name];
		}
		public AnimationState CrossFadeQueued(string name) { return PlayQueued(name); }
		public AnimationState CrossFadeQueued(string name, float fadeLength) { return PlayQueued(name); }
		public AnimationState CrossFadeQueued(string name, float fadeLength, QueueMode mode) { return PlayQueued(name, mode); }
		public void Stop() { foreach(AnimationState s in states) { s.enabled = false; s.time = 0; } queue.Clear(); }
		public void Stop(string name) { AnimationState s = this[name]; if(s != null) { s.enabled = false; s.time = 0; } }
		/// <summary>
		/// Sample and Reset do nothing here; Unity's Sample applies the current animation state to
		/// the object.
		/// </summary>
		public void Sample() { }
		public void Reset() { }

		internal static void StepAll(float dt)
		{
			all.RemoveAll(a => a.destroyed);
			foreach(Animation a in all.ToList())
			{
				if(a.owner == null || !a.enabledFlag || !a.owner.activeInHierarchy) continue;
				foreach(AnimationState s in a.states)
				{
					if(!s.enabled) continue;
					s.time += dt * s.speed;
					WrapMode w = s.wrapMode == WrapMode.Default ? a.wrapMode : s.wrapMode;
					if(w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever) continue;
					if(s.time >= s.length) { s.enabled = false; s.time = 0; }
				}
				if(a.queue.Count > 0 && !a.isPlaying)
				{
					string next = a.queue[0];
					a.queue.RemoveAt(0);
					a.Play(next);
				}
			}
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool mute, loop, playOnAwake = true;
		public AudioRolloffMode rolloffMode;
		public float time;
		bool playing;
		static List<AudioSource> all = new List<AudioSource>();

		public AudioSource() { all.Add(this); }
		internal override void EngineAwake() { if(playOnAwake && clip != null) Play(); }
		public bool isPlaying { get { return playing; } }
		public void Play() { if(clip != null) { playing = true; time = 0; } }
		/// <summary>
		/// The delay is ignored and playback starts at once.
		/// </summary>
		public void Play(ulong delay) { Play(); }
		public void Stop() { playing = false; time = 0; }
		public void Pause() { playing = false; }
		/// <summary>
		/// Does nothing here; Unity creates a temporary object that plays the clip and is removed
		/// when it ends.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip c, Vector3 position) { }
		public static void PlayClipAtPoint(AudioClip c, Vector3 position, float volume) { }

		internal static void StepAll(float dt)
		{
			all.RemoveAll(a => a.destroyed);
			foreach(AudioSource a in all.ToList())
			{
				if(!a.playing || a.owner == null || !a.owner.activeInHierarchy) continue;
				a.time += dt * a.pitch;
				if(a.clip == null || a.time < a.clip.length) continue;
				if(a.loop) a.time %= Math.Max(a.clip.length, 0.001f);
				else { a.playing = false; a.time = 0; }
			}
		}
	}

	public enum AudioRolloffMode { Logarithmic, Linear, Custom }
	public class AudioLowPassFilter : Behaviour { public float cutoffFrequency = 5000f, lowpassResonaceQ = 1f; }

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] mats = new Material[0];
		// Materials set as shared are copied for this renderer ("<name> (Instance)") the first time the scripts
		// read material or materials, as in Unity; materials set through those properties are used as they are.
		bool instanced;
		Material[] Instanced()
		{
			if(!instanced)
			{
				for(int i = 0; i < mats.Length; i++)
					if(mats[i] != null) mats[i] = new Material(mats[i]) { name = mats[i].name + " (Instance)" };
				instanced = true;
			}
			return mats;
		}
		public Material sharedMaterial
		{
			get { return mats.Length > 0 ? mats[0] : null; }
			set { if(mats.Length == 0) mats = new Material[1]; mats[0] = value; instanced = false; }
		}
		public Material material
		{
			get { if(mats.Length == 0 || mats[0] == null) { sharedMaterial = new Material { name = name }; } return Instanced()[0]; }
			set { if(mats.Length == 0) mats = new Material[1]; mats[0] = value; }
		}
		public Material[] sharedMaterials { get { return (Material[])mats.Clone(); } set { mats = value ?? new Material[0]; instanced = false; } }
		public Material[] materials { get { return (Material[])Instanced().Clone(); } set { mats = (Material[])(value ?? new Material[0]).Clone(); instanced = true; } }
		/// <summary>
		/// Built from position and lossyScale, not from any mesh, unlike Unity's world-space mesh
		/// bounds.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class LineRenderer : Renderer
	{
		Vector3[] points = new Vector3[2];
		public void SetVertexCount(int count) { Array.Resize(ref points, count); }
		public void SetPosition(int index, Vector3 position) { if(index >= points.Length) SetVertexCount(index + 1); points[index] = position; }
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class ParticleSystem : Component
	{
		bool playing;
		public float playbackSpeed = 1f;
		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; }
		public void Play(bool withChildren) { playing = true; }
		public void Stop() { playing = false; }
		public void Stop(bool withChildren) { playing = false; }
		public void Pause() { playing = false; }
		public void Clear() { }
	}

	// A perspective camera that turns screen points into rays and back.
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, nearClipPlane = 0.3f, orthographicSize = 5f;
		public Rect rect = new Rect(0, 0, 1, 1);
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public static Camera main
		{
			get
			{
				foreach(GameObject go in World.AllObjects)
					if(go.tag == "MainCamera" && go.activeInHierarchy)
					{
						Camera c = go.GetComponent<Camera>();
						if(c != null && c.enabled) return c;
					}
				return null;
			}
		}
		public static Camera mainCamera { get { return main; } }
		/// <summary>
		/// Same as main here; Unity gives the camera that is rendering at that moment and null
		/// otherwise.
		/// </summary>
		public static Camera current { get { return main; } }

		float TanHalf { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float z = Math.Abs(v.z) < 1e-6f ? 1e-6f : v.z;
			float nx = v.x / (z * TanHalf * aspect), ny = v.y / (z * TanHalf);
			return new Vector3((nx + 1) / 2, (ny + 1) / 2, v.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = WorldToViewportPoint(p);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float nx = v.x * 2 - 1, ny = v.y * 2 - 1;
			Vector3 local = new Vector3(nx * TanHalf * aspect * v.z, ny * TanHalf * v.z, v.z);
			return transform.position + transform.rotation * local;
		}
		public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z)); }
		public Vector3 ScreenToViewportPoint(Vector3 s) { return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
		public Ray ViewportPointToRay(Vector3 v)
		{
			Vector3 far = ViewportToWorldPoint(new Vector3(v.x, v.y, 1f));
			Vector3 dir = (far - transform.position).normalized;
			return new Ray(transform.position + dir * nearClipPlane, dir);
		}
		public Ray ScreenPointToRay(Vector3 s) { return ViewportPointToRay(ScreenToViewportPoint(s)); }
	}
}
