// Stand-in for the Unity engine: the base of every engine object, with Unity's null semantics
// (a destroyed object compares equal to null), deferred Destroy, Find and Instantiate.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		internal bool destroyPending;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		internal bool IsAlive { get { return !destroyed; } }

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = x is null || x.destroyed, yNull = y is null || y.destroyed;
			if (xNull || yNull) return xNull && yNull;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }

		public static implicit operator bool(Object exists) { return !(exists is null) && !exists.destroyed; }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// The short type name is used, as in "Cube (GameObject)", where Unity prints the
		/// namespace-qualified one, as in "Cube (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() { return (name ?? "") + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { Engine.Destroy(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			if (typeof(GameObject).IsAssignableFrom(type)) return Engine.SceneObjects().FirstOrDefault(g => g.active);
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.active || go.destroyPending) continue;
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c) && !c.destroyPending) return c;
			}
			return null;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Instantiate(original, position, rotation);
		}
	}
}
