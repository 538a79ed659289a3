// Stands in for UnityEngine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform, Coroutine, WaitForSeconds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string m_strName;
		internal bool m_bDead;
		public virtual string name { get { return m_strName; } set { m_strName = value; } }
		internal static bool Alive(Object o) { return (object)o != null && !o.m_bDead; }
		public static implicit operator bool(Object o) { return Alive(o); }
		public static bool operator ==(Object x, Object y) { return (object)x == null || (object)y == null ? !Alive(x) && !Alive(y) : ReferenceEquals(x, y); }
		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public override bool Equals(object o) { return o is Object ob ? this == ob : o == null && !Alive(this); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public static Object Instantiate(Object original) { return Host.Instantiate(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Host.Instantiate(original, position, rotation); }
		public static void Destroy(Object obj) { Host.Destroy(obj); }
		public static void DestroyImmediate(Object obj) { Host.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go) go.transform.root.gameObject.m_bKeep = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Comps = new List<Component>();
		internal bool m_bActive = true, m_bKeep, m_bBuilding;
		internal string m_strPrefab;
		readonly Transform m_Transform;
		/// <summary>
		/// Any string is accepted as a tag here. Unity throws when the tag is not defined in the
		/// project's tag list.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		internal GameObject(string name, bool bTemplate)
		{
			this.name = name;
			m_Transform = new Transform { m_Go = this };
			m_Comps.Add(m_Transform);
			if (!bTemplate) Host.Register(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return m_Transform; } }
		public bool activeSelf { get { return m_bActive; } }
		public bool activeInHierarchy { get { return m_bActive && m_strPrefab == null && !m_bDead && (m_Transform.m_Parent == null || m_Transform.m_Parent.m_Go.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (m_bActive == value) return;
			bool bBefore = activeInHierarchy;
			m_bActive = value;
			Host.ActiveChanged(this, bBefore);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(req.m_Type) == null) AddComponent(req.m_Type);
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.m_Go = this;
			m_Comps.Add(c);
			if (activeInHierarchy && !m_bBuilding) Host.Wake(c);
			return c;
		}

		public Component GetComponent(Type type) { return m_Comps.FirstOrDefault(c => type.IsInstanceOfType(c)); }
		public T GetComponent<T>() { return m_Comps.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return m_Comps.OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			Collect(transform, includeInactive, list);
			return list.ToArray();
		}
		static void Collect<T>(Transform t, bool bAll, List<T> list)
		{
			if (!bAll && !t.m_Go.activeInHierarchy) return;
			list.AddRange(t.m_Go.m_Comps.OfType<T>());
			foreach (Transform c in t.m_Children) Collect(c, bAll, list);
		}
		/// <summary>
		/// The walk goes up from this object without checking whether each object is active.
		/// Unity's GetComponentInParent skips inactive objects by default.
		/// </summary>
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.m_Parent)
			{
				T c = t.m_Go.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value) { Host.Send(this, methodName, value, true); }

		/// <summary>
		/// Find matches the whole name only. Unity's GameObject.Find treats a name containing '/'
		/// as a path through the hierarchy, but this stub compares such a name as plain text.
		/// </summary>
		public static GameObject Find(string name) { return Host.s_Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy); }
		/// <summary>
		/// Here and in FindGameObjectsWithTag, a tag that is not defined just finds nothing: null
		/// here, or an empty array below. Unity throws for such a tag instead.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return Host.s_Objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Host.s_Objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray(); }
	}

	public class Component : Object
	{
		internal GameObject m_Go;
		internal bool m_bAwake, m_bStarted;
		public GameObject gameObject { get { return m_Go; } }
		public Transform transform { get { return m_Go.transform; } }
		public override string name { get { return m_Go.name; } set { m_Go.name = value; } }
		public string tag { get { return m_Go.tag; } set { m_Go.tag = value; } }
		public T GetComponent<T>() { return m_Go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return m_Go.GetComponent(type); }
		public T[] GetComponents<T>() { return m_Go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return m_Go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return m_Go.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_Go.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return m_Go.GetComponentInParent<T>(); }
		public void SendMessage(string methodName, object value = null) { m_Go.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		bool m_bEnabled = true;
		public bool enabled
		{
			get { return m_bEnabled; }
			set
			{
				if (m_bEnabled == value) return;
				m_bEnabled = value;
				if (m_bAwake && !m_bDead && m_Go.activeInHierarchy) Host.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction { internal bool m_bDone; }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_fSeconds;
		public WaitForSeconds(float seconds) { m_fSeconds = seconds; }
	}

	public class Transform : Component
	{
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Vector3 position
		{
			get { return m_Parent == null ? localPosition : m_Parent.TransformPoint(localPosition); }
			set { localPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return m_Parent == null ? localRotation : m_Parent.rotation * localRotation; }
			set { localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}
		public Vector3 lossyScale { get { return m_Parent == null ? localScale : Vector3.Scale(m_Parent.lossyScale, localScale); } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = localPosition + localRotation * Vector3.Scale(localScale, p);
			return m_Parent == null ? v : m_Parent.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (m_Parent != null) p = m_Parent.InverseTransformPoint(p);
			p = Quaternion.Inverse(localRotation) * (p - localPosition);
			return Div(p, localScale);
		}
		static float Div(float a, float b) { return Math.Abs(b) < 1e-9f ? 0 : a / b; }
		static Vector3 Div(Vector3 a, Vector3 b) { return new Vector3(Div(a.x, b.x), Div(a.y, b.y), Div(a.z, b.z)); }

		public Transform parent { get { return m_Parent; } set { SetParent(value); } }
		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if ((object)p == m_Parent) return;
			for (Transform t = p; t != null; t = t.m_Parent) if (t == this) return;
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			bool bBefore = m_Go.activeInHierarchy;
			m_Parent?.m_Children.Remove(this);
			m_Parent = p;
			p?.m_Children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				localScale = Div(scale, p == null ? Vector3.one : p.lossyScale);
			}
			Host.ActiveChanged(m_Go, bBefore);
		}

		public Transform root { get { Transform t = this; while (t.m_Parent != null) t = t.m_Parent; return t; } }
		public int childCount { get { return m_Children.Count; } }
		public Transform GetChild(int index) { return m_Children[index]; }
		public void DetachChildren() { foreach (Transform c in m_Children.ToArray()) c.SetParent(null); }
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				t = t.m_Children.FirstOrDefault(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string n) { return Find(n); }

		public void Translate(Vector3 translation) { position += rotation * translation; }
		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }
		public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle)); }
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d);
		}
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal Type m_Type;
		public RequireComponent(Type requiredComponent) { m_Type = requiredComponent; }
	}
}
