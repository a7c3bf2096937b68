// Stand-in for the game engine's physics: colliders, rigidbodies and joints hold their state (there
// is no simulation), and Physics.Raycast tests rays against the enabled box colliders of active
// objects. Camera turns a screen point into a ray as a plain perspective camera.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Holds collider, rigidbody and joint state with no simulation; Raycast walks each active
	/// object in the scene and keeps the nearest enabled BoxCollider hit within distance, found by
	/// a slab test in the box's rotated frame.
	/// </summary>
	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity); }

		// The nearest hit along the ray, within distance.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			hit.distance = float.PositiveInfinity;
			Vector3 dir = direction.normalized;
			foreach (GameObject go in GameObject.s_Scene.ToArray())
			{
				if (!go.active) continue;
				// Only box colliders are tested here, unlike Unity, where a raycast can hit any
				// collider type and takes a layer mask.
				foreach (BoxCollider box in go.GetComponents<BoxCollider>())
				{
					float t;
					Vector3 normal;
					if (box.enabled && box.Hit(origin, dir, out t, out normal) && t <= distance && t < hit.distance)
					{
						hit.distance = t;
						hit.point = origin + dir * t;
						hit.normal = normal;
						hit.collider = box;
					}
				}
			}
			return hit.collider != null;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		/// <summary>
		/// Gives empty bounds in this stub, unlike Unity, which gives the collider's world box.
		/// </summary>
		public virtual Bounds bounds { get { return new Bounds(); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		Vector3 HalfExtents { get { return Vector3.Scale(size, transform.lossyScale) * 0.5f; } }

		// The world box that holds the turned box.
		public override Bounds bounds
		{
			get
			{
				Vector3 h = HalfExtents;
				Quaternion q = transform.rotation;
				Vector3 ax = q * new Vector3(h.x, 0, 0), ay = q * new Vector3(0, h.y, 0), az = q * new Vector3(0, 0, h.z);
				Vector3 e = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x), Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
				Bounds b = new Bounds();
				b.min = transform.position - e;
				b.max = transform.position + e;
				return b;
			}
		}

		// Slab test in the box's own frame; a ray starting inside does not hit.
		internal bool Hit(Vector3 origin, Vector3 dir, out float distance, out Vector3 normal)
		{
			Quaternion inv = Quaternion.Inverse(transform.rotation);
			Vector3 o = inv * (origin - transform.position), d = inv * dir, h = HalfExtents;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { h.x, h.y, h.z };
			float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
			int axis = -1;
			float sign = 0;
			distance = 0;
			normal = Vector3.zero;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(ds[i]) < 1e-8f)
				{
					if (Math.Abs(os[i]) > hs[i]) return false;
					continue;
				}
				float t1 = (-hs[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
				float near = Math.Min(t1, t2);
				if (near > tMin) { tMin = near; axis = i; sign = ds[i] > 0 ? -1 : 1; }
				tMax = Math.Min(tMax, Math.Max(t1, t2));
			}
			if (axis < 0 || tMin > tMax || tMin < 0) return false;
			Vector3 n = Vector3.zero;
			if (axis == 0) n.x = sign; else if (axis == 1) n.y = sign; else n.z = sign;
			distance = tMin;
			normal = transform.rotation * n;
			return true;
		}
	}

	public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

	public class Rigidbody : Component
	{
		public Vector3 velocity = Vector3.zero;
		public float drag = 0f;
		public float angularDrag = 0.05f;
		public RigidbodyConstraints constraints = RigidbodyConstraints.None;
		public bool isKinematic = false;

		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
	}

	public class Collision
	{
		public Collider collider;

		public Collision(Collider collider) { this.collider = collider; }

		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public enum ConfigurableJointMotion { Locked, Limited }

	public class ConfigurableJoint : Component
	{
		public ConfigurableJointMotion angularXMotion = ConfigurableJointMotion.Locked;
		public ConfigurableJointMotion angularZMotion = ConfigurableJointMotion.Locked;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		public Ray ScreenPointToRay(Vector3 position)
		{
			float tan = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			float x = (position.x / Screen.width * 2 - 1) * tan * Screen.width / Screen.height;
			float y = (position.y / Screen.height * 2 - 1) * tan;
			return new Ray(transform.position, transform.forward + transform.right * x + transform.up * y);
		}
	}
}
