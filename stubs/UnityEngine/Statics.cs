// Stand-in for Unity's engine (UnityEngine is not on this machine): Time, Application, Screen, Debug and Resources.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		static float scale = 1f;
		internal static bool inFixed;
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		public static float fixedDeltaTime = World.FrameTime;
		static float frameDelta;
		public static float deltaTime { get { return inFixed ? fixedDeltaTime : frameDelta; } }
		public static float timeScale
		{
			get { return scale; }
			set { scale = Math.Max(0f, value); }
		}
		internal static void ResetClock() { time = 0; realtimeSinceStartup = 0; frameCount = 0; scale = 1f; frameDelta = 0; inFixed = false; fixedDeltaTime = World.FrameTime; }
		internal static void BeginFrame()
		{
			frameCount++;
			frameDelta = World.FrameTime * scale;
			time += frameDelta;
			// Real time advances by a fixed 0.02 s per frame, not by the wall clock as in Unity.
			realtimeSinceStartup += World.FrameTime;
		}
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		public static string persistentDataPath { get; private set; }
		public static string dataPath { get { return AppContext.BaseDirectory; } }
		public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static int targetFrameRate = -1;
		// URLs the game asked to open, for the host to show.
		public static List<string> OpenedUrls = new List<string>();

		internal static void ResetState(string dataFolder)
		{
			persistentDataPath = dataFolder;
			Directory.CreateDirectory(dataFolder);
			loadedLevel = -1;
			loadedLevelName = "";
			OpenedUrls.Clear();
		}

		public static void LoadLevel(int index) { World.RequestLoad(index, null); }
		public static void LoadLevel(string name)
		{
			int i = World.SceneIndex(name);
			if(i < 0) { Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings."); return; }
			LoadLevel(i);
		}
		public static AsyncOperation LoadLevelAsync(int index)
		{
			AsyncOperation op = new AsyncOperation();
			World.RequestLoad(index, op);
			return op;
		}
		public static AsyncOperation LoadLevelAsync(string name) { return LoadLevelAsync(World.SceneIndex(name)); }
		/// <summary>
		/// Only records and prints the URL; no browser is opened as in Unity.
		/// </summary>
		public static void OpenURL(string url) { OpenedUrls.Add(url); Console.WriteLine("[url] " + url); }
		public static void Quit()
		{
			Console.WriteLine("[quit] Application.Quit");
			World.Quit();
		}
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
		public static bool fullScreen;
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
		public static void SetResolution(int w, int h, bool full, int refreshRate) { SetResolution(w, h, full); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogError(object message) { Console.WriteLine("[error] " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		/// <summary>
		/// Does nothing, whereas Unity pauses the editor.
		/// </summary>
		public static void Break() { }
	}

	public static class Resources
	{
		static Dictionary<string, Object> registered = new Dictionary<string, Object>();
		internal static void ResetState() { registered.Clear(); }

		// The host registers prefabs and assets under their Resources path.
		public static void Register(string path, Object asset) { registered[path] = asset; }

		/// <summary>
		/// Registered objects come first; otherwise any file under the app folder's Resources with
		/// that name and any extension loads as a TextAsset of its text, whatever type it would
		/// have in Unity.
		/// </summary>
		public static Object Load(string path)
		{
			Object o;
			if(registered.TryGetValue(path, out o) && o) return o;
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
			string file = Path.Combine(dir, path.Replace('/', Path.DirectorySeparatorChar));
			string dirName = Path.GetDirectoryName(file);
			if(Directory.Exists(dirName))
				foreach(string f in Directory.GetFiles(dirName, Path.GetFileName(file) + ".*"))
					return new TextAsset(File.ReadAllText(f)) { name = Path.GetFileNameWithoutExtension(f) };
			return null;
		}
		public static Object Load(string path, Type type)
		{
			Object o = Load(path);
			return o != null && type.IsInstanceOfType(o) ? o : null;
		}
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		/// <summary>
		/// Nothing is unloaded; the operation comes back already done.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1f }; }
	}

	public static class SystemInfo
	{
		public static string deviceModel = "Stand-in PC";
		public static string operatingSystem = Environment.OSVersion.ToString();
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawIcon(Vector3 center, string name) { }
		public static void DrawIcon(Vector3 center, string name, bool allowScaling) { }
	}

}
