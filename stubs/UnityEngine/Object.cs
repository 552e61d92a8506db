// Stands in for the Unity engine: UnityEngine.Object, the base of every engine object.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		internal bool destroyed;
		internal bool isPlaceholder;
		string objName;
		int instanceId = ++nextId;

		public virtual string name { get { return objName; } set { objName = value; } }

		internal Object Copy()
		{
			Object o = (Object)MemberwiseClone();
			o.instanceId = ++nextId;
			return o;
		}

		static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		public static implicit operator bool(Object o) { return Alive(o); }

		public static bool operator ==(Object a, Object b)
		{
			if (ReferenceEquals(b, null)) return !Alive(a);
			if (ReferenceEquals(a, null)) return !Alive(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other)
		{
			if (other == null) return !Alive(this);
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode() { return instanceId; }

		public override string ToString() { return (name ?? "") + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object obj) { Engine.Destroy(obj, 0f); }
		public static void DontDestroyOnLoad(Object obj) { Engine.KeepOnLoad(obj); }

		public static Object Instantiate(Object original) { return Engine.Clone(original, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object o = Engine.Clone(original, null);
			Transform t = o is GameObject ? ((GameObject)o).transform : o is Component ? ((Component)o).transform : null;
			// Both position and localPosition are set because they are separate fields here. In
			// Unity they are one value when the object has no parent.
			if (t != null) { t.position = position; t.localPosition = position; t.localRotation = rotation; }
			return o;
		}

		public static T FindObjectOfType<T>() where T : Object { T[] all = FindObjectsOfType<T>(); return all.Length > 0 ? all[0] : null; }
		public static T[] FindObjectsOfType<T>() where T : Object { return Engine.FindAll(typeof(T), false).ConvertAll(o => (T)o).ToArray(); }
	}
}
