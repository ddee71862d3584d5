// Stand-in for the Unity engine: objects, components and coroutines, with no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		internal Object Clone()
		{
			return (Object)MemberwiseClone();
		}

		// A deep copy of a GameObject, its children and components; references inside the copied tree point into the copy.
		public static Object Instantiate(Object original)
		{
			// Unity also clones a component or any other Object; in this stub the cast below fails
			// for anything but a GameObject.
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = ((GameObject)original).Copy(map);
			copy.name = original.name + "(Clone)";
			foreach (Object o in map.Values) {
				if (o is Component c) {
					c.Remap(map);
				}
			}
			Engine.Add(copy);
			copy.Wake();
			return copy;
		}

		public static void Destroy(Object obj)
		{
			// Unity accepts any Object here and delays the destruction until the end of the frame;
			// this stub fails the cast for anything but a GameObject and removes it at once.
			GameObject go = (GameObject)obj;
			go.transform.parent = null;
			Engine.Remove(go);
			go.destroyed = true;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool prefab;
		private bool active = true;
		public int layer;
		public Transform transform;

		public GameObject(string name) : this(name, true) { }

		private GameObject(string name, bool inScene)
		{
			this.name = name;
			if (inScene) {
				transform = AddComponent<Transform>();
				Engine.Add(this);
			}
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy {
			get { return active && !destroyed && !prefab && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public void SetActive(bool value)
		{
			active = value;
			Wake();
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		// Awake runs at once when the object is active in the scene, else when it becomes so.
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour b && activeInHierarchy) {
				b.awoken = true;
				Engine.Call(b, "Awake");
			}
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components) {
				if (c is T t) {
					return t;
				}
			}
			return null;
		}

		public T[] GetComponents<T>() where T : Component
		{
			return components.FindAll(c => c is T).ConvertAll(c => (T)c).ToArray();
		}

		// Calls the method, private ones too, on each MonoBehaviour; one that returns IEnumerator runs as a coroutine.
		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (Component c in components.ToArray()) {
				MethodInfo m = c is MonoBehaviour ? Engine.Method(c.GetType(), methodName) : null;
				if (m == null) {
					continue;
				}
				received = true;
				object r = m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { value });
				if (r is IEnumerator e) {
					((MonoBehaviour)c).StartCoroutine(e);
				}
			}
			if (!received) {
				// Unity only logs this as an error and carries on; this stub throws.
				throw new MissingMethodException("SendMessage " + methodName + " has no receiver!");
			}
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
		}

		internal void Wake()
		{
			if (!activeInHierarchy) {
				return;
			}
			foreach (Component c in components.ToArray()) {
				if (c is MonoBehaviour b && !b.awoken && !destroyed) {
					b.awoken = true;
					Engine.Call(b, "Awake");
				}
			}
			foreach (Transform child in transform) {
				child.gameObject.Wake();
			}
		}

		internal GameObject Copy(Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(name, false) { layer = layer, active = active };
			map[this] = copy;
			foreach (Component c in components) {
				Component cc = (Component)c.Clone();
				cc.gameObject = copy;
				cc.Copied();
				copy.components.Add(cc);
				map[c] = cc;
			}
			copy.transform = (Transform)map[transform];
			foreach (Transform child in transform) {
				Transform t = child.gameObject.Copy(map).transform;
				t.m_Parent = copy.transform;
				copy.transform.children.Add(t);
			}
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public Animation animation { get { return gameObject.animation; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Collider collider { get { return gameObject.collider; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		internal virtual void Copied() { }

		// Points the copy's references to objects of the copied tree at their copies.
		internal void Remap(Dictionary<Object, Object> map)
		{
			for (Type t = GetType(); t != typeof(Object); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object v = f.GetValue(this);
					if (v is Object o && map.TryGetValue(o, out Object to)) {
						f.SetValue(this, to);
					} else if (v is Object[] list) {
						Array copy = (Array)list.Clone();
						for (int i = 0; i < list.Length; i++) {
							if (list[i] != null && map.TryGetValue(list[i], out Object e)) {
								copy.SetValue(e, i);
							}
						}
						f.SetValue(this, copy);
					}
				}
			}
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;
		internal List<Coroutine> coroutines = new List<Coroutine>();

		internal override void Copied()
		{
			awoken = started = false;
			coroutines = new List<Coroutine>();
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return Run((IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null), methodName);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Run(routine, null);
		}

		// Stops only the coroutines started by that name.
		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in coroutines) {
				if (c.name == methodName) {
					c.stopped = true;
				}
			}
		}

		private Coroutine Run(IEnumerator routine, string name)
		{
			Coroutine c = new Coroutine { routine = routine, name = name };
			coroutines.Add(c);
			Engine.Resume(c);
			return c;
		}
	}

	public class ScriptableObject : Object { }

	public sealed class Coroutine
	{
		internal IEnumerator routine;
		internal string name;
		internal bool stopped;
		internal int frame;
		internal double until;
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal List<Transform> children = new List<Transform>();
		internal Transform m_Parent;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion localRotation;

		internal override void Copied()
		{
			children = new List<Transform>();
			m_Parent = null;
		}

		public Transform parent {
			get { return m_Parent; }
			set {
				if (m_Parent != null) {
					m_Parent.children.Remove(this);
				}
				// Unity's setter keeps the world position by adjusting localPosition; here
				// localPosition is kept, so the world position moves with the new parent.
				m_Parent = value;
				if (value != null) {
					value.children.Add(this);
					gameObject.Wake();
				}
			}
		}

		// The world position: the parents' positions added (no rotation or scale).
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Transform FindChild(string name)
		{
			return children.Find(c => c.name == name);
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}
	}
}
