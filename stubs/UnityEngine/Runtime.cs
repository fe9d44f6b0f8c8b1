// Stand-in for Unity's runtime services: time, screen, camera, tap input, random numbers, logging,
// PlayerPrefs kept in a file in the working directory, Resources, Application and placeholder assets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>
		/// Every frame lasts exactly 1/60 s here, whatever targetFrameRate holds; in Unity
		/// deltaTime is the measured frame time.
		/// </summary>
		public static float deltaTime { get { return 1f / 60f; } }
		public static float time { get { return (float)Engine.now; } }
	}

	public static class Screen
	{
		public static int width = 1080;
		public static int height = 1920;
	}

	// The main camera sees a world 10 units high, centred on the origin.
	public class Camera : Component
	{
		public static Camera main { get; } = new Camera();

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float h = 10f, w = h * Screen.width / Screen.height;
			return new Vector3((p.x / Screen.width - 0.5f) * w, (p.y / Screen.height - 0.5f) * h, p.z);
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public static class Input
	{
		internal static Vector3? tap;

		public static bool GetMouseButtonDown(int button) { return button == 0 && tap.HasValue; }
		public static Vector3 mousePosition { get { return tap ?? Vector3.zero; } }
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static void InitState(int seed) { random = new System.Random(seed); }
		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
		/// <summary>
		/// max itself never comes back here, because NextDouble stays below 1; Unity's float Range
		/// includes max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine(message); }
		public static void LogException(Exception exception) { Console.Error.WriteLine(exception); }
	}

	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		const string FileName = "PlayerPrefs.json";
		static Store store;

		static Store Kept
		{
			get
			{
				if (store == null)
					store = File.Exists(FileName) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FileName)) : new Store();
				return store;
			}
		}

		static T Get<T>(Dictionary<string, T> values, string key, T defaultValue)
		{
			T value;
			return values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static int GetInt(string key, int defaultValue = 0) { return Get(Kept.ints, key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(Kept.floats, key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(Kept.strings, key, defaultValue); }
		public static void SetInt(string key, int value) { Kept.ints[key] = value; }
		public static void SetFloat(string key, float value) { Kept.floats[key] = value; }
		public static void SetString(string key, string value) { Kept.strings[key] = value; }
		public static void Save() { File.WriteAllText(FileName, JsonSerializer.Serialize(Kept)); }

		public static void DeleteAll()
		{
			store = new Store();
			Save();
		}
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		/// <summary>Host-facing: registers a prefab under its Resources path; each Instantiate builds a new copy.</summary>
		public static void AddPrefab(string path, Func<GameObject> build)
		{
			assets[path] = new GameObject(path.Substring(path.LastIndexOf('/') + 1), build);
		}

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path, Type type)
		{
			Object asset;
			return assets.TryGetValue(path, out asset) && type.IsInstanceOfType(asset) ? asset : null;
		}

		/// <summary>
		/// An empty body that returns nothing; Unity unloads assets that are no longer referenced
		/// and returns an AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static int targetFrameRate;
		public static string productName { get { return System.Reflection.Assembly.GetEntryAssembly().GetName().Name; } }
		/// <summary>
		/// Always 0, since LoadLevel ignores its index and rebuilds the same scene.
		/// </summary>
		public static int loadedLevel { get { return 0; } }

		// The scene is destroyed at the end of the frame and built again.
		public static void LoadLevel(int index) { Engine.ReloadAtEndOfFrame(); }
		public static void OpenURL(string url) { Console.WriteLine("open " + url); }
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return Environment.MachineName; } }
	}

	public class AudioClip : Object
	{
	}

	// Sound is printed: the clip's name and its volume.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;

		public void Play() { PlayClipAtPoint(clip, Vector3.zero, volume); }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { Console.WriteLine("sound " + clip + " at volume " + volume); }
	}

	public class Texture2D : Object
	{
		public int width, height;
	}

	public class Sprite : Object
	{
		/// <summary>
		/// The rect and pivot are ignored, and the sprite only takes the texture's name.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { name = texture.name }; }
	}
}
