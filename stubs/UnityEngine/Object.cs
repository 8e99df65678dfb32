// Stand-in for the game engine (not the engine itself): objects, the scene hierarchy and components.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		internal bool dying;

		public virtual string name { get; set; }

		public static void Destroy (Object obj)
		{
			Host.Destroy (obj);
		}

		/// <summary>
		/// Only a GameObject can be cloned in this stub, because any other Object, such as a
		/// Component, fails the cast; Unity also clones a component by copying its GameObject and
		/// returns the copied component.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			return Host.Instantiate ((GameObject)original, position, rotation);
		}

		/// <summary>
		/// Only a GameObject is accepted here: a Component throws an invalid cast in this stub,
		/// while Unity keeps the component's GameObject.
		/// </summary>
		public static void DontDestroyOnLoad (Object target)
		{
			((GameObject)target).keepOnLoad = true;
		}

		// A destroyed object compares equal to null and converts to false, as in the engine.
		public static bool operator == (Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull) {
				return aNull && bNull;
			}
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool (Object obj)
		{
			return obj != null;
		}

		public override bool Equals (object other)
		{
			return ReferenceEquals (this, other);
		}

		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}

		internal Object Copy ()
		{
			return (Object)MemberwiseClone ();
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component> ();
		internal bool active = true;
		internal bool keepOnLoad;
		internal bool prefab;

		public Transform transform { get; private set; }

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform ();
			transform.gameObject = this;
			components.Add (transform);
			Host.Register (this);
		}

		public bool activeSelf {
			get { return active; }
		}

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			active = value;
		}

		public T GetComponent<T> ()
		{
			foreach (Component component in components) {
				if (component is T found && !component.dying) {
					return found;
				}
			}
			return default (T);
		}

		public T[] GetComponents<T> ()
		{
			List<T> found = new List<T> ();
			foreach (Component component in components) {
				if (component is T each && !component.dying) {
					found.Add (each);
				}
			}
			return found.ToArray ();
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject {
			get { return owner; }
			internal set { owner = value; }
		}

		public Transform transform {
			get { return owner.transform; }
		}

		public string tag {
			get { return owner.tag; }
		}

		public override string name {
			get { return owner.name; }
			set { owner.name = value; }
		}

		public T GetComponent<T> ()
		{
			return owner.GetComponent<T> ();
		}

		public T[] GetComponents<T> ()
		{
			return owner.GetComponents<T> ();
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

		public void StartCoroutine (IEnumerator routine)
		{
			Host.StartCoroutine (this, routine);
		}
	}

	public class Transform : Component
	{
		internal Vector3 localPosition;
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();

		public Quaternion rotation = Quaternion.identity;

		public Transform parent {
			get { return parentTransform; }
		}

		// World position: the parent's position plus this object's offset; parent rotation is ignored.
		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Vector3 up {
			get {
				double angle = rotation.angle * System.Math.PI / 180;
				return new Vector3 ((float)-System.Math.Sin (angle), (float)System.Math.Cos (angle), 0);
			}
		}

		public void SetParent (Transform newParent)
		{
			Vector3 world = position;
			if (parentTransform != null) {
				parentTransform.children.Remove (this);
			}
			parentTransform = newParent;
			if (newParent != null) {
				newParent.children.Add (this);
			}
			position = world;
		}
	}
}
