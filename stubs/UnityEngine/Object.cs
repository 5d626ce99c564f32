// Stand-in for the Unity engine: objects, game objects, components, behaviours and the flat Transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool mDestroyed;
		private string mName;
		// Destroy requests with the Time.time they fall due at
		internal static List<KeyValuePair<Object, float>> mPending = new List<KeyValuePair<Object, float>>();

		public virtual string name { get { return mName; } set { mName = value; } }

		// A destroyed object counts as null, as in the engine
		public static implicit operator bool(Object _o) { return !(_o is null) && !_o.mDestroyed; }
		public static bool operator ==(Object _a, Object _b) { return _a ? _b && ReferenceEquals(_a, _b) : !_b; }
		public static bool operator !=(Object _a, Object _b) { return !(_a == _b); }
		public override bool Equals(object _o) { return ReferenceEquals(this, _o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy(Object _o) { Destroy(_o, 0); }
		public static void Destroy(Object _o, float _seconds)
		{
			if (_o) mPending.Add(new KeyValuePair<Object, float>(_o, Time.time + _seconds));
		}
		public static void DestroyImmediate(Object _o) { if (_o) _o.destroy(); }

		internal virtual void destroy() { mDestroyed = true; }

		// End of frame: the requests that are due
		internal static void destroyDue()
		{
			foreach (KeyValuePair<Object, float> p in mPending.ToArray()) {
				if (p.Value <= Time.time) {
					mPending.Remove(p);
					if (p.Key) p.Key.destroy();
				}
			}
		}

		public static Object Instantiate(Object _original)
		{
			if (_original is Component c) {
				GameObject g = (GameObject)c.gameObject.copy();
				return g.mComponents[c.gameObject.mComponents.IndexOf(c)];
			}
			return _original.copy();
		}

		public static Object Instantiate(Object _original, Vector3 _position, Quaternion _rotation)
		{
			Object o = Instantiate(_original);
			Transform t = o is GameObject g ? g.transform : ((Component)o).transform;
			t.position = _position;
			t.rotation = _rotation;
			return o;
		}

		internal object clone() { return MemberwiseClone(); }

		internal virtual Object copy()
		{
			Object o = (Object)clone();
			o.mName = mName + "(Clone)";
			return o;
		}

		public static Object FindObjectOfType(Type _type)
		{
			foreach (GameObject g in GameObject.mAll) {
				if (!g.active) continue;
				foreach (Component c in g.mComponents) {
					if (_type.IsInstanceOfType(c)) return c;
				}
			}
			return null;
		}
	}

	public enum PrimitiveType { Cube }

	public sealed class GameObject : Object
	{
		// Live objects of the scene, creation order
		internal static List<GameObject> mAll = new List<GameObject>();
		internal List<Component> mComponents = new List<Component>();
		private Transform mTransform;
		public int layer;
		public string tag = "Untagged";
		public bool active = true;

		public GameObject(string _name)
		{
			name = _name;
			mAll.Add(this);
			mTransform = AddComponent<Transform>();
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return mTransform; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in mComponents) {
				if (c is T t) return t;
			}
			return null;
		}

		public Component GetComponent(string _type)
		{
			return mComponents.Find(c => c.GetType().Name == _type);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type _type)
		{
			Component c = (Component)Activator.CreateInstance(_type);
			c.mGameObject = this;
			mComponents.Add(c);
			// Awake runs here even on an inactive game object; Unity holds it back until the
			// object is first active.
			if (c is MonoBehaviour b) b.call("Awake");
			return c;
		}

		public static GameObject Find(string _name)
		{
			// Only the plain name is compared, so a path with slashes finds nothing; Unity's
			// GameObject.Find also accepts such a hierarchy path.
			return mAll.Find(g => g.active && g.name == _name);
		}

		public void SendMessage(string _methodName, object _arg)
		{
			// A message that no behaviour handles is dropped silently, while Unity's SendMessage
			// by default logs an error when there is no receiver.
			foreach (Component c in mComponents.ToArray()) {
				if (c is MonoBehaviour b && b) b.call(_methodName, _arg);
			}
		}

		public static GameObject CreatePrimitive(PrimitiveType _type)
		{
			GameObject g = new GameObject("Cube");
			g.AddComponent<MeshFilter>().mesh = Mesh.cube();
			g.AddComponent<MeshRenderer>().material = new Material(Shader.Find("Diffuse"));
			g.AddComponent<BoxCollider>();
			return g;
		}

		internal override void destroy()
		{
			if (mDestroyed) return;
			mDestroyed = true;
			foreach (Transform t in mTransform.mChildren.ToArray()) t.gameObject.destroy();
			mTransform.parent = null;
			foreach (Component c in mComponents) c.mDestroyed = true;
			mComponents.Clear();
			mAll.Remove(this);
		}

		// Copies every component; references to the original's own parts point at the copy's
		internal override Object copy()
		{
			GameObject g = (GameObject)base.copy();
			g.mComponents = new List<Component>();
			Dictionary<object, object> map = new Dictionary<object, object> { { this, g } };
			foreach (Component c in mComponents) {
				Component cc = (Component)c.clone();
				map[c] = cc;
				g.mComponents.Add(cc);
			}
			relink(g, map);
			foreach (Component c in g.mComponents) relink(c, map);
			// The copy starts with no children because child objects are not copied, whereas
			// Unity's Instantiate copies the whole hierarchy below the original.
			g.mTransform.mChildren = new List<Transform>();
			g.mTransform.mParent = null;
			mAll.Add(g);
			foreach (Component c in g.mComponents) {
				if (c is MonoBehaviour b) {
					b.mStarted = false;
					b.call("Awake");
				}
			}
			return g;
		}

		private static void relink(object _o, Dictionary<object, object> _map)
		{
			for (Type t = _o.GetType(); t != null; t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object v = f.GetValue(_o);
					if (v is Object && _map.TryGetValue(v, out object n)) f.SetValue(_o, n);
				}
			}
		}
	}

	public class Component : Object
	{
		internal GameObject mGameObject;

		public GameObject gameObject { get { return mGameObject; } }
		public override string name { get { return mGameObject.name; } set { mGameObject.name = value; } }
		public Transform transform { get { return mGameObject.transform; } }
		public Camera camera { get { return mGameObject.camera; } }
		public Rigidbody rigidbody { get { return mGameObject.rigidbody; } }
		public Renderer renderer { get { return mGameObject.renderer; } }
		public Collider collider { get { return mGameObject.collider; } }

		public T GetComponent<T>() where T : Component { return mGameObject.GetComponent<T>(); }
		public Component GetComponent(string _type) { return mGameObject.GetComponent(_type); }

		internal override void destroy()
		{
			mDestroyed = true;
			mGameObject.mComponents.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool mStarted;
		private static Dictionary<(Type, string), MethodInfo> so_Methods = new Dictionary<(Type, string), MethodInfo>();

		public Coroutine StartCoroutine(IEnumerator _routine)
		{
			Coroutine c = new Coroutine(this, _routine);
			Coroutine.mAll.Add(c);
			c.step();
			return c;
		}

		// Sends a message by reflection, any access level, searching the base classes too
		internal void call(string _name, object _arg = null)
		{
			if (!so_Methods.TryGetValue((GetType(), _name), out MethodInfo m)) {
				for (Type t = GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType) {
					m = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly), i => i.Name == _name);
				}
				so_Methods[(GetType(), _name)] = m;
			}
			if (m == null) return;
			object r = m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 1 ? new object[] { _arg } : null, null);
			if (r is IEnumerator e) StartCoroutine(e);
		}

		// Enabled, on an active live object
		internal bool runs() { return this && enabled && gameObject.active; }

		internal static List<MonoBehaviour> all()
		{
			List<MonoBehaviour> l = new List<MonoBehaviour>();
			foreach (GameObject g in GameObject.mAll) {
				foreach (Component c in g.mComponents) {
					if (c is MonoBehaviour b) l.Add(b);
				}
			}
			return l;
		}
	}

	// Flat: positions are world positions; parent only records the hierarchy
	public sealed class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal Transform mParent;
		internal List<Transform> mChildren = new List<Transform>();

		/// <summary>
		/// Gives localScale as it is; Unity's lossyScale also multiplies in the scale of every
		/// parent.
		/// </summary>
		public Vector3 lossyScale { get { return localScale; } }
		public Vector3 up { get { return rotation * new Vector3(0, 1, 0); } }
		public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }
		public Vector3 right {
			get { return rotation * new Vector3(1, 0, 0); }
			set { rotation = Quaternion.fromTo(new Vector3(1, 0, 0), value.normalized); }
		}

		public Transform parent {
			get { return mParent; }
			set {
				if (mParent != null) mParent.mChildren.Remove(this);
				mParent = value;
				if (value != null) value.mChildren.Add(this);
			}
		}

		public int GetChildCount() { return mChildren.Count; }
		public Transform GetChild(int _index) { return mChildren[_index]; }
		public void Translate(Vector3 _v) { position += rotation * _v; }

		public Vector3 InverseTransformDirection(Vector3 _d) { return Quaternion.Inverse(rotation) * _d; }
		public Vector3 InverseTransformPoint(Vector3 _p)
		{
			Vector3 d = InverseTransformDirection(_p - position);
			return new Vector3(d.x / localScale.x, d.y / localScale.y, d.z / localScale.z);
		}

		internal Vector3 TransformPoint(Vector3 _p)
		{
			return position + rotation * new Vector3(_p.x * localScale.x, _p.y * localScale.y, _p.z * localScale.z);
		}
	}
}
