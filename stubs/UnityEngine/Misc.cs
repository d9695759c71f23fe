// Stand-in for the Unity engine (the host program, not rebuilt here): time, screen, input, camera, GUI elements and
// immediate GUI, PlayerPrefs, levels, Resources, WWW over real HTTP, the Android bridge (recorded: the device is
// not here), logging and the plain components the scripts touch. Nothing is rendered.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Host writes the Input fields, and World.Frame advances Time.time once per frame and ends it
	/// with Input.EndFrame, so a press or key lasts a single frame. GUI controls, Camera.main,
	/// Application and Resources read that shared state and World's lists of objects, levels and
	/// resources rather than a rendered scene.
	/// </summary>
	public static class Time
	{
		public static float time, timeScale = 1;
		/// <summary>
		/// Every frame lasts 0.02 s times timeScale here, unlike Unity, where deltaTime is the
		/// measured length of the last frame.
		/// </summary>
		public static float deltaTime { get { return 0.02f * timeScale; } }
		public static float fixedDeltaTime { get { return 0.02f * timeScale; } }
	}

	public static class Screen
	{
		public static int width = 720, height = 1280, sleepTimeout;
	}

	public enum KeyCode { None, Escape, LeftArrow, RightArrow, UpArrow, DownArrow, Space, Return }

	public static class Input
	{
		internal static bool down, held, up;
		internal static Vector3 mouse;
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static Vector3 acceleration;
		public static Vector3 mousePosition { get { return mouse; } }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		/// <summary>A key the host presses is down and held for one frame.</summary>
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		internal static void EndFrame() { down = up = false; keys.Clear(); }
		internal static void Reset() { EndFrame(); held = false; mouse = Vector3.zero; acceleration = Vector3.zero; }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public static Camera main
		{
			get
			{
				foreach (GameObject g in World.objects)
					if (g.tag == "MainCamera" && g.activeInHierarchy) { Camera c = g.GetComponent<Camera>(); if (c && c.enabled) return c; }
				return null;
			}
		}
		float HalfTan { get { return Mathf.Sin(fieldOfView * Mathf.Deg2Rad / 2) / Mathf.Cos(fieldOfView * Mathf.Deg2Rad / 2); } }
		Vector3 Through(float vx, float vy)
		{
			float t = HalfTan;
			return transform.forward + transform.right * ((2 * vx - 1) * t * aspect) + transform.up * ((2 * vy - 1) * t);
		}
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(transform.position, Through(position.x / Screen.width, position.y / Screen.height)); }
		public Vector3 ViewportToWorldPoint(Vector3 position) { return transform.position + Through(position.x, position.y) * position.z; }
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float t = HalfTan;
			return new Vector3((l.x / (l.z * t * aspect) + 1) / 2 * Screen.width, (l.y / (l.z * t) + 1) / 2 * Screen.height, l.z);
		}
	}

	public class Texture : Object { }
	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(string name) { this.name = name; }
	}
	public class Font : Object { }
	public class AudioClip : Object { }
	public class Material : Object { public Color color = Color.white; }
	public class Mesh : Object { public Vector3[] vertices = new Vector3[0]; public int[] triangles = new int[0]; }
	public class TextAsset : Object { public string text; }

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
		/// <summary>The texture's rect on the screen in pixels, origin bottom-left.</summary>
		public Rect GetScreenRect()
		{
			Vector3 p = transform.position, s = transform.localScale;
			return new Rect(p.x * Screen.width - s.x * Screen.width / 2 + pixelInset.x, p.y * Screen.height - s.y * Screen.height / 2 + pixelInset.y,
				s.x * Screen.width + pixelInset.width, s.y * Screen.height + pixelInset.height);
		}
	}
	public class GUIText : Behaviour { public string text = ""; public int fontSize; public Color color = Color.white; }
	public class TextMesh : Component { public string text = ""; }
	public class Light : Behaviour { }
	public class Renderer : Component { public Material material = new Material(); public bool enabled = true; }
	public class MeshFilter : Component { public Mesh sharedMesh; }
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		/// <summary>What played, in order.</summary>
		public List<AudioClip> played = new List<AudioClip>();
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Nothing plays and isPlaying never turns false here, unlike Unity, where it drops once
		/// the clip ends.
		/// </summary>
		public void Play() { isPlaying = true; played.Add(clip); }
		public void PlayOneShot(AudioClip c) { played.Add(c); }
	}
	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public float speed = 1;
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
	}
	public class ParticleEmitter : Component { public bool emit; }
	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public sealed class WaitForSeconds { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public sealed class Coroutine { internal World.Routine routine; }
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	public class HideInInspector : Attribute { }

	/// <summary>
	/// Values live in memory only and are lost with the process, unlike Unity, which saves them on
	/// the device.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : ""; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public class AsyncOperation { public bool isDone { get { return true; } } }

	public static class Application
	{
		public static int loadedLevel = -1;
		public static string loadedLevelName = "";
		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(int index) { World.pendingLevel = index; }
		public static void LoadLevel(string name) { World.pendingLevel = name; }
		public static AsyncOperation LoadLevelAsync(int index) { LoadLevel(index); return new AsyncOperation(); }
		public static float GetStreamProgressForLevel(string name) { return World.levels.Values.Any(l => l.Key == name) ? 1 : 0; }
		public static void OpenURL(string url) { World.opened.Add(url); Debug.Log("OpenURL " + url); }
	}

	public static class Resources
	{
		/// <summary>An asset the host registered, else Resources/PATH.xml or .txt beside the program as a TextAsset.</summary>
		public static Object Load(string path)
		{
			Object o;
			if (World.resources.TryGetValue(path, out o)) return o;
			foreach (string ext in new[] { ".xml", ".txt" })
			{
				string f = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
				if (File.Exists(f)) return new TextAsset { name = path, text = File.ReadAllText(f) };
			}
			return null;
		}
	}

	/// <summary>A real HTTP GET, made at construction and bounded by a few seconds.</summary>
	public class WWW
	{
		static readonly System.Net.Http.HttpClient client = new System.Net.Http.HttpClient { Timeout = TimeSpan.FromSeconds(4) };
		public string url, error, text = "";
		public byte[] bytes = new byte[0];
		public WWW(string url)
		{
			this.url = url;
			try
			{
				using (System.Net.Http.HttpResponseMessage r = client.GetAsync(url).GetAwaiter().GetResult())
				{
					bytes = r.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
					text = System.Text.Encoding.UTF8.GetString(bytes);
					if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
			}
			catch (Exception e) { error = e.GetBaseException().Message; }
		}
		/// <summary>
		/// Always true here, as the request finished in the constructor, unlike Unity, where it
		/// stays false until the download ends.
		/// </summary>
		public bool isDone { get { return true; } }
		/// <summary>Named after the url; not decoded.</summary>
		public Texture2D texture { get { return new Texture2D(url); } }
	}

	/// <summary>The Android side is a device this machine lacks: calls are recorded and logged.</summary>
	public class AndroidJavaClass
	{
		string className;
		public AndroidJavaClass(string className) { this.className = className; }
		public void CallStatic(string methodName, params object[] args)
		{
			string call = className + "." + methodName + "(" + string.Join(", ", args) + ")";
			World.androidCalls.Add(call);
			Debug.Log("Android " + call);
		}
		/// <summary>
		/// Gives default(T) whatever the call would return, unlike Unity, which returns the Java
		/// method's result.
		/// </summary>
		public T CallStatic<T>(string methodName, params object[] args) { CallStatic(methodName, args); return default(T); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}

	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public class GUIStyleState { public Color textColor; }
	public class GUIStyle { public GUIStyleState normal = new GUIStyleState(); public FontStyle fontStyle; public Font font; public int fontSize; }

	/// <summary>Immediate GUI: GUI space has its origin top-left; nothing is drawn.</summary>
	public static class GUI
	{
		public static Color color = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		static Vector2 Mouse { get { return new Vector2(Input.mouse.x, Screen.height - Input.mouse.y); } }
		/// <summary>
		/// True on the frame the mouse goes down inside the rect, unlike Unity, where a button
		/// fires when the mouse is released over it.
		/// </summary>
		public static bool Button(Rect position, string text) { return Input.GetMouseButtonDown(0) && position.Contains(Mouse); }
		public static bool RepeatButton(Rect position, string text) { return Input.GetMouseButton(0) && position.Contains(Mouse); }
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			if (!Input.GetMouseButton(0) || !position.Contains(Mouse)) return value;
			return leftValue + (Mouse.x - position.x) / position.width * (rightValue - leftValue);
		}
		public static void Label(Rect position, string text) { }
		public static void DrawTexture(Rect position, Texture image) { }
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { GUI.matrix = new Matrix4x4 { angle = GUI.matrix.angle + angle, pivot = pivotPoint }; }
	}
}
