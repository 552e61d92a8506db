// Stands in for the Unity engine: Transform, the place of a GameObject in the hierarchy (positions are plain values).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 position;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		/// <summary>
		/// Unity computes lossyScale from the parents and makes it read-only, but here it is a
		/// plain field.
		/// </summary>
		public Vector3 lossyScale = Vector3.one;
		public Vector3 localEulerAngles;

		public Transform parent { get { return parentT; } set { SetParent(value, true); } }
		public Transform root { get { Transform t = this; while (t.parentT != null) t = t.parentT; return t; } }
		public int childCount { get { return children.Count; } }

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == parentT) return;
			for (Transform t = p; t != null; t = t.parentT) if (t == this) return;
			bool was = gameObject.activeInHierarchy;
			SetParentRaw(p);
			if (p != null && p.gameObject.inScene != gameObject.inScene) Engine.SetInScene(this, p.gameObject.inScene);
			Engine.ActivationChanged(gameObject, was);
		}

		internal void SetParentRaw(Transform p)
		{
			if (parentT != null) parentT.children.Remove(this);
			parentT = p;
			if (p != null) p.children.Add(this);
		}

		public Transform GetChild(int index) { return children[index]; }
		public Transform FindChild(string name) { return Find(name); }
		public Transform Find(string name)
		{
			Transform cur = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in cur.children)
					if (c.gameObject.name == part) { next = c; break; }
				if (next == null && !cur.gameObject.isPlaceholder) return null;
				// Under a placeholder object, a missing part becomes a placeholder child, where
				// Unity returns null.
				if (next == null) next = Engine.PlaceholderChild(cur.gameObject, part).transform;
				cur = next;
			}
			return cur;
		}

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}
}
