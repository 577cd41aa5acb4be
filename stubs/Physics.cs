// Stand-in for Unity's physics (colliders, rigidbodies, joints, Raycast, OverlapSphere, trigger enters):
// every collider is an axis-aligned box around its transform; no gravity and no forces.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Each query finds colliders by scanning Engine.objects. Raycast intersects each box axis by
	/// axis, OverlapSphere measures to the nearest point of each box, and Triggers compares each
	/// trigger's current overlaps with those it last saw.
	/// </summary>
	public abstract class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		internal HashSet<Collider> touching = new HashSet<Collider>();

		internal override void OnCopied() { touching = new HashSet<Collider>(); }
		/// <summary>
		/// Extents ignore the transform's rotation and scale, unlike Unity's colliders, which turn
		/// and stretch with their object.
		/// </summary>
		internal abstract Vector3 Extents { get; }
		internal virtual Vector3 Center { get { return transform.position; } }
		internal Vector3 Min { get { return Center - Extents; } }
		internal Vector3 Max { get { return Center + Extents; } }

		internal Vector3 Closest(Vector3 point)
		{
			Vector3 min = Min, max = Max;
			return new Vector3(Math.Clamp(point.x, min.x, max.x), Math.Clamp(point.y, min.y, max.y), Math.Clamp(point.z, min.z, max.z));
		}

		internal bool Overlaps(Collider other)
		{
			for (int a = 0; a < 3; a++)
				if (Min[a] > other.Max[a] || other.Min[a] > Max[a])
					return false;
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		internal override Vector3 Extents { get { return size * 0.5f; } }
		internal override Vector3 Center { get { return transform.position + center; } }
	}

	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f, height = 2;

		internal override Vector3 Extents { get { return new Vector3(radius, height / 2, radius); } }
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public class FixedJoint : Component
	{
		public Rigidbody connectedBody;
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public Transform transform;
		public Rigidbody rigidbody;
	}

	public static class Physics
	{
		static IEnumerable<Collider> Colliders(int layerMask)
		{
			return Engine.objects.Where(o => o.activeInHierarchy && (layerMask & 1 << o.layer) != 0)
				.SelectMany(o => o.components).OfType<Collider>().Where(c => c.enabled);
		}

		/// <summary>The nearest collider that the ray enters within maxDistance; one around the origin is passed over.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			Vector3 d = direction.normalized;
			float best = maxDistance;
			hitInfo = default(RaycastHit);
			foreach (Collider c in Colliders(layerMask))
			{
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				Vector3 normal = Vector3.zero;
				for (int a = 0; a < 3 && near <= far; a++)
				{
					if (Math.Abs(d[a]) < 1e-6f)
					{
						if (origin[a] < c.Min[a] || origin[a] > c.Max[a])
							far = float.NegativeInfinity;
						continue;
					}
					float t1 = (c.Min[a] - origin[a]) / d[a], t2 = (c.Max[a] - origin[a]) / d[a];
					if (Math.Min(t1, t2) > near)
					{
						near = Math.Min(t1, t2);
						normal = Vector3.Axis(a, d[a] > 0 ? -1 : 1);
					}
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far && near > 0 && near <= best)
				{
					best = near;
					Transform t = c.transform;
					while (t != null && t.GetComponent<Rigidbody>() == null)
						t = t.parent;
					hitInfo = new RaycastHit { point = origin + d * near, normal = normal, transform = c.transform, rigidbody = t == null ? null : t.GetComponent<Rigidbody>() };
				}
			}
			return hitInfo.transform != null;
		}

		/// <summary>Colliders whose box comes within the radius, nearest first.</summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			return Colliders(layerMask).Where(c => Vector3.Distance(c.Closest(position), position) <= radius)
				.OrderBy(c => Vector3.Distance(c.Closest(position), position)).ToArray();
		}

		/// <summary>Sends OnTriggerEnter(other) to a trigger's scripts when it begins to overlap a solid collider of another hierarchy.</summary>
		internal static void Triggers()
		{
			List<Collider> live = Colliders(~0).ToList();
			foreach (Collider trigger in Engine.objects.SelectMany(o => o.components).OfType<Collider>().Where(c => c.isTrigger).ToList())
			{
				if (!live.Contains(trigger))
				{
					trigger.touching.Clear();
					continue;
				}
				// No Rigidbody is needed here for an event, and only the trigger's scripts hear
				// it. Unity also tells the other collider.
				List<Collider> now = live.Where(c => !c.isTrigger && c.transform.root != trigger.transform.root && trigger.Overlaps(c)).ToList();
				foreach (Collider other in now.Where(c => !trigger.touching.Contains(c)).ToList())
					foreach (MonoBehaviour script in trigger.gameObject.components.OfType<MonoBehaviour>().ToList())
						if (trigger.enabled)
							Engine.Send(script, "OnTriggerEnter", other);
				trigger.touching = new HashSet<Collider>(now);
			}
		}
	}
}
