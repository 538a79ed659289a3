// Stands in for the Unity player loop and its scene/asset machinery (the Host API the Player and tests drive): scenes, prefabs, frames, messages, coroutines, destroy, device input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static Dictionary<string, Action<GameObject>> Prefabs = new Dictionary<string, Action<GameObject>>();
		public static HashSet<string> Materials = new HashSet<string>();
		public static Action<GameObject> OnBuilt;
		public static Action<string> Output = Console.WriteLine;
		public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static SystemLanguage Language = Enum.TryParse(Environment.GetEnvironmentVariable("GAME_LANGUAGE"), out SystemLanguage l) ? l : SystemLanguage.English;
		public static string SceneName { get; private set; }
		static int s_nSceneFrame;
		/// <summary>True once the loaded scene has run a frame (is on screen, so a touch can reach it).</summary>
		public static bool SceneShown { get { return s_nFrame > s_nSceneFrame; } }

		static string s_strSave;
		public static string PersistentDataPath
		{
			get
			{
				if (s_strSave == null) s_strSave = Environment.GetEnvironmentVariable("GAME_SAVE_DIR") ?? Path.Combine(AppContext.BaseDirectory, "save");
				Directory.CreateDirectory(s_strSave);
				return s_strSave;
			}
			set { s_strSave = value; }
		}

		internal static readonly List<GameObject> s_Objects = new List<GameObject>();
		static readonly List<Object> s_Kill = new List<Object>();
		static readonly Dictionary<string, GameObject> s_Templates = new Dictionary<string, GameObject>();
		static List<GameObject> s_Build;
		internal static string s_strLevel;
		internal static int s_nFrame;

		public static IEnumerable<GameObject> Objects { get { return s_Objects.Where(o => !o.m_bDead).ToArray(); } }

		internal static void Register(GameObject go)
		{
			s_Objects.Add(go);
			if (s_Build != null) { s_Build.Add(go); go.m_bBuilding = true; }
		}

		// Runs a builder with Awake/OnEnable held back; OnBuilt sees each root first.
		static void Build(Action build)
		{
			List<GameObject> prev = s_Build, list = s_Build = new List<GameObject>();
			try
			{
				build();
				foreach (GameObject root in list.Where(o => o.transform.m_Parent == null).ToArray()) OnBuilt?.Invoke(root);
			}
			finally { s_Build = prev; }
			foreach (GameObject o in list) o.m_bBuilding = false;
			foreach (GameObject o in list)
				if (o.activeInHierarchy) foreach (Component c in o.m_Comps.ToArray()) Wake(c);
		}

		internal static void Wake(Component c)
		{
			if (c.m_bAwake || c.m_bDead) return;
			c.m_bAwake = true;
			Call(c, "Awake");
			if (c is Behaviour b && b.enabled && !c.m_bDead && c.m_Go.activeInHierarchy) Call(c, "OnEnable");
		}

		internal static void ActiveChanged(GameObject go, bool bBefore)
		{
			bool bNow = go.activeInHierarchy;
			if (bNow != bBefore && !go.m_bBuilding) Activate(go, bNow);
		}
		static void Activate(GameObject go, bool bOn)
		{
			foreach (Component c in go.m_Comps.ToArray())
			{
				if (bOn) { if (!c.m_bAwake) Wake(c); else if (c is Behaviour b && b.enabled) Call(c, "OnEnable"); }
				else if (c.m_bAwake && c is Behaviour b && b.enabled) Call(c, "OnDisable");
			}
			foreach (Transform t in go.transform.m_Children.ToArray()) if (t.m_Go.m_bActive) Activate(t.m_Go, bOn);
		}

		// ---- messages by name (private methods too, as Unity does)
		static readonly Dictionary<(Type, string, Type), MethodInfo> s_Methods = new Dictionary<(Type, string, Type), MethodInfo>();
		static MethodInfo Method(Type type, string name, Type argType)
		{
			if (s_Methods.TryGetValue((type, name, argType), out MethodInfo found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name) continue;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 1 && argType != null && ps[0].ParameterType.IsAssignableFrom(argType)) { found = m; break; }
					if (ps.Length == 0 && found == null) found = m;
				}
			return s_Methods[(type, name, argType)] = found;
		}

		internal static bool Call(Component c, string name, object arg = null)
		{
			if (!(c is MonoBehaviour)) return false;
			MethodInfo m = Method(c.GetType(), name, arg?.GetType());
			if (m == null) return false;
			try
			{
				object r = m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null);
				// Any message method that returns IEnumerator is run as a coroutine, Update and
				// Awake included, where Unity allows this only for Start and some event messages.
				if (r is IEnumerator e) StartCoroutine((MonoBehaviour)c, e);
			}
			catch (TargetInvocationException ex) { LogException(ex.InnerException); }
			return true;
		}

		internal static void LogException(Exception ex)
		{
			MethodBase at = new System.Diagnostics.StackTrace(ex).GetFrame(0)?.GetMethod();
			Output(ex.GetType().Name + ": " + ex.Message + (at == null ? "" : " (at " + at.DeclaringType?.Name + "." + at.Name + ")"));
		}

		internal static void Send(GameObject go, string name, object arg, bool bRequire)
		{
			if (!go.activeInHierarchy) return;
			bool bDone = false;
			foreach (Component c in go.m_Comps.ToArray()) bDone |= Call(c, name, arg);
			if (!bDone && bRequire) Output("SendMessage " + name + " has no receiver!");
		}

		// ---- coroutines
		class Routine
		{
			public MonoBehaviour Owner;
			public readonly Stack<IEnumerator> Stack = new Stack<IEnumerator>();
			public Coroutine Handle = new Coroutine(), Until;
			public float WakeAt;
			public int Frame;
		}
		static readonly List<Routine> s_Routines = new List<Routine>();

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator e)
		{
			Routine r = new Routine { Owner = owner };
			r.Stack.Push(e);
			s_Routines.Add(r);
			Step(r);
			return r.Handle;
		}

		static void Step(Routine r)
		{
			r.Frame = s_nFrame;
			r.Until = null;
			while (r.Stack.Count > 0)
			{
				IEnumerator top = r.Stack.Peek();
				try { if (!top.MoveNext()) { r.Stack.Pop(); continue; } }
				catch (Exception ex) { LogException(ex); break; }
				object cur = top.Current;
				if (cur is IEnumerator inner) { r.Stack.Push(inner); continue; }
				if (cur is WaitForSeconds w) r.WakeAt = Time.time + w.m_fSeconds;
				if (cur is Coroutine co) r.Until = co;
				return;
			}
			r.Handle.m_bDone = true;
		}

		static void RunCoroutines()
		{
			foreach (Routine r in s_Routines.ToArray())
			{
				if (r.Handle.m_bDone || r.Frame == s_nFrame) continue;
				if (!r.Owner || !r.Owner.m_Go.activeInHierarchy) { r.Handle.m_bDone = true; continue; }
				if ((r.Until != null && !r.Until.m_bDone) || Time.time < r.WakeAt - 1e-4f) continue;
				Step(r);
			}
			s_Routines.RemoveAll(r => r.Handle.m_bDone);
		}

		// ---- objects, destroy, scenes
		internal static Object Instantiate(Object original, Vector3? pos, Quaternion? rot)
		{
			if (original is Material mat) return new Material(mat);
			GameObject tpl = original as GameObject;
			// Only prefab templates can be copied here, so a GameObject taken from the scene
			// throws, though Unity copies it.
			if (!tpl || tpl.m_strPrefab == null) throw new ArgumentException("The Object you want to instantiate is null or not a prefab.");
			GameObject go = null;
			Build(() =>
			{
				go = new GameObject(tpl.name + "(Clone)");
				Prefabs[tpl.m_strPrefab](go);
				if (pos.HasValue) go.transform.position = pos.Value;
				if (rot.HasValue) go.transform.rotation = rot.Value;
			});
			return go;
		}

		internal static void Destroy(Object obj)
		{
			if (Object.Alive(obj) && !s_Kill.Contains(obj)) s_Kill.Add(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if (!Object.Alive(obj)) return;
			if (obj is GameObject go)
			{
				bool bActive = go.activeInHierarchy;
				foreach (Component c in go.m_Comps.ToArray()) Kill(c, bActive);
				foreach (Transform t in go.transform.m_Children.ToArray()) DestroyNow(t.m_Go);
				go.m_bDead = true;
				go.transform.m_Parent?.m_Children.Remove(go.transform);
				go.transform.m_Parent = null;
				s_Objects.Remove(go);
			}
			else if (obj is Component c && !(c is Transform))
			{
				Kill(c, c.m_Go.activeInHierarchy);
				c.m_Go.m_Comps.Remove(c);
			}
			else obj.m_bDead = true;
		}
		static void Kill(Component c, bool bActive)
		{
			if (c.m_bAwake && bActive && c is Behaviour b && b.enabled) Call(c, "OnDisable");
			if (c.m_bAwake) Call(c, "OnDestroy");
			c.m_bDead = true;
		}

		public static void LoadScene(string name)
		{
			s_strLevel = null;
			foreach (GameObject o in s_Objects.ToArray()) if (o.transform.m_Parent == null && !o.m_bKeep) DestroyNow(o);
			SceneName = name;
			s_nSceneFrame = s_nFrame;
			Output("scene: " + name);
			if (Scenes.TryGetValue(name, out Action build)) Build(build);
			else Output("scene " + name + " is not in the scene table");
		}

		internal static Object Load(string path)
		{
			if (Prefabs.ContainsKey(path))
			{
				if (!s_Templates.TryGetValue(path, out GameObject tpl))
					s_Templates[path] = tpl = new GameObject(path.Substring(path.LastIndexOf('/') + 1), true) { m_strPrefab = path };
				return tpl;
			}
			foreach (string ext in new[] { ".txt", ".tsv", ".csv", ".bytes" })
			{
				string file = Path.Combine(ResourcesPath, path + ext);
				if (File.Exists(file)) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
			}
			return Materials.Contains(path) ? new Material { name = path } : null;
		}

		// ---- the frame
		public static void Frame()
		{
			s_nFrame++;
			Time.s_fTime += Time.deltaTime;
			// Objects created or woken during this frame are left out of this frame's Start,
			// Update and LateUpdate passes.
			MonoBehaviour[] all = s_Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.m_Comps.OfType<MonoBehaviour>()).ToArray();
			foreach (MonoBehaviour c in all)
				if (c.m_bAwake && !c.m_bStarted && Live(c)) { c.m_bStarted = true; Call(c, "Start"); }
			foreach (MonoBehaviour c in all) if (c.m_bStarted && Live(c)) Call(c, "Update");
			RunCoroutines();
			foreach (MonoBehaviour c in all) if (c.m_bStarted && Live(c)) Call(c, "LateUpdate");
			// Physics steps once after LateUpdate and no FixedUpdate message is sent, where Unity
			// runs FixedUpdate and physics before Update.
			Physics.Step();
			// Objects are removed at the end of the frame, so one destroyed during Update still
			// gets its LateUpdate that frame.
			while (s_Kill.Count > 0) { Object o = s_Kill[0]; s_Kill.RemoveAt(0); DestroyNow(o); }
			Input.EndFrame();
			if (s_strLevel != null) LoadScene(s_strLevel);
		}
		static bool Live(MonoBehaviour c) { return !c.m_bDead && c.enabled && c.m_Go.activeInHierarchy; }

		public static void Run(float seconds)
		{
			for (int i = 0, n = (int)Math.Round(seconds / Time.c_fStep); i < n; i++) Frame();
		}

		public static void Reset()
		{
			foreach (GameObject o in s_Objects.ToArray()) if (o.transform.m_Parent == null) DestroyNow(o);
			s_Kill.Clear();
			s_Routines.Clear();
			Physics.s_Contacts.Clear();
			Input.Clear();
			s_strLevel = null;
			SceneName = null;
			Time.timeScale = 1f;
			Purchasing.StandardPurchasingModule.PurchasesPay = false;
			Advertisements.Advertisement.s_bReady = false;
			GoogleMobileAds.Api.RewardBasedVideoAd.Instance.m_bLoaded = false;
		}

		// ---- device input
		public static void SetKey(KeyCode key, bool down) { Input.SetKey(key, down); }

		class Touch { public float x, y; public int begin, end = int.MaxValue; }
		static readonly Dictionary<string, Touch> s_Axes = new Dictionary<string, Touch>();
		public static void SetAxis(string name, float x, float y)
		{
			if (!s_Axes.TryGetValue(name, out Touch t) || t.end != int.MaxValue) s_Axes[name] = t = new Touch { begin = s_nFrame + 1 };
			t.x = x;
			t.y = y;
		}
		public static void ReleaseAxis(string name)
		{
			if (s_Axes.TryGetValue(name, out Touch t) && t.end == int.MaxValue) { t.x = t.y = 0; t.end = s_nFrame + 1; }
		}
		public static int GetTouch(string name, out float x, out float y)
		{
			x = y = 0;
			if (!s_Axes.TryGetValue(name, out Touch t)) return 4;
			if (t.end != int.MaxValue) return s_nFrame <= t.end ? 3 : 4;
			x = t.x;
			y = t.y;
			return s_nFrame <= t.begin ? 0 : 1;
		}
		internal static void ClearAxes() { s_Axes.Clear(); }
	}
}
