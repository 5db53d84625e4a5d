// Stand-in for Unity's physics: box colliders only, a rigidbody stepped every 0.02 s that rests on the
// box under it, raycasts against solid boxes (triggers are not hit) and OnTriggerEnter when a box first
// overlaps a trigger box.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
	public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }
	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public Rigidbody attachedRigidbody
		{
			get { for (Transform t = transform; t != null; t = t.parent) { var r = t.GetComponent<Rigidbody>(); if (r) return r; } return null; }
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal void WorldBox(out Vector3 min, out Vector3 max)
		{
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			max = -min;
			for (int i = 0; i < 8; i++)
			{
				var c = transform.TransformPoint(center + Vector3.Scale(size, new Vector3((i & 1) - 0.5f, ((i >> 1) & 1) - 0.5f, ((i >> 2) & 1) - 0.5f)));
				min = new Vector3(Math.Min(min.x, c.x), Math.Min(min.y, c.y), Math.Min(min.z, c.z));
				max = new Vector3(Math.Max(max.x, c.x), Math.Max(max.y, c.y), Math.Max(max.z, c.z));
			}
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider.transform; } }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public bool useGravity = true, isKinematic;
		public RigidbodyConstraints constraints;
		public RigidbodyInterpolation interpolation;

		/// <summary>
		/// Only Acceleration is multiplied by the step here. Force, Impulse and VelocityChange all
		/// add the vector straight to velocity, and mass plays no part. In Unity, Force is scaled
		/// by the step and divided by mass, and Impulse is divided by mass.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode) { velocity += mode == ForceMode.Acceleration ? force * Time.deltaTime : force; }

		bool Frozen(RigidbodyConstraints c) { return (constraints & c) != 0; }

		internal void Step(float dt)
		{
			if (isKinematic) return;
			if (useGravity) velocity.y -= 9.81f * dt;
			if (Frozen(RigidbodyConstraints.FreezePositionX)) velocity.x = 0;
			if (Frozen(RigidbodyConstraints.FreezePositionZ)) velocity.z = 0;
			if (Frozen(RigidbodyConstraints.FreezeRotationY)) angularVelocity.y = 0;
			transform.position += velocity * dt;
			// Only the y spin turns the body, and FreezeRotationX and FreezeRotationZ have no
			// effect, unlike Unity, which turns the body about all three axes.
			transform.rotation = Quaternion.Euler(0, angularVelocity.y * dt * Mathf.Rad2Deg, 0) * transform.rotation;
			// Rest on the solid box under the body's own box, stepping up at most half a metre.
			var box = GetComponent<BoxCollider>();
			Vector3 foot = transform.position + Vector3.up * (box ? box.center.y - box.size.y / 2 : 0);
			if (Physics.Cast(foot + Vector3.up * 0.5f, -Vector3.up, out RaycastHit hit, 0.55f, -1, this) && hit.point.y >= foot.y)
			{
				transform.position += Vector3.up * (hit.point.y - foot.y);
				if (velocity.y < 0) velocity.y = 0;
			}
		}
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		internal static void Reset() { touching.Clear(); }

		public static bool Raycast(Vector3 origin, Vector3 direction, float distance) { return Cast(origin, direction, out _, distance, -5, null); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance) { return Cast(origin, direction, out hit, distance, -5, null); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask) { return Cast(origin, direction, out hit, distance, layerMask, null); }

		internal static bool Cast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask, Rigidbody ignore)
		{
			hit = new RaycastHit { distance = float.MaxValue };
			direction.Normalize();
			foreach (var box in Host.Active<BoxCollider>())
			{
				if (box.isTrigger || (layerMask & (1 << box.gameObject.layer)) == 0 || (ignore != null && box.attachedRigidbody == ignore)) continue;
				// Slab test in the box's own space; the ray's parameter is the same in both spaces.
				Vector3 o = box.transform.InverseTransformPoint(origin), d = box.transform.InverseTransformPoint(origin + direction) - o;
				Vector3 lo = box.center - box.size / 2, hi = box.center + box.size / 2;
				float tmin = 0, tmax = distance;
				bool miss = false;
				for (int a = 0; a < 3 && !miss; a++)
				{
					float oa = a == 0 ? o.x : a == 1 ? o.y : o.z, da = a == 0 ? d.x : a == 1 ? d.y : d.z;
					float la = a == 0 ? lo.x : a == 1 ? lo.y : lo.z, ha = a == 0 ? hi.x : a == 1 ? hi.y : hi.z;
					if (Math.Abs(da) < 1e-7f) { miss = oa < la || oa > ha; continue; }
					float t1 = (la - oa) / da, t2 = (ha - oa) / da;
					tmin = Math.Max(tmin, Math.Min(t1, t2));
					tmax = Math.Min(tmax, Math.Max(t1, t2));
					miss = tmin > tmax;
				}
				// A ray that starts inside a box does not hit it.
				bool inside = o.x > lo.x && o.x < hi.x && o.y > lo.y && o.y < hi.y && o.z > lo.z && o.z < hi.z;
				if (!miss && !inside && tmin < hit.distance)
					hit = new RaycastHit { distance = tmin, point = origin + direction * tmin, collider = box };
			}
			return hit.collider != null;
		}

		internal static void Step(float dt)
		{
			foreach (var body in Host.Active<Rigidbody>()) body.Step(dt);
			var boxes = Host.Active<BoxCollider>();
			var world = boxes.Select(b => { b.WorldBox(out Vector3 min, out Vector3 max); return (min, max); }).ToList();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
				{
					BoxCollider a = boxes[i], b = boxes[j];
					if (!a.isTrigger && !b.isTrigger) continue;
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if ((ra == null && rb == null) || ra == rb) continue;
					var (amin, amax) = world[i];
					var (bmin, bmax) = world[j];
					// Triggers compare the world-aligned bounds of each box, so a rotated box
					// counts as overlapping sooner than under Unity's exact box test.
					bool overlap = amin.x <= bmax.x && amax.x >= bmin.x && amin.y <= bmax.y && amax.y >= bmin.y && amin.z <= bmax.z && amax.z >= bmin.z;
					if (!overlap) touching.Remove((a, b));
					else if (touching.Add((a, b)))
					{
						Enter(a, b);
						Enter(b, a);
					}
				}
		}

		static void Enter(Collider self, Collider other)
		{
			if (!self.gameObject.activeInHierarchy) return;
			self.gameObject.SendMessage("OnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
			var body = self.attachedRigidbody;
			if (body != null && body.gameObject != self.gameObject) body.gameObject.SendMessage("OnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
		}
	}
}
