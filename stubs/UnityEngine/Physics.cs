// Stand-in for the Unity 4 engine (not the engine itself): colliders as axis-aligned boxes, casts
// against them, triggers, rigidbodies moved by their velocity and the character controller.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Casts skip trigger colliders here, while Unity 4 raycasts hit triggers unless
	/// Physics.raycastsHitTriggers is turned off.
	/// </summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;

		protected virtual Vector3 Size { get { return Vector3.one; } }

		/// <summary>An axis-aligned box from the transform's position and scale.</summary>
		public Bounds bounds
		{
			get
			{
				Vector3 s = Vector3.Scale(Size, transform.lossyScale);
				return new Bounds(transform.TransformPoint(center), new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		protected override Vector3 Size { get { return size; } }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		protected override Vector3 Size { get { return Vector3.one * radius * 2; } }
	}

	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f, height = 2;
		protected override Vector3 Size { get { return new Vector3(radius * 2, Math.Max(height, radius * 2), radius * 2); } }
	}

	public class CharacterController : Collider
	{
		public float radius = 0.5f, height = 2;
		protected override Vector3 Size { get { return new Vector3(radius * 2, Math.Max(height, radius * 2), radius * 2); } }

		/// <summary>The gap the controller keeps from the solids it touches.</summary>
		public float skinWidth = 0.08f;

		/// <summary>Moves by motion, one axis at a time (up and down first); each step stops at the first solid collider in its way, skinWidth short of it.</summary>
		public void Move(Vector3 motion)
		{
			// Move returns nothing, unlike Unity, where it returns CollisionFlags; there is also
			// no slope or step handling.
			List<Collider> solids = Physics.Solid(this);
			foreach (int i in new[] { 1, 2, 0 })
			{
				float sign = Math.Sign(motion[i]), travel = Math.Abs(motion[i]);
				if (sign == 0)
					continue;
				Bounds me = bounds;
				foreach (Collider other in solids)
				{
					Bounds it = other.bounds;
					bool inTheWay = (it.center[i] - me.center[i]) * sign > 0;
					for (int a = 0; a < 3; a++)
						inTheWay &= a == i || me.extents[a] + it.extents[a] - Math.Abs(me.center[a] - it.center[a]) > 1e-4f;
					if (inTheWay)
						travel = Math.Min(travel, (it.center[i] - me.center[i]) * sign - me.extents[i] - it.extents[i] - skinWidth);
				}
				Vector3 step = Vector3.zero;
				step[i] = sign * travel;
				transform.position += step;
			}
		}
	}

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public bool useGravity = true, isKinematic;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (mode == ForceMode.Force || mode == ForceMode.Impulse)
				force /= mass;
			// The velocity changes at once, while Unity applies a force at the next physics step.
			velocity += mode == ForceMode.Force || mode == ForceMode.Acceleration ? force * Time.fixedDeltaTime : force;
		}

		public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			AddForce(transform.TransformDirection(force), mode);
		}

		internal void Step(float dt)
		{
			if (isKinematic)
				return;
			if (useGravity)
				velocity += Physics.gravity * dt;
			// The body moves by its velocity alone, unlike Unity: it passes through colliders, and
			// drag is ignored.
			transform.position += velocity * dt;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point, normal;
		public float distance;

		public Transform transform { get { return collider ? collider.transform : null; } }
	}

	public class ContactPoint
	{
		public Vector3 point, normal;
	}

	public class Collision
	{
		public ContactPoint[] contacts = new ContactPoint[0];
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		internal static readonly HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

		static List<Collider> Colliders(int layerMask, bool triggers)
		{
			var found = new List<Collider>();
			foreach (Component c in Scene.Components())
			{
				Collider col = c as Collider;
				if (col && col.enabled && (triggers || !col.isTrigger) && (layerMask & (1 << col.gameObject.layer)) != 0)
					found.Add(col);
			}
			return found;
		}

		/// <summary>The enabled, non-trigger colliders of other objects, which a character controller cannot pass.</summary>
		internal static List<Collider> Solid(Collider mover)
		{
			return Colliders(~0, false).FindAll(c => c.transform.root != mover.transform.root);
		}

		/// <summary>
		/// Every hit of a ray, or of a sphere of that radius, within maxDistance: the ray against
		/// each box grown by the radius. A collider the cast starts inside is not hit.
		/// </summary>
		static List<RaycastHit> Cast(Vector3 origin, Vector3 direction, float radius, float maxDistance, int layerMask)
		{
			var hits = new List<RaycastHit>();
			Vector3 dir = direction.normalized;
			if (dir == Vector3.zero)
				return hits;
			foreach (Collider c in Colliders(layerMask, false))
			{
				Bounds box = c.bounds;
				box.extents += Vector3.one * radius;
				if (box.Contains(origin))
					continue;
				float enter = 0, exit = float.PositiveInfinity;
				int axis = -1;
				bool miss = false;
				for (int i = 0; i < 3 && !miss; i++)
				{
					float lo = box.min[i], hi = box.max[i];
					if (Math.Abs(dir[i]) < 1e-8f)
					{
						miss = origin[i] < lo || origin[i] > hi;
						continue;
					}
					float t1 = (lo - origin[i]) / dir[i], t2 = (hi - origin[i]) / dir[i];
					if (t1 > t2)
					{
						float t = t1;
						t1 = t2;
						t2 = t;
					}
					if (t1 > enter)
					{
						enter = t1;
						axis = i;
					}
					exit = Math.Min(exit, t2);
					miss = enter > exit;
				}
				if (miss || axis < 0 || enter > maxDistance)
					continue;
				var normal = Vector3.zero;
				normal[axis] = dir[axis] > 0 ? -1 : 1;
				// Each collider is hit as its axis-aligned box, not as its true shape as in Unity.
				hits.Add(new RaycastHit { collider = c, distance = enter, normal = normal, point = c.bounds.ClosestPoint(origin + dir * enter) });
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits;
		}

		static bool First(List<RaycastHit> hits, out RaycastHit hit)
		{
			hit = hits.Count > 0 ? hits[0] : default(RaycastHit);
			return hits.Count > 0;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Cast(origin, direction, 0, maxDistance, layerMask).Count > 0;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return First(Cast(origin, direction, 0, maxDistance, layerMask), out hitInfo);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
		}

		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return First(Cast(origin, direction, radius, maxDistance, layerMask), out hitInfo);
		}

		public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Cast(origin, direction, radius, maxDistance, layerMask).ToArray();
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = DefaultRaycastLayers)
		{
			return Colliders(layerMask, false).FindAll(c => Vector3.Distance(c.bounds.ClosestPoint(position), position) <= radius).ToArray();
		}

		/// <summary>
		/// The physics step: rigidbodies move by their velocity, then each trigger and each collider
		/// it overlaps, on different objects, get OnTriggerEnter, OnTriggerStay or OnTriggerExit.
		/// </summary>
		internal static void Step(float dt)
		{
			foreach (Component c in Scene.Components())
				if (c is Rigidbody)
					((Rigidbody)c).Step(dt);
			var now = new HashSet<KeyValuePair<Collider, Collider>>();
			List<Collider> all = Colliders(~0, true);
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					// Neither collider needs a rigidbody here, unlike Unity, which sends trigger
					// messages only when one of them has one; no OnCollision messages are ever
					// sent.
					if ((a.isTrigger || b.isTrigger) && a.transform.root != b.transform.root && a.bounds.Intersects(b.bounds))
						now.Add(new KeyValuePair<Collider, Collider>(a, b));
				}
			foreach (var pair in now)
			{
				string message = touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter";
				Scene.Send(pair.Key.gameObject, message, pair.Value);
				Scene.Send(pair.Value.gameObject, message, pair.Key);
			}
			foreach (var pair in touching)
				if (!now.Contains(pair) && pair.Key && pair.Value && pair.Key.enabled && pair.Value.enabled)
				{
					Scene.Send(pair.Key.gameObject, "OnTriggerExit", pair.Value);
					Scene.Send(pair.Value.gameObject, "OnTriggerExit", pair.Key);
				}
			touching.Clear();
			touching.UnionWith(now);
		}
	}
}
