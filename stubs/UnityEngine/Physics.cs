// Stand-in for the game engine (UnityEngine): plain physics. Bodies move by their velocity each
// physics step; colliders are boxes the host gives them; no gravity, no contacts (the host sends
// OnCollisionEnter/Stay and OnTriggerEnter/Exit itself).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1f;
		public float drag;
		public float angularDrag = 0.05f;
		public bool isKinematic;
		public bool useGravity = true;
		const float fixedDeltaTime = 0.02f;

		/// <summary>A force over one fixed step of 0.02 s changes the velocity by force / mass x 0.02.</summary>
		public void AddForce(Vector3 force) { velocity += force / mass * fixedDeltaTime; }
		/// <summary>Pushes away from the centre, falling off to nothing at the radius.</summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
		{
			Vector3 away = transform.position - explosionPosition;
			float distance = away.magnitude;
			if (distance > explosionRadius) return;
			AddForce(away.normalized * explosionForce * (1f - distance / explosionRadius));
		}
		public void AddRelativeTorque(Vector3 torque) { angularVelocity += transform.rotation * torque / mass * fixedDeltaTime; }

		internal void Step(float dt)
		{
			if (isKinematic || dt <= 0) return;
			transform.position += velocity * dt;
			transform.rotation = Quaternion.FromAngularVelocity(angularVelocity, dt) * transform.rotation;
			velocity *= Mathf.Max(0f, 1f - drag * dt);
			angularVelocity *= Mathf.Max(0f, 1f - angularDrag * dt);
		}
	}

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		internal Vector3 min { get { return center - size / 2; } }
		internal Vector3 max { get { return center + size / 2; } }
	}

	/// <summary>A box: the host sets bounds in world space and the box then moves with the object.</summary>
	public class Collider : Component
	{
		Bounds local;
		bool isEnabled = true;
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
		public Bounds bounds
		{
			get { return new Bounds(transform.position + local.center, local.size); }
			set { local = new Bounds(value.center - transform.position, value.size); }
		}
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;
	}

	public struct WheelHit
	{
		public Vector3 point;
		public Vector3 normal;
		public Collider collider;
	}

	public class WheelCollider : Collider
	{
		public float radius = 0.5f;
		/// <summary>A short ray down from the wheel, twice its radius long.</summary>
		public bool GetGroundHit(out WheelHit hit)
		{
			RaycastHit ray;
			bool found = Physics.Raycast(transform.position, -Vector3.up, out ray, radius * 2f);
			hit = new WheelHit { point = ray.point, normal = ray.normal, collider = ray.collider };
			return found;
		}
	}

	public struct ContactPoint
	{
		public Vector3 point;
		public Vector3 normal;
		public ContactPoint(Vector3 point, Vector3 normal) { this.point = point; this.normal = normal; }
	}

	public class Collision
	{
		public Collider collider { get; private set; }
		public ContactPoint[] contacts { get; private set; }
		/// <summary>The object of the body the collider belongs to, else the collider's own.</summary>
		public GameObject gameObject
		{
			get
			{
				for (Transform t = collider.transform; t != null; t = t.parent)
					if (t.GetComponent<Rigidbody>() != null) return t.gameObject;
				return collider.gameObject;
			}
		}
		/// <summary>Made by the host: the other collider and the points of contact.</summary>
		public Collision(Collider other, params ContactPoint[] contacts)
		{
			collider = other;
			this.contacts = contacts;
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public float distance { get; internal set; }
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public Collider collider { get; internal set; }
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, distance, layerMask);
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			return Raycast(origin, direction, out hitInfo, distance, ~0);
		}
		/// <summary>The nearest enabled collider box on the mask within the distance; a box holding the origin is not hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			bool found = false;
			foreach (Object o in Object.FindObjectsOfType(typeof(Collider))) {
				Collider c = (Collider)o;
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float t;
				Vector3 normal;
				if (Enter(c.bounds, origin, dir, out t, out normal) && t <= distance && (!found || t < hitInfo.distance)) {
					found = true;
					hitInfo = new RaycastHit { distance = t, point = origin + dir * t, normal = normal, collider = c };
				}
			}
			return found;
		}
		static bool Enter(Bounds b, Vector3 o, Vector3 d, out float t, out Vector3 normal)
		{
			float[] origin = { o.x, o.y, o.z }, dir = { d.x, d.y, d.z }, min = { b.min.x, b.min.y, b.min.z }, max = { b.max.x, b.max.y, b.max.z };
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			int axis = 0;
			for (int i = 0; i < 3; i++) {
				if (Math.Abs(dir[i]) < 1e-8f) {
					if (origin[i] < min[i] || origin[i] > max[i]) { t = 0; normal = Vector3.zero; return false; }
					continue;
				}
				float t1 = (min[i] - origin[i]) / dir[i], t2 = (max[i] - origin[i]) / dir[i];
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				if (t1 > near) { near = t1; axis = i; }
				if (t2 < far) far = t2;
			}
			t = near;
			float[] n = new float[3];
			n[axis] = dir[axis] > 0 ? -1 : 1;
			normal = new Vector3(n[0], n[1], n[2]);
			return near <= far && near > 0;
		}
	}

	public static class LayerMask
	{
		static readonly Dictionary<string, int> layers = new Dictionary<string, int> {
			{ "Default", 0 }, { "Ignore Raycast", 2 }, { "cars", 8 }, { "walls", 9 }, { "bricks", 10 }, { "IgnoreDamage", 11 }
		};
		public static int NameToLayer(string layerName)
		{
			int layer;
			return layers.TryGetValue(layerName, out layer) ? layer : -1;
		}
	}
}
