// Stand-in for the Unity engine: plain physics. Rigidbodies integrate forces, impulses and torques (mass,
// a box inertia, gravity, drag); colliders have world bounds; raycasts hit the nearest solid collider (not
// on the Ignore Raycast layer); trigger and collision enter/exit messages follow the overlaps of moving
// bodies, a trigger on a body also meeting solid colliders without one. The only collision responses: a body
// sunk into a solid without a body (the ground) is moved back out, and two bodies' boxes sunk into each other
// are pushed apart and lose their closing speed. A ray that starts inside a solid hits where its line entered
// it, at a negative distance, so a sunk wheel is sprung back out the harder the deeper it is.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	public class Rigidbody : Component
	{
		public float mass = 1f, drag, angularDrag = 0.05f, maxAngularVelocity = 7f;
		public bool isKinematic, useGravity = true;
		public Vector3 velocity, angularVelocity;
		Vector3 centerOfMassLocal;
		internal Vector3 force, torque;

		public Vector3 centerOfMass { get { return centerOfMassLocal; } set { centerOfMassLocal = value; } }
		public Vector3 worldCenterOfMass { get { return transform.TransformPoint(centerOfMassLocal); } }

		public void AddForce(Vector3 f) { AddForce(f, ForceMode.Force); }

		public void AddForce(Vector3 f, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Force: force += f; break;
				case ForceMode.Acceleration: force += f * mass; break;
				case ForceMode.Impulse: velocity += f / mass; break;
				case ForceMode.VelocityChange: velocity += f; break;
			}
		}

		public void AddForceAtPosition(Vector3 f, Vector3 position) { AddForceAtPosition(f, position, ForceMode.Force); }

		public void AddForceAtPosition(Vector3 f, Vector3 position, ForceMode mode)
		{
			AddForce(f, mode);
			Vector3 t = Vector3.Cross(position - worldCenterOfMass, f);
			if (mode == ForceMode.Force || mode == ForceMode.Acceleration) torque += mode == ForceMode.Force ? t : t * mass;
			else angularVelocity += ToWorld(Divide(ToLocal(mode == ForceMode.Impulse ? t : t * mass)));
		}

		public void AddRelativeTorque(Vector3 t) { torque += transform.TransformDirection(t); }

		public Vector3 GetPointVelocity(Vector3 worldPoint) { return velocity + Vector3.Cross(angularVelocity, worldPoint - worldCenterOfMass); }

		Vector3 ToLocal(Vector3 v) { return transform.InverseTransformDirection(v); }
		Vector3 ToWorld(Vector3 v) { return transform.TransformDirection(v); }

		/// <summary>Divides a local torque by the inertia of a solid box the size of the body's colliders.</summary>
		Vector3 Divide(Vector3 localTorque)
		{
			Vector3 s = Physics.BodySize(this);
			float k = mass / 12f;
			return new Vector3(localTorque.x / (k * (s.y * s.y + s.z * s.z)), localTorque.y / (k * (s.x * s.x + s.z * s.z)), localTorque.z / (k * (s.x * s.x + s.y * s.y)));
		}

		internal void Integrate(float dt)
		{
			if (isKinematic) { force = torque = Vector3.zero; return; }
			velocity += (force / mass + (useGravity ? Physics.gravity : Vector3.zero)) * dt;
			velocity *= Mathf.Clamp01(1f - drag * dt);
			angularVelocity += ToWorld(Divide(ToLocal(torque))) * dt;
			angularVelocity *= Mathf.Clamp01(1f - angularDrag * dt);
			if (angularVelocity.magnitude > maxAngularVelocity) angularVelocity = angularVelocity.normalized * maxAngularVelocity;
			force = torque = Vector3.zero;
			Vector3 pivot = worldCenterOfMass;
			float angle = angularVelocity.magnitude * dt * Mathf.Rad2Deg;
			if (angle > 0f)
			{
				Quaternion turn = Quaternion.AngleAxis(angle, angularVelocity.normalized);
				transform.rotation = turn * transform.rotation;
				transform.position = pivot + turn * (transform.position - pivot);
			}
			transform.position += velocity * dt;
		}
	}

	public class Collider : Component
	{
		bool colliderEnabled = true;
		public bool isTrigger;
		public PhysicMaterial material;

		public bool enabled { get { return colliderEnabled; } set { colliderEnabled = value; } }
		public Rigidbody attachedRigidbody
		{
			get { for (Transform t = transform; t != null; t = t.parent) if (t.GetComponent<Rigidbody>() is Rigidbody r) return r; return null; }
		}

		public Bounds bounds
		{
			get
			{
				Vector3[] corners = LocalCorners().Select(transform.TransformPoint).ToArray();
				Bounds b = new Bounds(corners[0], Vector3.zero);
				foreach (Vector3 c in corners) b.Encapsulate(c);
				return b;
			}
		}

		internal virtual Vector3[] LocalCorners() { return new[] { Vector3.zero }; }

		internal virtual bool PushOut(Vector3 point, out Vector3 push) { push = Vector3.zero; return false; }

		/// <summary>Distance along the (normalised) ray to this collider, or NaN. From inside, the (negative) distance
		/// back to where the ray's line entered it.</summary>
		internal virtual float Cast(Vector3 origin, Vector3 dir, out Vector3 normal) { normal = Vector3.up; return float.NaN; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = new Vector3(1f, 1f, 1f);

		internal override Vector3[] LocalCorners()
		{
			Vector3 h = size * 0.5f;
			List<Vector3> list = new List<Vector3>();
			for (int i = 0; i < 8; i++) list.Add(center + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z));
			return list.ToArray();
		}

		/// <summary>How far, and which way out, a point inside this box must move to leave it by its nearest face.</summary>
		internal override bool PushOut(Vector3 point, out Vector3 push)
		{
			push = Vector3.zero;
			Vector3 q = transform.InverseTransformPoint(point) - center, h = size * 0.5f;
			int axis = -1;
			float depth = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				float d = h[i] - Mathf.Abs(q[i]);
				if (d <= 0f) return false;
				if (d < depth) { depth = d; axis = i; }
			}
			Vector3 local = Vector3.zero;
			local[axis] = q[axis] < 0f ? -depth : depth;
			push = transform.TransformDirection(local);
			return true;
		}

		internal override float Cast(Vector3 origin, Vector3 dir, out Vector3 normal)
		{
			normal = Vector3.up;
			Vector3 o = transform.InverseTransformPoint(origin) - center;
			Vector3 d = transform.InverseTransformPoint(origin + dir) - transform.InverseTransformPoint(origin);
			Vector3 h = size * 0.5f;
			float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
			int axis = -1;
			for (int i = 0; i < 3; i++)
			{
				float oi = o[i], di = d[i], hi = h[i];
				if (Mathf.Abs(di) < 1e-9f) { if (oi < -hi || oi > hi) return float.NaN; continue; }
				float t1 = (-hi - oi) / di, t2 = (hi - oi) / di;
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				if (t1 > tMin) { tMin = t1; axis = i; }
				if (t2 < tMax) tMax = t2;
				if (tMin > tMax) return float.NaN;
			}
			if (tMax < 0f || axis < 0) return float.NaN;
			Vector3 n = Vector3.zero;
			n[axis] = d[axis] > 0f ? -1f : 1f;
			normal = transform.TransformDirection(n).normalized;
			return tMin;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
	}

	public struct ContactPoint
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public Collider thisCollider { get; set; }
		public Collider otherCollider { get; set; }
	}

	public class Collision
	{
		public Vector3 relativeVelocity { get; internal set; }
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
		public ContactPoint[] contacts { get; internal set; }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		/// <summary>Rays pass through colliders on this layer ("Ignore Raycast", left out of the default layers).</summary>
		public const int IgnoreRaycastLayer = 2;
		static HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();
		static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();

		static List<Collider> gathered = new List<Collider>();
		static (int, float) gatheredAt = (-1, -1f);

		/// <summary>The enabled colliders of active scene objects. The scene is searched once a frame and fixed step;
		/// an object made since then is found at the next one.</summary>
		static List<Collider> Colliders()
		{
			if (gatheredAt != (Time.frameCount, Time.fixedTime))
			{
				gathered = Engine.SceneObjects().SelectMany(g => g.components.OfType<Collider>()).ToList();
				gatheredAt = (Time.frameCount, Time.fixedTime);
			}
			return gathered.Where(c => !c.destroyed && c.enabled && c.gameObject.active && !c.gameObject.destroyed).ToList();
		}

		internal static Vector3 BodySize(Rigidbody body)
		{
			List<Collider> own = body.gameObject.GetComponentsInChildren(typeof(Collider)).Cast<Collider>().Where(c => !c.isTrigger).ToList();
			if (own.Count == 0) return new Vector3(1f, 1f, 1f);
			Bounds b = own[0].bounds;
			foreach (Collider c in own) b.Encapsulate(c.bounds);
			Vector3 s = b.size;
			return new Vector3(Mathf.Max(s.x, 0.1f), Mathf.Max(s.y, 0.1f), Mathf.Max(s.z, 0.1f));
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float distance)
		{
			return Raycast(origin, direction, out RaycastHit hit, distance);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			return Raycast(origin, direction, out hitInfo, float.PositiveInfinity);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			float best = distance;
			bool found = false;
			foreach (Collider c in Colliders())
			{
				if (c.isTrigger || c.gameObject.layer == IgnoreRaycastLayer) continue;
				float t = c.Cast(origin, dir, out Vector3 normal);
				if (float.IsNaN(t) || t > best) continue;
				best = t;
				found = true;
				hitInfo = new RaycastHit { point = origin + dir * t, normal = normal, distance = t, collider = c };
			}
			return found;
		}

		public static void IgnoreCollision(Collider collider1, Collider collider2) { ignored.Add((collider1, collider2)); ignored.Add((collider2, collider1)); }

		/// <summary>One fixed step: moves the bodies, then sends trigger and collision enter/exit messages.</summary>
		internal static void Simulate(float dt)
		{
			List<Rigidbody> bodies = Engine.SceneObjects().Where(g => g.active).SelectMany(g => g.components.OfType<Rigidbody>()).ToList();
			foreach (Rigidbody r in bodies) r.Integrate(dt);
			Collider[] all = Colliders().ToArray();
			Bounds[] box = all.Select(c => c.bounds).ToArray();
			Rigidbody[] bodyOf = all.Select(c => c.attachedRigidbody).ToArray();
			bool[] moves = all.Select((c, i) => bodyOf[i] != null && (!bodyOf[i].isKinematic || c.isTrigger)).ToArray();
			for (int i = 0; i < all.Length; i++)
				if (moves[i] && !all[i].isTrigger && !bodyOf[i].isKinematic) Rest(all[i], bodyOf[i], all, box, bodyOf);
			Collider[] solid = all.Where((c, i) => bodyOf[i] != null && !c.isTrigger).ToArray();
			for (int i = 0; i < solid.Length; i++)
				for (int j = i + 1; j < solid.Length; j++)
					if (solid[i].attachedRigidbody != solid[j].attachedRigidbody && !ignored.Contains((solid[i], solid[j]))) Part(solid[i], solid[j]);
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Length; i++)
			{
				if (!moves[i]) continue;
				for (int j = 0; j < all.Length; j++)
				{
					if (j == i || moves[j] && j < i || !box[i].Intersects(box[j]) || ReferenceEquals(bodyOf[i], bodyOf[j]) || ignored.Contains((all[i], all[j]))) continue;
					now.Add((all[i], all[j]));
				}
			}
			foreach (var pair in now.Where(p => !overlaps.Contains(p)).ToList()) Send(pair.Item1, pair.Item2, true);
			foreach (var pair in overlaps.Where(p => !now.Contains(p)).ToList()) Send(pair.Item1, pair.Item2, false);
			overlaps = now;
		}

		/// <summary>The one contact the bodies get: a solid collider of a body sunk into a solid without a body (the
		/// ground) is moved back out and loses its speed into it, so a hard landing cannot pass through.</summary>
		static void Rest(Collider mover, Rigidbody body, Collider[] all, Bounds[] box, Rigidbody[] bodyOf)
		{
			Vector3 push = Vector3.zero;
			foreach (Vector3 corner in mover.LocalCorners())
			{
				Vector3 p = mover.transform.TransformPoint(corner);
				for (int j = 0; j < all.Length; j++)
				{
					if (bodyOf[j] != null || all[j].isTrigger || !box[j].Contains(p) || !all[j].PushOut(p, out Vector3 out1)) continue;
					for (int k = 0; k < 3; k++) if (Mathf.Abs(out1[k]) > Mathf.Abs(push[k])) push[k] = out1[k];
				}
			}
			if (push == Vector3.zero) return;
			body.transform.position += push;
			Vector3 n = push.normalized;
			float into = Vector3.Dot(body.velocity, n);
			if (into < 0f) body.velocity -= n * into;
		}

		/// <summary>Two bodies' boxes sunk into each other are pushed apart along the face axis (of either box) they
		/// overlap least on, shared by mass (a kinematic body does not move), and lose their closing speed along it.</summary>
		static void Part(Collider a, Collider b)
		{
			Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
			float wa = ra.isKinematic ? 0f : 1f / ra.mass, wb = rb.isKinematic ? 0f : 1f / rb.mass;
			if (wa + wb == 0f) return;
			Vector3[] ca = a.LocalCorners().Select(a.transform.TransformPoint).ToArray(), cb = b.LocalCorners().Select(b.transform.TransformPoint).ToArray();
			Vector3 push = Vector3.zero;
			float least = float.PositiveInfinity;
			foreach (Vector3[] c in new[] { ca, cb })
				foreach (int k in new[] { 1, 2, 4 })
				{
					Vector3 axis = (c[k] - c[0]).normalized;
					float up = cb.Max(p => Vector3.Dot(p, axis)) - ca.Min(p => Vector3.Dot(p, axis)), down = ca.Max(p => Vector3.Dot(p, axis)) - cb.Min(p => Vector3.Dot(p, axis));
					if (up <= 0f || down <= 0f) return;
					if (Mathf.Min(up, down) < least) { least = Mathf.Min(up, down); push = up < down ? axis * up : axis * -down; }
				}
			ra.transform.position += push * (wa / (wa + wb));
			rb.transform.position -= push * (wb / (wa + wb));
			Vector3 n = push.normalized;
			float closing = Vector3.Dot(ra.velocity - rb.velocity, n);
			if (closing >= 0f) return;
			ra.velocity -= n * (closing * wa / (wa + wb));
			rb.velocity += n * (closing * wb / (wa + wb));
		}

		/// <summary>A trigger overlap is told to both colliders' objects and to their bodies' objects (a trigger on a
		/// body also meets solid colliders without one); a solid pair gets OnCollisionEnter.</summary>
		static void Send(Collider mover, Collider other, bool enter)
		{
			if (mover.destroyed || other.destroyed) return;
			if (mover.isTrigger || other.isTrigger)
			{
				string message = enter ? "OnTriggerEnter" : "OnTriggerExit";
				Deliver(other, mover, message);
				Deliver(mover, other, message);
				return;
			}
			if (!enter) return;
			Vector3 relative = mover.attachedRigidbody.velocity - (other.attachedRigidbody == null ? Vector3.zero : other.attachedRigidbody.velocity);
			Vector3 point = other.bounds.ClosestPoint(mover.bounds.center);
			SendCollision(mover, other, relative, point);
			SendCollision(other, mover, relative, point);
		}

		static void Deliver(Collider self, Collider other, string message)
		{
			self.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
			Rigidbody body = self.attachedRigidbody;
			if (body != null && body.gameObject != self.gameObject) body.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
		}

		static void SendCollision(Collider self, Collider other, Vector3 relative, Vector3 point)
		{
			Collision c = new Collision { relativeVelocity = relative, collider = other, contacts = new[] { new ContactPoint { point = point, thisCollider = self, otherCollider = other } } };
			GameObject target = self.attachedRigidbody != null ? self.attachedRigidbody.gameObject : self.gameObject;
			target.SendMessage("OnCollisionEnter", c, SendMessageOptions.DontRequireReceiver);
		}
	}
}
