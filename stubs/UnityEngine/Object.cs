/*
 * Stand-in for the Unity engine: objects, game objects, components, transforms and behaviours.
 * A destroyed object compares equal to null and is false as a bool, as in Unity.
 */
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		int id = ++nextId;
		internal bool destroyed;
		public string name;

		public int GetInstanceID ()
		{
			return id;
		}

		public override string ToString ()
		{
			return name + " (" + GetType ().FullName + ")";
		}

		public static bool operator == (Object a, Object b)
		{
			bool aNull = a is null || a.destroyed;
			bool bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool (Object o)
		{
			return o != null;
		}

		public static Object Instantiate (Object original)
		{
			GameObject go = (GameObject) original;
			return Engine.Clone (go, go.transform.position, go.transform.rotation);
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Clone ((GameObject) original, position, rotation);
		}

		/// <summary>
		/// Destroys a game object, with its children, at the end of the frame that is due after t seconds.
		/// </summary>
		public static void Destroy (Object obj, float t = 0f)
		{
			Engine.doomed.Add (new KeyValuePair<GameObject, float> ((GameObject) obj, Time.time + t));
		}
	}

	public class Component : Object
	{
		internal GameObject owner;
		internal bool started;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public string tag { get { return owner.tag; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }

		public T GetComponent<T> ()
		{
			return owner.GetComponent<T> ();
		}

		public T GetComponentInParent<T> ()
		{
			for (Transform t = transform; t is not null; t = t.parent) {
				T found = t.gameObject.GetComponent<T> ();
				if (found != null)
					return found;
			}
			return default (T);
		}
	}

	public class MonoBehaviour : Component
	{
		public void StartCoroutine (IEnumerator routine)
		{
			Engine.Step (new Engine.Routine { owner = this, body = routine });
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			StartCoroutine (Repeat (methodName, time, repeatRate));
		}

		IEnumerator Repeat (string methodName, float time, float repeatRate)
		{
			yield return new WaitForSeconds (time);
			while (true) {
				Engine.Send (this, methodName, null);
				yield return new WaitForSeconds (repeatRate);
			}
		}

		/// <summary>
		/// Calls the method on every script of this object and of each of its parents.
		/// </summary>
		public void SendMessageUpwards (string methodName, object value = null)
		{
			for (Transform t = transform; t is not null; t = t.parent)
				Engine.SendAll (t.gameObject, methodName, value);
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		internal bool active = true;
		internal bool prefab;
		Transform ownTransform;
		public string tag = "Untagged";

		public GameObject (string name)
		{
			this.name = name;
			ownTransform = Add (new Transform ());
			Engine.scene.Add (this);
		}

		public Transform transform { get { return ownTransform; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public bool activeSelf { get { return active; } }

		/// <summary>
		/// True for an active object in the scene, whose parents are active too; false in a prefab.
		/// </summary>
		internal bool live {
			get { return active && !prefab && (transform.parent is null || transform.parent.gameObject.live); }
		}

		internal T Add<T> (T component) where T : Component
		{
			component.owner = this;
			component.name = name;
			components.Add (component);
			return component;
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T component = Add (new T ());
			if (component is MonoBehaviour behaviour && live)
				Engine.Send (behaviour, "Awake", null);
			return component;
		}

		public T GetComponent<T> ()
		{
			foreach (Component c in components)
				if (c is T found)
					return found;
			return default (T);
		}

		public void SetActive (bool value)
		{
			active = value;
		}

		public static GameObject FindWithTag (string tag)
		{
			return Engine.scene.Find (g => g.live && g.tag == tag);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return Engine.scene.FindAll (g => g.live && g.tag == tag).ToArray ();
		}
	}

	/// <summary>
	/// Position and rotation, kept relative to the parent so that a child moves with it.
	/// </summary>
	public class Transform : Component
	{
		internal Vector3 localPosition;
		internal Quaternion localRotation = Quaternion.identity;
		internal List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		public Vector3 position {
			get { return parentTransform is null ? localPosition : parentTransform.position + parentTransform.rotation.Rotate (localPosition); }
			set { localPosition = parentTransform is null ? value : Quaternion.Inverse (parentTransform.rotation).Rotate (value - parentTransform.position); }
		}

		public Quaternion rotation {
			get { return parentTransform is null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform is null ? value : Quaternion.Inverse (parentTransform.rotation) * value; }
		}

		public Vector3 forward { get { return rotation.Rotate (Vector3.forward); } }

		/// <summary>
		/// Setting the parent keeps the world position and rotation.
		/// </summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform is not null)
					parentTransform.children.Remove (this);
				parentTransform = value;
				if (value is not null)
					value.children.Add (this);
				position = p;
				rotation = r;
			}
		}
	}
}
