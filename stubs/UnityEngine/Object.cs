// A stand-in for the Unity engine, not the engine: objects, components and the hierarchy, just
// enough for the game's scripts to run on the frame loop in Host.cs.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull == bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return o != null; }

		// Takes effect at the end of the frame.
		public static void Destroy(Object o) { Host.destroyed.Add(o); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			// Only a GameObject can be copied here, so passing a component throws
			// InvalidCastException, whereas Unity clones the component's object and returns the
			// copied component.
			GameObject copy = ((GameObject)original).Copy();
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.Wake();
			return copy;
		}

		public static void DontDestroyOnLoad(Object o) {
			(o as GameObject ?? ((Component)o).gameObject).kept = true;
		}

		public static Object FindObjectOfType(Type type) {
			return Host.Find<Component>().Find(c => type.IsInstanceOfType(c));
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool kept;
		public bool activeSelf = true;
		public readonly Transform transform;

		public GameObject(string name) {
			this.name = name;
			transform = (Transform)Attach(typeof(Transform));
			Host.objects.Add(this);
		}

		/// An inactive object gets no calls, not even Awake: that is how a prefab is kept.
		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		Component AddComponent(Type type) {
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (!GetComponent(r.type)) AddComponent(r.type);
			Component c = Attach(type);
			Host.Wake(c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		Component GetComponent(Type type) {
			return components.Find(c => type.IsInstanceOfType(c) && c);
		}

		Component Attach(Type type) {
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		// Copies the object, its children and its components with their field values.
		internal GameObject Copy() {
			// The copy starts active even when the original is inactive, as a prefab is here;
			// Unity gives an inactive original an inactive clone.
			GameObject copy = new GameObject(name + "(Clone)");
			copy.transform.rotation = transform.rotation;
			copy.transform.localScale = transform.localScale;
			foreach (Component c in components) {
				if (c is Transform) continue;
				Component copied = copy.Attach(c.GetType());
				// References are copied as they are, so a field pointing at the original's own
				// objects still points there, where Unity points it at the clone's.
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(copied, f.GetValue(c));
			}
			foreach (Transform child in transform.children) {
				GameObject childCopy = child.gameObject.Copy();
				childCopy.transform.position = child.position;
				childCopy.transform.parent = copy.transform;
			}
			return copy;
		}

		internal void Wake() {
			foreach (Component c in components) Host.Wake(c);
			foreach (Transform child in transform.children) child.gameObject.Wake();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {}

	/// Keeps world values: moving a parent does not move its children.
	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			set {
				if ((object)parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if ((object)value != null) value.children.Add(this);
			}
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		public readonly Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public class SerializeField : Attribute {}
}
