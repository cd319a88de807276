// Stand-in for the Unity engine (UnityEngine): only the members the game's scripts call, plus the
// engine's own part of running scripts (messages found by name, frames, coroutines). Scene objects,
// transforms, components, PlayerPrefs and maths are real; physics, animation, rendering and sound
// keep their values and do not simulate. The host (the example or a test) drives it through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The host's handle on the stand-in engine: scene loading, frames and time.</summary>
	public static class Engine
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
		internal static bool loading;

		/// <summary>Drops every object, as loading a new scene does. PlayerPrefs stay.</summary>
		public static void Reset()
		{
			foreach (var go in all.ToArray()) foreach (var c in go.components.ToArray()) if (c is MonoBehaviour mb) mb.coroutines.Clear();
			all.Clear(); pendingAwake.Clear(); loading = false;
			// Unity keeps Time.time and Time.frameCount running across scene loads; here Reset
			// sets both back to zero.
			Time.time = 0f; Time.deltaTime = 0.02f; Time.timeScale = 1f; Time.frameCount = 0;
			Input.Reset(); Resources.registered.Clear(); Camera.main = null;
		}

		/// <summary>Objects built between BeginScene and EndScene are awoken together, after their Inspector values are set.</summary>
		public static void BeginScene() { loading = true; }

		public static void EndScene()
		{
			loading = false;
			while (pendingAwake.Count > 0)
			{
				var mb = pendingAwake[0];
				pendingAwake.RemoveAt(0);
				if (mb.gameObject.activeInHierarchy) mb.DoAwake();
				else mb.awakePending = true;
			}
		}

		/// <summary>One frame: Start for new scripts, Update, coroutines, LateUpdate.</summary>
		public static void Frame(float deltaTime = 0.02f)
		{
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.frameCount++;
			var scripts = Scripts();
			foreach (var mb in scripts) if (mb.Runs && !mb.started) { mb.started = true; mb.Call("Start"); }
			foreach (var mb in scripts) if (mb.Runs) mb.Call("Update");
			foreach (var mb in scripts) if (mb.gameObject.activeInHierarchy) mb.StepCoroutines();
			foreach (var mb in scripts) if (mb.Runs) mb.Call("LateUpdate");
			Input.EndFrame();
		}

		public static void Frames(int count, float deltaTime = 0.02f)
		{
			for (int i = 0; i < count; i++) Frame(deltaTime);
		}

		internal static List<MonoBehaviour> Scripts()
		{
			var list = new List<MonoBehaviour>();
			foreach (var go in all.ToArray()) foreach (var c in go.components.ToArray()) if (c is MonoBehaviour mb) list.Add(mb);
			return list;
		}
	}

	public class Object
	{
		internal bool destroyed;
		public string name { get; set; } = "";

		public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ob ? this == ob : false; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		/// <summary>
		/// In Unity, Destroy takes effect at the end of the frame; here the object is gone at once
		/// and OnDestroy runs inside the call.
		/// </summary>
		public static void Destroy(Object o)
		{
			if (o is null) return;
			if (o is GameObject go) go.DestroyTree();
			else if (o is Component c) { c.gameObject.components.Remove(c); c.destroyed = true; if (c is MonoBehaviour mb) mb.Call("OnDestroy"); }
			else o.destroyed = true;
		}

		/// <summary>Copies the object with its children and components; references inside the copy point to the copy.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var src = original as GameObject ?? (original as Component)?.gameObject;
			var map = new Dictionary<object, object>();
			var copy = src.CloneTree(null, map);
			foreach (var pair in map.ToArray()) if (pair.Value is Component c) c.RemapFields(map);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.all.Add(copy);
			copy.AwakeTree();
			return original is Component oc ? (Object)map[oc] : copy;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }
		/// <summary>Listing RectTransform makes the object's transform a RectTransform, as for UI objects.</summary>
		public GameObject(string name, params Type[] componentTypes)
		{
			this.name = name;
			// Only RectTransform is honoured here; other listed types are ignored, unlike Unity,
			// which adds every listed component.
			transform = componentTypes.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			transform.gameObjectValue = this;
			components.Add(transform);
			Engine.all.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy { get { return activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelfValue = value;
			// Unity calls OnDisable when an object is deactivated and OnEnable each time it is
			// reactivated; here reactivation only awakes scripts that are still pending, and
			// deactivation calls nothing.
			if (!was && activeInHierarchy) AwakeTree();
		}

		internal void AwakeTree()
		{
			if (Engine.loading) return;
			foreach (var c in components.ToArray()) if (c is MonoBehaviour mb && (mb.awakePending)) mb.DoAwake();
			foreach (var child in transform.children.ToArray()) if (child.gameObject.activeSelf) child.gameObject.AwakeTree();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T();
			c.gameObjectValue = this;
			components.Add(c);
			if (c is MonoBehaviour mb)
			{
				if (Engine.loading) Engine.pendingAwake.Add(mb);
				else if (activeInHierarchy) mb.DoAwake();
				else mb.awakePending = true;
			}
			return c;
		}

		public T GetComponent<T>() { foreach (var c in components) if (c is T t) return t; return default(T); }
		public Component GetComponent(Type type) { foreach (var c in components) if (type.IsInstanceOfType(c)) return c; return null; }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>() { return transform.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return transform.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName, object value = null)
		{
			foreach (var c in components.ToArray()) if (c is MonoBehaviour mb) mb.Call(methodName, value);
		}

		public static GameObject FindWithTag(string tag)
		{
			// A tag that is not defined gives null in this stub, unlike Unity, which throws.
			foreach (var go in Engine.all) if (!go.destroyed && go.tag == tag && go.activeInHierarchy) return go;
			return null;
		}
		public static GameObject Find(string name) { return Engine.all.FirstOrDefault(g => !g.destroyed && g.name == name && g.activeInHierarchy); }

		internal void DestroyTree()
		{
			foreach (var child in transform.children.ToArray()) child.gameObject.DestroyTree();
			foreach (var c in components.ToArray()) { if (c is MonoBehaviour mb) { mb.Call("OnDestroy"); mb.coroutines.Clear(); } c.destroyed = true; }
			if (transform.parent != null) transform.parent.children.Remove(transform);
			destroyed = true;
			Engine.all.Remove(this);
		}

		internal GameObject CloneTree(Transform parent, Dictionary<object, object> map)
		{
			var copy = new GameObject(name, transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]) { tag = tag, layer = layer, activeSelfValue = activeSelfValue };
			Engine.all.Remove(copy);
			map[this] = copy;
			map[transform] = copy.transform;
			copy.transform.CopyFrom(transform);
			if (parent != null) copy.transform.SetParent(parent, false);
			foreach (var c in components)
			{
				if (c is Transform) continue;
				var cc = c.Clone();
				cc.gameObjectValue = copy;
				copy.components.Add(cc);
				map[c] = cc;
				if (cc is MonoBehaviour mb) { mb.awakePending = true; mb.started = false; mb.coroutines.Clear(); }
			}
			foreach (var child in transform.children.ToArray()) child.gameObject.CloneTree(copy.transform, map);
			if (parent != null) Engine.all.Add(copy);
			return copy;
		}
	}

	public class Component : Object
	{
		internal GameObject gameObjectValue;
		public GameObject gameObject { get { return gameObjectValue; } }
		public Transform transform { get { return gameObjectValue.transform; } }
		public new string name { get { return gameObjectValue.name; } set { gameObjectValue.name = value; } }
		public string tag { get { return gameObjectValue.tag; } set { gameObjectValue.tag = value; } }
		public T GetComponent<T>() { return gameObjectValue.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObjectValue.GetComponent(type); }
		public T[] GetComponents<T>() { return gameObjectValue.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return transform.FindInChildren<T>(false).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return transform.FindInChildren<T>(includeInactive).ToArray(); }
		public void SendMessage(string methodName, object value = null) { gameObjectValue.SendMessage(methodName, value); }

		internal Component Clone() { var c = (Component)MemberwiseClone(); c.OnCloned(); return c; }
		internal virtual void OnCloned() { }

		internal void RemapFields(Dictionary<object, object> map)
		{
			for (var t = GetType(); t != null && t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					var v = f.GetValue(this);
					if (v != null && map.TryGetValue(v, out var nv)) f.SetValue(this, nv);
				}
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field here, so setting it calls neither OnEnable nor OnDisable, as Unity would.
		/// </summary>
		public bool enabled = true;
	}

	public class Coroutine
	{
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awakePending, awoken, started;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();

		internal bool Runs { get { return awoken && enabled && !destroyed && gameObject.activeInHierarchy; } }

		internal void DoAwake()
		{
			awakePending = false;
			if (awoken) return;
			awoken = true;
			Call("Awake");
			Call("OnEnable");
		}

		/// <summary>Calls a message by name, public or private, as the engine does; missing ones are skipped.</summary>
		internal object Call(string method, object arg = null)
		{
			for (var t = GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				var m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == method && x.GetParameters().Length <= 1);
				if (m == null) continue;
				var ps = m.GetParameters();
				object result;
				try { result = m.Invoke(this, ps.Length == 0 ? null : new[] { arg }); }
				catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
				if (result is IEnumerator routine) StartCoroutine(routine);
				return result;
			}
			return null;
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine();
			co.stack.Push(routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		public Coroutine StartCoroutine(string methodName) { return Call(methodName) is IEnumerator ? coroutines.LastOrDefault() : null; }
		public void StopAllCoroutines() { foreach (var c in coroutines) c.done = true; coroutines.Clear(); }

		internal void StepCoroutines()
		{
			foreach (var co in coroutines.ToArray())
			{
				if (co.done) { coroutines.Remove(co); continue; }
				if (co.stack.Peek().Current is Coroutine inner && !inner.done) continue;
				Advance(co);
			}
		}

		// Runs the routine to its next yield; nested routines run inside the same coroutine.
		private void Advance(Coroutine co)
		{
			while (co.stack.Count > 0)
			{
				var top = co.stack.Peek();
				if (!top.MoveNext()) { co.stack.Pop(); continue; }
				var y = top.Current;
				if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
				if (y is Coroutine inner && inner.done) continue;
				return;
			}
			co.done = true;
			coroutines.Remove(co);
		}

		public static void print(object message) { Debug.Log(message); }
	}

	[AttributeUsage(AttributeTargets.All)] public class TooltipAttribute : Attribute { public TooltipAttribute(string t) { } }
	[AttributeUsage(AttributeTargets.All)] public class HeaderAttribute : Attribute { public HeaderAttribute(string t) { } }
	[AttributeUsage(AttributeTargets.All)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.All)] public class RangeAttribute : Attribute { public RangeAttribute(float a, float b) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public class RequireComponent : Attribute { public RequireComponent(Type t) { } }
}

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3(float x, float y) { this.x = x; this.y = y; z = 0f; }
		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
		public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public Vector3 normalized { get { return Normalize(this); } }
		public static Vector3 Normalize(Vector3 v) { float m = v.magnitude; return m > 1e-5f ? v / m : zero; }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		public static float Angle(Vector3 a, Vector3 b)
		{
			float d = (float)Math.Sqrt(a.sqrMagnitude * b.sqrMagnitude);
			if (d < 1e-15f) return 0f;
			return (float)(Math.Acos(Mathf.Clamp(Dot(a, b) / d, -1f, 1f)) * 180.0 / Math.PI);
		}
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }
		public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			float ma = a.magnitude, mb = b.magnitude;
			float angle = Angle(a, b) * Mathf.Deg2Rad;
			if (angle < 1e-4f || ma < 1e-5f || mb < 1e-5f) return Lerp(a, b, t);
			Vector3 axis = Cross(a, b).normalized;
			if (axis.sqrMagnitude < 1e-6f) return Lerp(a, b, t);
			Vector3 dir = Quaternion.AngleAxis(angle * t * Mathf.Rad2Deg, axis) * (a / ma);
			return dir * (ma + (mb - ma) * t);
		}
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 1e-10f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
		public override bool Equals(object o) { return o is Vector3 v && this == v; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }
		public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0f, 0f); } }
		public static Vector2 up { get { return new Vector2(0f, 1f); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
		public static float Angle(Vector2 a, Vector2 b) { return Vector3.Angle(a, b); }
		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator -(Vector2 a) { return new Vector2(-a.x, -a.y); }
		public static bool operator ==(Vector2 a, Vector2 b) { return a.x == b.x && a.y == b.y; }
		public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector2 v && this == v; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2; }
		public override string ToString() { return string.Format("({0:F2}, {1:F2})", x, y); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			axis = axis.normalized;
			double h = angle * Math.PI / 360.0;
			float s = (float)Math.Sin(h);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(h));
		}

		// Unity applies z, then x, then y.
		public static Quaternion Euler(float x, float y, float z)
		{
			return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
		}
		public static Quaternion Euler(Vector3 e) { return Euler(e.x, e.y, e.z); }

		public Vector3 eulerAngles
		{
			get
			{
				Vector3 f = this * Vector3.forward, u = this * Vector3.up, r = this * Vector3.right;
				float ex = (float)Math.Asin(Mathf.Clamp(-f.y, -1f, 1f));
				float ey, ez;
				if (Math.Abs(f.y) < 0.9999f) { ey = (float)Math.Atan2(f.x, f.z); ez = (float)Math.Atan2(r.y, u.y); }
				else { ey = (float)Math.Atan2(-r.z, r.x); ez = 0f; }
				return new Vector3(Wrap(ex * Mathf.Rad2Deg), Wrap(ey * Mathf.Rad2Deg), Wrap(ez * Mathf.Rad2Deg));
			}
			set { this = Euler(value); }
		}
		static float Wrap(float a) { a %= 360f; if (a < 0f) a += 360f; return a; }

		public static Quaternion LookRotation(Vector3 forward)
		{
			forward = forward.normalized;
			float yaw = (float)Math.Atan2(forward.x, forward.z) * Mathf.Rad2Deg;
			float pitch = -(float)Math.Asin(Mathf.Clamp(forward.y, -1f, 1f)) * Mathf.Rad2Deg;
			return Euler(pitch, yaw, 0f);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var p = q * new Quaternion(v.x, v.y, v.z, 0f) * new Quaternion(-q.x, -q.y, -q.z, q.w);
			return new Vector3(p.x, p.y, p.z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1f; }
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1f, 1f, 1f); } }
		public static Color black { get { return new Color(0f, 0f, 0f); } }
		public static Color red { get { return new Color(1f, 0f, 0f); } }
		public static bool operator ==(Color x, Color y) { return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a; }
		public static bool operator !=(Color x, Color y) { return !(x == y); }
		public override bool Equals(object o) { return o is Color c && this == c; }
		public override int GetHashCode() { return r.GetHashCode() ^ g.GetHashCode() ^ b.GetHashCode(); }
		public override string ToString() { return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public Vector3 extents { get { return size * 0.5f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;
		public const float Infinity = float.PositiveInfinity;
		public static float Abs(float f) { return Math.Abs(f); }
		public static int Abs(int i) { return Math.Abs(i); }
		public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
		public static int Clamp(int v, int min, int max) { return v < min ? min : v > max ? max : v; }
		public static float Clamp01(float v) { return Clamp(v, 0f, 1f); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
		public static float LerpAngle(float a, float b, float t)
		{
			float d = Repeat(b - a, 360f);
			if (d > 180f) d -= 360f;
			return a + d * Clamp01(t);
		}
		public static float Repeat(float t, float length) { return Clamp(t - (float)Math.Floor(t / length) * length, 0f, length); }
		public static float DeltaAngle(float current, float target) { float d = Repeat(target - current, 360f); return d > 180f ? d - 360f : d; }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static int Max(int a, int b) { return a > b ? a : b; }
		public static float Max(params float[] values) { float m = values[0]; foreach (float v in values) m = Max(m, v); return m; }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
		public static float Round(float f) { return (float)Math.Round(f, MidpointRounding.ToEven); }
		public static int RoundToInt(float f) { return (int)Math.Round(f, MidpointRounding.ToEven); }

		public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
		{
			return SmoothDamp(current, target, ref currentVelocity, smoothTime, Infinity, Time.deltaTime);
		}
		public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime, float maxSpeed, float deltaTime)
		{
			smoothTime = Max(0.0001f, smoothTime);
			float omega = 2f / smoothTime, x = omega * deltaTime;
			float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
			float change = current - target, originalTo = target;
			float maxChange = maxSpeed * smoothTime;
			change = Clamp(change, -maxChange, maxChange);
			target = current - change;
			float temp = (currentVelocity + omega * change) * deltaTime;
			currentVelocity = (currentVelocity - omega * temp) * exp;
			float output = target + (change + temp) * exp;
			if (originalTo - current > 0f == output > originalTo) { output = originalTo; currentVelocity = (output - originalTo) / deltaTime; }
			return output;
		}
		public static float SmoothDampAngle(float current, float target, ref float currentVelocity, float smoothTime)
		{
			target = current + DeltaAngle(current, target);
			return SmoothDamp(current, target, ref currentVelocity, smoothTime);
		}
	}

	/// <summary>Seeded from the host; Range(int, int) excludes max, Range(float, float) gives min up to max.</summary>
	public static class Random
	{
		/// <summary>
		/// Seeded with 1, so every run repeats the same numbers, unlike Unity, which seeds from the
		/// system at startup.
		/// </summary>
		static System.Random rng = new System.Random(1);
		public static void InitState(int seed) { rng = new System.Random(seed); }
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
		public static float value { get { return (float)rng.NextDouble(); } }
	}

	public static class Time
	{
		public static float deltaTime = 0.02f;
		public static float time;
		public static float timeScale = 1f;
		public static int frameCount;
	}

	public static class Debug
	{
		/// <summary>The game's log lines go here; the host may print them.</summary>
		public static readonly List<string> lines = new List<string>();
		/// <summary>
		/// Lines are only collected here; nothing is written to a console or log file, as Unity
		/// does.
		/// </summary>
		public static void Log(object message) { lines.Add(message?.ToString()); }
		public static void LogWarning(object message) { Log(message); }
	}

	/// <summary>A typed store: a missing key reads 0, 0f or "".</summary>
	public static class PlayerPrefs
	{
		/// <summary>
		/// The store lives only in memory for the process; Save does nothing, whereas Unity writes
		/// the keys to disk.
		/// </summary>
		internal static readonly Dictionary<string, object> store = new Dictionary<string, object>();
		public static void DeleteAll() { store.Clear(); }
		public static bool HasKey(string key) { return store.ContainsKey(key); }
		public static void SetInt(string key, int value) { store[key] = value; }
		public static void SetFloat(string key, float value) { store[key] = value; }
		public static void SetString(string key, string value) { store[key] = value; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return store.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return store.TryGetValue(key, out var v) && v is float f ? f : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return store.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
		public static void Save() { }
	}

	public enum KeyCode { None, Escape }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>Idle unless the host sets it: keys released this frame, the mouse and touches.</summary>
	public static class Input
	{
		public static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		public static Vector3 mousePosition;
		public static bool mouseDown, mouseUp;
		public static readonly List<Touch> touches = new List<Touch>();
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int i) { return touches[i]; }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
		public static bool GetMouseButtonDown(int b) { return b == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int b) { return b == 0 && mouseUp; }
		internal static void EndFrame() { keysUp.Clear(); mouseDown = false; mouseUp = false; }
		internal static void Reset() { EndFrame(); touches.Clear(); mousePosition = Vector3.zero; }
	}

	public static class Screen
	{
		public static int width = 1920;
		public static int height = 1080;
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
		public static bool quitRequested;
		/// <summary>
		/// Only sets a flag; the process keeps running.
		/// </summary>
		public static void Quit() { quitRequested = true; }
	}

	/// <summary>Returns what the host registered under a name.</summary>
	public static class Resources
	{
		public static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
		/// <summary>
		/// Only host-registered names are found; Unity loads assets from Resources folders.
		/// </summary>
		public static Object Load(string path) { return registered.TryGetValue(path, out var o) ? o : null; }
		public static void UnloadUnusedAssets() { }
	}
}

namespace UnityEngine
{
	/// <summary>World position is the parent's position plus localPosition turned by the parent's rotation; rotations compose; scale is stored, not composed.</summary>
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentValue;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return parentValue; } set { SetParent(value); } }
		public Transform root { get { var t = this; while (t.parentValue != null) t = t.parentValue; return t; } }

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			var world = position;
			if (parentValue != null) parentValue.children.Remove(this);
			parentValue = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays) position = world;
		}

		public Vector3 position
		{
			get { return parentValue == null ? localPosition : parentValue.position + parentValue.rotation * localPosition; }
			set { localPosition = parentValue == null ? value : Inverse(parentValue.rotation) * (value - parentValue.position); }
		}
		public Quaternion rotation
		{
			get { return parentValue == null ? localRotation : parentValue.rotation * localRotation; }
			set { localRotation = parentValue == null ? value : Inverse(parentValue.rotation) * value; }
		}
		static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public void LookAt(Transform target) { var d = target.position - position; if (d.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(d); }
		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }

		/// <summary>Finds a child by name, or a path of names joined by '/'.</summary>
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (var part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.gameObject.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		internal IEnumerable<T> FindInChildren<T>(bool includeInactive)
		{
			if (!includeInactive && !gameObject.activeInHierarchy) yield break;
			foreach (var c in gameObject.components) if (c is T t) yield return t;
			foreach (var child in children.ToArray())
				foreach (var t in child.FindInChildren<T>(includeInactive)) yield return t;
		}
		internal T GetComponentInChildren<T>() { return FindInChildren<T>(false).FirstOrDefault(); }
		internal T[] GetComponentsInChildren<T>(bool includeInactive) { return FindInChildren<T>(includeInactive).ToArray(); }

		internal void CopyFrom(Transform t) { localPosition = t.localPosition; localRotation = t.localRotation; localScale = t.localScale; }
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
	}
}

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public static Camera main;
		public float fieldOfView = 60f;
		public Color backgroundColor;
		/// <summary>
		/// The screen point is ignored: the ray always starts at the camera and points along its
		/// forward axis, whereas Unity casts through the given pixel.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(transform.position, transform.forward); }
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
		public Color color = Color.white;
	}

	/// <summary>Keeps volume, clip and play or pause state; no sound.</summary>
	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public bool loop;
		public bool isPlaying;
		public bool isPaused;
		public void Play() { isPlaying = true; isPaused = false; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPaused = true; }
		public void UnPause() { isPaused = false; }
	}

	/// <summary>Keeps whether it plays and its main module's values; nothing is emitted.</summary>
	public class ParticleSystem : Component
	{
		public bool isPlaying;
		internal int maxParticlesValue = 1000;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public MainModule main { get { return new MainModule(this); } }

		public struct MainModule
		{
			readonly ParticleSystem system;
			internal MainModule(ParticleSystem s) { system = s; }
			public int maxParticles { get { return system.maxParticlesValue; } set { system.maxParticlesValue = value; } }
		}
	}

	/// <summary>Keeps its values; it does not move.</summary>
	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float maxAngularVelocity = 7f;
		public float drag, angularDrag, sleepThreshold = 0.005f;
		public void AddRelativeTorque(Vector3 torque) { angularVelocity = angularVelocity + torque; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		/// <summary>
		/// Here the bounds are the transform's position and local scale; Unity computes them from
		/// the collider's world-space shape.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, transform.localScale); } }
	}
	public class BoxCollider : Collider { public Vector3 size = Vector3.one; public Vector3 center; }
	public class SphereCollider : Collider { public float radius = 0.5f; }
	public class CapsuleCollider : Collider { public float radius = 0.5f; public float height = 2f; }

	/// <summary>Keeps its values; there are no contacts.</summary>
	public class CharacterController : Collider
	{
		public Vector3 velocity;
		public float radius = 0.5f;
		public float height = 2f;
		public Vector3 center;
		public float skinWidth = 0.08f;
	}

	public class Collision
	{
		public GameObject gameObject;
		public Collider collider;
		public Transform transform { get { return gameObject.transform; } }
	}

	public class ControllerColliderHit
	{
		public GameObject gameObject;
		public Vector3 normal;
		public Collider collider;
		public Transform transform { get { return gameObject.transform; } }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Transform transform;
		public Collider collider;
	}

	/// <summary>There is no physics: rays hit nothing.</summary>
	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit) { hit = default(RaycastHit); return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) { hit = default(RaycastHit); return false; }
	}

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new shader here, whereas Unity returns null for a shader it cannot
		/// find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Texture : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Shader shader;
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { color = source.color; mainTexture = source.mainTexture; shader = source.shader; name = source.name; }
		public Material() { }
	}

	public class TextAsset : Object
	{
		public string text;
		public TextAsset(string text) { this.text = text; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		/// <summary>
		/// Unity gives each renderer its own copy of the material on first access; here material
		/// and sharedMaterial are the same object, and materials returns the shared array itself.
		/// </summary>
		public Material material = new Material();
		public Material[] sharedMaterials = new Material[0];
		public Material[] materials { get { return sharedMaterials; } set { sharedMaterials = value; } }
		public Material sharedMaterial { get { return material; } set { material = value; } }
		public int sortingOrder;
		public bool isVisible = true;
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer { public Color color = Color.white; }

	/// <summary>Keeps its points.</summary>
	public class LineRenderer : Renderer
	{
		public float startWidth, endWidth;
		public bool useWorldSpace = true;
		public int numCapVertices;
		public Color startColor, endColor;
		public Vector3[] points = new Vector3[2];
		public int positionCount { get { return points.Length; } set { Array.Resize(ref points, value); } }
		public void SetPosition(int i, Vector3 p) { if (i >= points.Length) Array.Resize(ref points, i + 1); points[i] = p; }
		public Vector3 GetPosition(int i) { return points[i]; }
		internal override void OnCloned() { points = (Vector3[])points.Clone(); }
	}

	public enum HumanBodyBones { Hips, Spine, Chest, Head }

	public struct AnimatorStateInfo { }
	public struct AnimatorTransitionInfo { public int nameHash; }

	/// <summary>Keeps its parameters; there is no animation. The host may set a parameter as a curve would.</summary>
	public class Animator : Behaviour
	{
		public readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
		public readonly Dictionary<int, float> layerWeights = new Dictionary<int, float>();
		public float speed = 1f;
		public static int StringToHash(string name) { unchecked { int h = 17; foreach (char c in name) h = h * 31 + c; return h; } }
		public void SetBool(int id, bool v) { parameters[id] = v; }
		public void SetBool(string n, bool v) { SetBool(StringToHash(n), v); }
		public bool GetBool(int id) { return parameters.TryGetValue(id, out var v) && v is bool b && b; }
		public bool GetBool(string n) { return GetBool(StringToHash(n)); }
		public void SetFloat(int id, float v) { parameters[id] = v; }
		public void SetFloat(string n, float v) { SetFloat(StringToHash(n), v); }
		/// <summary>
		/// The value is set at once here; dampTime and deltaTime are ignored, whereas Unity moves
		/// the parameter toward the value over the damping time.
		/// </summary>
		public void SetFloat(int id, float v, float dampTime, float deltaTime) { parameters[id] = v; }
		public float GetFloat(int id) { return parameters.TryGetValue(id, out var v) && v is float f ? f : 0f; }
		public float GetFloat(string n) { return GetFloat(StringToHash(n)); }
		public void SetInteger(int id, int v) { parameters[id] = v; }
		public void SetInteger(string n, int v) { SetInteger(StringToHash(n), v); }
		public void SetLayerWeight(int layer, float w) { layerWeights[layer] = w; }
		/// <summary>The base layer's current transition: the host sets it where the animation would reach it.</summary>
		public AnimatorTransitionInfo transition;
		public AnimatorTransitionInfo GetAnimatorTransitionInfo(int layer) { return transition; }
		public void SetIKPositionWeight(AvatarIKGoal g, float w) { }
		public void SetIKPosition(AvatarIKGoal g, Vector3 p) { }
		public void SetLookAtWeight(float w) { }
		public void SetLookAtPosition(Vector3 p) { }
		public void SetBoneLocalRotation(HumanBodyBones b, Quaternion q) { }
		public void Play(string state) { }
	}

	public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }

	public static class RenderSettings
	{
		public static Color ambientLight = Color.white;
		public static float ambientIntensity = 1f;
	}

	public static class Gizmos
	{
		public static void DrawIcon(Vector3 center, string name, bool allowScaling) { }
	}
}
