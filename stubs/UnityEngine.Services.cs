// Stands in for the engine's services and the components that only hold state: PlayerPrefs (kept in
// memory, loaded from and saved to a file the host names), Resources, WWW, textures and sprites,
// Debug, Application, Screen and the other settings, audio, animation, renderers, lights and
// NavMeshAgent, plus the inspector attributes. Nothing is drawn, played or moved: each holder keeps
// what it is told, readable by the host and the tests.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser { }
}

namespace UnityEngine
{
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	// Marks a non-public field whose value Instantiate copies.
	public class SerializeField : Attribute { }

	// The file holds one entry a line: a type letter (i, f, s), the key and the value, split by
	// tabs; backslashes, control characters and surrogates are written as \\ and \uXXXX.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> d = new Dictionary<string, object>();
		static string file;

		public static int GetInt(string k, int def = 0) { return d.TryGetValue(k, out object v) && v is int i ? i : def; }
		public static float GetFloat(string k, float def = 0) { return d.TryGetValue(k, out object v) && v is float f ? f : def; }
		public static string GetString(string k, string def = "") { return d.TryGetValue(k, out object v) && v is string s ? s : def; }
		public static void SetInt(string k, int v) { d[k] = v; }
		public static void SetFloat(string k, float v) { d[k] = v; }
		public static void SetString(string k, string v) { d[k] = v; }
		public static bool HasKey(string k) { return d.ContainsKey(k); }
		public static void DeleteKey(string k) { d.Remove(k); }

		// Host: forgets every key and reads the file at path (none yet means no keys); Save writes there.
		public static void Load(string path)
		{
			file = path;
			d.Clear();
			if (!File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] p = line.Split('\t');
				string v = Regex.Unescape(p[2]);
				d[Regex.Unescape(p[1])] = p[0] == "i" ? int.Parse(v) : p[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : v;
			}
		}

		public static void Save()
		{
			if (file == null) return;
			File.WriteAllLines(file, All().Select(p => (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + Esc(p.Key) + "\t"
				+ Esc(p.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : p.Value.ToString())));
		}

		// Host: every key with its value, in key order.
		public static IEnumerable<KeyValuePair<string, object>> All() { return d.OrderBy(p => p.Key, StringComparer.Ordinal); }

		static string Esc(string s) { return Regex.Replace(s, @"[\\\x00-\x1f\ud800-\udfff]", m => m.Value == "\\" ? @"\\" : "\\u" + ((int)m.Value[0]).ToString("x4")); }
	}

	public class TextAsset : Object { public string text; }

	public class Texture2D : Object
	{
		public int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		// A texture the size that a PNG's header gives, or null when the bytes are no PNG.
		internal static Texture2D FromPng(byte[] b)
		{
			return b != null && b.Length >= 24 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G'
				? new Texture2D(BinaryPrimitives.ReadInt32BigEndian(b.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(b.AsSpan(20))) : null;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect }; }
	}

	// Reads Resources/<path>.csv, .txt or .json beside the program as a TextAsset, or <path>.png as a
	// Texture2D (a Sprite when one is asked for); null when there is none.
	public static class Resources
	{
		public static Object Load(string path) { return Load<Object>(path); }
		public static T Load<T>(string path) where T : Object
		{
			string p = AppContext.BaseDirectory + "Resources/" + path;
			foreach (string e in new[] { ".csv", ".txt", ".json" })
				if (File.Exists(p + e)) return new TextAsset { text = File.ReadAllText(p + e) } as T;
			if (!File.Exists(p + ".png")) return null;
			Texture2D t = Texture2D.FromPng(File.ReadAllBytes(p + ".png"));
			return (typeof(T) == typeof(Sprite) ? (Object)Sprite.Create(t, new Rect(0, 0, t.width, t.height), Vector2.zero) : t) as T;
		}
	}

	// The request is made in the constructor, so it is done at once. file:// reads the file (any
	// ?query dropped); http(s):// goes through HttpClient. error is null on success.
	public class WWW
	{
		static HttpClient http = new HttpClient();
		public string error, text = "";
		public byte[] bytes = new byte[0];
		public Texture2D texture { get { return Texture2D.FromPng(bytes); } }

		public WWW(string url)
		{
			try
			{
				if (url.StartsWith("file://")) bytes = File.ReadAllBytes(new Uri(url.Split('?')[0]).LocalPath);
				else
				{
					HttpResponseMessage r = http.GetAsync(url).Result;
					if (!r.IsSuccessStatusCode) { error = (int)r.StatusCode + " " + r.ReasonPhrase; return; }
					bytes = r.Content.ReadAsByteArrayAsync().Result;
				}
				text = Encoding.UTF8.GetString(bytes);
			}
			catch (Exception e) { error = e.GetBaseException().Message; }
		}

		// The request is read whole when it is made, so nothing is held to release.
		public void Dispose() { }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine(message); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color = default) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class Application
	{
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
	}

	public static class Screen
	{
		public static int width = 1280, height = 720, sleepTimeout;
	}

	public static class SleepTimeout { public const int NeverSleep = -1; }

	public static class SystemInfo { public static int systemMemorySize = 4096; }

	public static class QualitySettings
	{
		static int level;
		public static void SetQualityLevel(int index) { level = index; }
		public static int GetQualityLevel() { return level; }
	}

	public static class RenderSettings
	{
		public static float ambientIntensity = 1;
		public static Color ambientLight;
		public static Material skybox;
	}

	public static class TouchScreenKeyboard { public static bool visible; }

	public class AudioClip : Object { }

	// played counts Play and PlayOneShot calls; oneShot is the last clip given to PlayOneShot.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public bool isPlaying { get; private set; }
		public int played { get; private set; }
		public AudioClip oneShot { get; private set; }
		public void Play() { isPlaying = true; played++; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip c) { oneShot = c; played++; }
	}

	public class AudioLowPassFilter : Behaviour { }

	// state is the last state given to Play; bools and ints hold the parameters.
	public class Animator : Behaviour
	{
		public float speed = 1;
		public string state { get; private set; }
		public bool stopped { get; private set; }
		Dictionary<string, bool> b;
		Dictionary<string, int> n;
		public Dictionary<string, bool> bools { get { return b ?? (b = new Dictionary<string, bool>()); } }
		public Dictionary<string, int> ints { get { return n ?? (n = new Dictionary<string, int>()); } }
		public void Play(string s) { state = s; stopped = false; }
		public void Stop() { stopped = true; }
		public void SetBool(string k, bool v) { bools[k] = v; }
		public void SetInteger(string k, int v) { ints[k] = v; }
		public int GetInteger(string k) { ints.TryGetValue(k, out int v); return v; }
	}

	public class Animation : Behaviour { }

	public class AnimationClip : Object { public float length; }

	public class Material : Object
	{
		public Color color = Color.white;
		public Dictionary<string, float> floats = new Dictionary<string, float>();
		public Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public void SetFloat(string k, float v) { floats[k] = v; }
		public float GetFloat(string k) { floats.TryGetValue(k, out float v); return v; }
		public void SetColor(string k, Color v) { colors[k] = v; }
		public Color GetColor(string k) { colors.TryGetValue(k, out Color v); return v; }
	}

	public class Renderer : Behaviour
	{
		[SerializeField] Material m;
		// A renderer always has a material: a blank one until one is given.
		public Material material { get { return m ?? (m = new Material()); } set { m = value; } }
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer { public Color color = Color.white; }

	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1;
	}

	public class LensFlare : Behaviour { public float brightness = 1; }

	// Records the destination; the animal moves only when the host moves it.
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f, remainingDistance;
		public Vector3 destination;
		public bool SetDestination(Vector3 target) { destination = target; return true; }
	}
}
