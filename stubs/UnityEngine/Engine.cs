// Stands in for UnityEngine's services and plain components: Time, Input, Resources, Application, Screen, SystemInfo, Debug, WWW, Camera, Light, Renderer, Material, Skybox, Animator, AudioSource, assets, UnityEvent; and the namespaces src/ only imports.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
	public static class Time
	{
		internal const float c_fStep = 1f / 30f;
		internal static float s_fTime;
		public static float timeScale { get; set; } = 1f;
		/// <summary>
		/// Every frame advances a fixed 1/30 s scaled by timeScale, where Unity measures the real
		/// time the last frame took.
		/// </summary>
		public static float deltaTime { get { return c_fStep * timeScale; } }
		public static float time { get { return s_fTime; } }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, LeftShift = 304, LeftControl = 306, Mouse0 = 323, Mouse1, Mouse2
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>(), s_Prev = new HashSet<KeyCode>();
		internal static void SetKey(KeyCode key, bool down) { if (down) s_Held.Add(key); else s_Held.Remove(key); }
		internal static void EndFrame() { s_Prev.Clear(); s_Prev.UnionWith(s_Held); }
		internal static void Clear() { s_Held.Clear(); s_Prev.Clear(); Host.ClearAxes(); }
		public static bool GetKey(KeyCode key) { return s_Held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_Held.Contains(key) && !s_Prev.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !s_Held.Contains(key) && s_Prev.Contains(key); }
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		/// <summary>
		/// This is always the centre of the screen, where Unity gives the mouse's current position.
		/// </summary>
		public static Vector3 mousePosition { get { return new Vector3(Screen.width / 2, Screen.height / 2, 0); } }

		// A held axis of that name, else the keys Unity's default input settings bind to it.
		public static float GetAxis(string axisName)
		{
			if (Host.GetTouch(axisName, out float x, out float y) < 3) return x;
			KeyCode neg = axisName == "Horizontal" ? KeyCode.LeftArrow : KeyCode.DownArrow, pos = axisName == "Horizontal" ? KeyCode.RightArrow : KeyCode.UpArrow;
			KeyCode neg2 = axisName == "Horizontal" ? KeyCode.A : KeyCode.S, pos2 = axisName == "Horizontal" ? KeyCode.D : KeyCode.W;
			// An axis other than these two gives 0 here, where Unity reports that the axis is not
			// set up; the two key axes also jump straight to -1, 0 or 1, with none of Unity's
			// smoothing.
			if (axisName != "Horizontal" && axisName != "Vertical") return 0;
			return (GetKey(pos) || GetKey(pos2) ? 1 : 0) - (GetKey(neg) || GetKey(neg2) ? 1 : 0);
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Output(message == null ? "Null" : message.ToString()); }
	}

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew,
		Hungarian, Icelandic = 19, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
		Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown, Hugarian = 18
	}

	public static class Application
	{
		public static string persistentDataPath { get { return Host.PersistentDataPath; } }
		public static SystemLanguage systemLanguage { get { return Host.Language; } }
		public static void LoadLevel(string name) { Host.s_strLevel = name; }
		/// <summary>
		/// The link is only printed, where Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Host.Output("open url: " + url); }
	}

	public static class Screen
	{
		static readonly string[] s_Size = (Environment.GetEnvironmentVariable("GAME_SCREEN") ?? "1280x720").Split('x');
		public static int width { get; private set; } = int.TryParse(s_Size[0], out int w) ? w : 1280;
		public static int height { get; private set; } = s_Size.Length > 1 && int.TryParse(s_Size[1], out int h) ? h : 720;
		/// <summary>
		/// The fullscreen flag is ignored and the new size is set at once.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
	}

	public static class SystemInfo
	{
		/// <summary>
		/// This comes from GAME_DEVICE_ID or a hash of the machine name, not from the device as in
		/// Unity.
		/// </summary>
		public static string deviceUniqueIdentifier { get; } = Environment.GetEnvironmentVariable("GAME_DEVICE_ID")
			?? Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant();
	}

	public static class Resources
	{
		public static Object Load(string path) { return Host.Load(path); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object o = Host.Load(path);
			if (o != null && systemTypeInstance.IsInstanceOfType(o)) return o;
			// A missing AudioClip path gives a new empty clip named after the path, where Unity
			// gives null.
			return systemTypeInstance == typeof(AudioClip) ? new AudioClip { name = path } : null;
		}
	}

	public class TextAsset : Object
	{
		readonly byte[] m_Bytes;
		internal TextAsset(byte[] data) { m_Bytes = data; }
		public string text { get { return new System.IO.StreamReader(new System.IO.MemoryStream(m_Bytes), System.Text.Encoding.UTF8).ReadToEnd(); } }
	}

	public sealed class AudioClip : Object { internal AudioClip() { } }

	public class Material : Object
	{
		internal Material() { }
		public Material(Material source) { name = source.name + "(Clone)"; color = source.color; }
		public Color color { get; set; } = Color.white;
	}

	public sealed class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}

	// Done synchronously in the constructor; a coroutine that yields it resumes on the next frame.
	public sealed class WWW
	{
		static readonly HttpClient s_Http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form)
		{
			try
			{
				using HttpResponseMessage r = form == null ? s_Http.GetAsync(url).Result : s_Http.PostAsync(url, new FormUrlEncodedContent(form.m_Fields)).Result;
				text = r.Content.ReadAsStringAsync().Result;
				if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
			}
			catch (Exception ex) { text = ""; error = (ex.InnerException ?? ex).Message; }
		}
		public bool isDone { get { return true; } }
		public string text { get; }
		public string error { get; }
	}

	public sealed class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public float orthographicSize { get; set; } = 5f;
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);

		public static Camera main
		{
			get
			{
				// A camera named "Main Camera" is also accepted without the MainCamera tag, where
				// Unity goes by the tag alone.
				return Host.s_Objects.Where(o => o.activeInHierarchy && (o.tag == "MainCamera" || o.name == "Main Camera"))
					.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}

		float PixelWidth { get { return Screen.width * rect.width; } }
		float PixelHeight { get { return Screen.height * rect.height; } }
		float TanHalfFov { get { return (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }
		float Aspect { get { return PixelHeight > 0 ? PixelWidth / PixelHeight : 1f; } }

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3(0.5f + v.x / (v.z * TanHalfFov * Aspect) * 0.5f, 0.5f + v.y / (v.z * TanHalfFov) * 0.5f, v.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(rect.x * Screen.width + v.x * PixelWidth, rect.y * Screen.height + v.y * PixelHeight, v.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Vector3 local = new Vector3((position.x - 0.5f) * 2f * TanHalfFov * Aspect * position.z, (position.y - 0.5f) * 2f * TanHalfFov * position.z, position.z);
			return transform.position + transform.rotation * local;
		}
		public Ray ScreenPointToRay(Vector3 pos)
		{
			Vector3 v = new Vector3((pos.x - rect.x * Screen.width) / PixelWidth, (pos.y - rect.y * Screen.height) / PixelHeight, 1f);
			return new Ray(transform.position, ViewportToWorldPoint(v) - transform.position);
		}
	}

	public sealed class Light : Behaviour
	{
		public float intensity { get; set; } = 1f;
		public float shadowStrength { get; set; } = 1f;
		public Color color { get; set; } = Color.white;
	}

	public class Renderer : Component
	{
		Material m_Material;
		public bool enabled { get; set; } = true;
		public Material material { get { return m_Material ?? (m_Material = new Material { name = name }); } set { m_Material = value; } }
	}
	public sealed class MeshRenderer : Renderer { }

	public sealed class Skybox : Behaviour
	{
		public Material material { get; set; }
	}

	// Records the state last played; nothing is animated.
	public class Animator : Behaviour
	{
		public string state { get; private set; }
		public void Play(string stateName) { state = stateName; }
		public void Play(string stateName, int layer) { state = stateName; }
		public void CrossFade(string stateName, float normalizedTransitionDuration) { state = stateName; }
		public void CrossFade(string stateName, float normalizedTransitionDuration, int layer) { state = stateName; }
		public void Stop() { }
		public void StopPlayback() { }
	}

	// Records the clip last played; nothing is heard.
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public AudioClip played { get; private set; }
		public bool isPlaying { get; private set; }
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float spatialBlend { get; set; }
		public float volume { get; set; } = 1f;
		public void Play() { played = clip; isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
	}
}

namespace UnityEngine.Events
{
	/// <summary>
	/// These are empty types, with none of Unity's AddListener or Invoke.
	/// </summary>
	public class UnityEvent { }
	public class UnityEvent<T0> { }
	public class UnityEvent<T0, T1> { }
	public class UnityEvent<T0, T1, T2> { }
}

namespace UnityEngine.UI { class Marker { } }
namespace UnityEngine.SceneManagement { class Marker { } }
namespace UnityEngine.EventSystems { class Marker { } }
namespace UnityEngine.SocialPlatforms { class Marker { } }
namespace GooglePlayGames { class Marker { } }
namespace GooglePlayGames.BasicApi { class Marker { } }
namespace Stores { class Marker { } }
