/*
 * Stand-in for the Unity engine: rigidbodies, sphere colliders and the collision that a contact
 * reports. Engine.Physics integrates and detects them; there is no collision response.
 */
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float drag;
		public float mass = 1f;
		internal Vector3 force;

		public Vector3 position {
			get { return transform.position; }
			set { transform.position = value; }
		}

		public Quaternion rotation {
			get { return transform.rotation; }
			set { transform.rotation = value; }
		}

		public void AddForce (Vector3 force)
		{
			this.force += force;
		}

		public void MoveRotation (Quaternion rot)
		{
			rotation = rot;
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;

		/// <summary>
		/// The rigidbody on this object or on a parent.
		/// </summary>
		public new Rigidbody rigidbody { get { return GetComponentInParent<Rigidbody> (); } }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public struct ContactPoint
	{
		public Vector3 point;
		public Vector3 normal;
	}

	public class Collision
	{
		public ContactPoint[] contacts;
		public Vector3 relativeVelocity;
		public Rigidbody rigidbody;
		public Collider collider;
	}
}
