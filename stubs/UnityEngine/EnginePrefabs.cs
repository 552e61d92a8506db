// Stands in for the Unity engine: what scene and prefab files would hold (serialized references as blank placeholders)
// and Instantiate (a copy of a hierarchy whose inner references point into the copy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static partial class Engine
	{
		const int MaxDepth = 6;
		// A scene's script and the views it holds get arrays of as many blank slots as its screens lay out (a lineup of 16); deeper ones get one.
		const int ArraySlots = 16;
		static readonly Dictionary<Type, FieldInfo[]> serialized = new Dictionary<Type, FieldInfo[]>();
		static readonly Dictionary<string, Type[]> prefabs = new Dictionary<string, Type[]>();
		static readonly Dictionary<string, Action<GameObject>> prefabLayouts = new Dictionary<string, Action<GameObject>>();
		static readonly Dictionary<string, int> slots = new Dictionary<string, int>();

		// The prefab table: the root script(s) that the prefab at a Resources path holds, and what else its file lays out.
		public static void RegisterPrefab(string path, params Type[] rootScripts) { prefabs[path] = rootScripts; }
		public static void LayoutPrefab(string path, Action<GameObject> layout) { prefabLayouts[path] = layout; }
		// How many slots a script's array or list of widgets holds in its scene or prefab, where the 16 blank ones don't fit.
		public static void SetSlots(Type owner, string field, int count) { slots[owner.FullName + "." + field] = count; }

		internal static FieldInfo[] SerializedFields(Type type)
		{
			FieldInfo[] found;
			if (serialized.TryGetValue(type, out found)) return found;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))) list.Add(f);
			found = list.ToArray();
			serialized[type] = found;
			return found;
		}

		static Type ElementType(Type t)
		{
			if (t.IsArray) return t.GetElementType();
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return t.GetGenericArguments()[0];
			return null;
		}

		static void Fill(Component c, int depth, List<Type> chain)
		{
			foreach (FieldInfo f in SerializedFields(c.GetType()))
			{
				Type t = f.FieldType, e = ElementType(t);
				object cur = f.GetValue(c);
				if (typeof(Object).IsAssignableFrom(t))
				{
					if (ReferenceEquals(cur, null)) f.SetValue(c, Ancestor(c, t) ?? Placeholder(t, c.gameObject, f.Name, depth, chain));
				}
				else if (e != null && typeof(Object).IsAssignableFrom(e) && (cur == null || ((ICollection)cur).Count == 0))
				{
					int count = Slots(c.GetType(), f, depth <= 2 ? ArraySlots : 1);
					if (count == 0) { f.SetValue(c, Blank(t, 0)); continue; }
					object item = Placeholder(e, c.gameObject, f.Name, depth, chain);
					if (item == null) { if (cur == null) f.SetValue(c, Blank(t, 0)); continue; }
					IList list = t.IsArray ? (IList)Array.CreateInstance(e, count) : (IList)Activator.CreateInstance(t);
					for (int i = 0; i < count; i++)
					{
						if (i > 0) item = Placeholder(e, c.gameObject, f.Name, depth, chain);
						if (t.IsArray) list[i] = item; else list.Add(item);
					}
					f.SetValue(c, list);
				}
				else if (cur == null) f.SetValue(c, Blank(t, 0));
			}
		}

		// The slot count the table gives for a field of this script, or of the script class that declares it.
		static int Slots(Type owner, FieldInfo f, int fallback)
		{
			int count;
			for (Type o = owner; o != f.DeclaringType.BaseType; o = o.BaseType)
				if (slots.TryGetValue(o.FullName + "." + f.Name, out count)) return count;
			return fallback;
		}

		// A reference back up the hierarchy (a menu's screen) points at the game's script the scene already holds there;
		// an engine or NGUI type (a Transform container, a label) never does.
		static Component Ancestor(Component c, Type t)
		{
			if (!typeof(Component).IsAssignableFrom(t) || t.Assembly == typeof(Engine).Assembly) return null;
			for (Transform p = c.transform.parent; p != null; p = p.parent)
			{
				Component found = Find(p.gameObject, t);
				if (found != null) return found;
			}
			return null;
		}

		// A scene file holds "" for a string, an empty list or array, a new instance of a serializable class.
		internal static object Blank(Type t, int depth)
		{
			if (t == typeof(string)) return "";
			if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
			if (ElementType(t) != null) return Activator.CreateInstance(t);
			if (depth > 7 || !t.IsClass || t.IsAbstract || !t.IsSerializable || typeof(Object).IsAssignableFrom(t) || typeof(Delegate).IsAssignableFrom(t)
				|| t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return null;
			object o = Activator.CreateInstance(t, true);
			foreach (FieldInfo f in SerializedFields(t))
				if (f.GetValue(o) == null && !typeof(Object).IsAssignableFrom(f.FieldType)) f.SetValue(o, Blank(f.FieldType, depth + 1));
			return o;
		}

		static object Placeholder(Type t, GameObject owner, string name, int depth, List<Type> chain)
		{
			if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
			{
				if (depth >= MaxDepth || t.IsAbstract || chain.Contains(t)) return null;
				GameObject child = PlaceholderChild(owner, name);
				if (t == typeof(GameObject)) return child;
				return AddComponent(child, t, depth + 1, chain);
			}
			return BlankAsset(t, name);
		}

		internal static GameObject PlaceholderChild(GameObject owner, string name)
		{
			GameObject child = NewObject(name, owner.inScene);
			child.isPlaceholder = true;
			child.transform.SetParentRaw(owner.transform);
			return child;
		}

		internal static GameObject NewObject(string name, bool inScene)
		{
			bool was = building;
			building = !inScene;
			try { return new GameObject(name); }
			finally { building = was; }
		}

		internal static Object BlankAsset(Type t, string name)
		{
			if (t == typeof(Texture)) t = typeof(Texture2D);
			if (t.IsAbstract || t == typeof(Object) || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return null;
			Object o = typeof(ScriptableObject).IsAssignableFrom(t) ? ScriptableObject.CreateInstance(t) : (Object)Activator.CreateInstance(t, true);
			o.name = name;
			o.isPlaceholder = true;
			if (o is ScriptableObject)
				foreach (FieldInfo f in SerializedFields(t))
				{
					Type e = ElementType(f.FieldType);
					if (f.FieldType.IsArray && typeof(Object).IsAssignableFrom(e) && !typeof(Component).IsAssignableFrom(e) && e != typeof(GameObject))
					{
						int count;
						if (!slots.TryGetValue(t.FullName + "." + f.Name, out count)) count = 1;
						Array list = Array.CreateInstance(e, count);
						for (int i = 0; i < count; i++) list.SetValue(BlankAsset(e, f.Name), i);
						f.SetValue(o, list);
					}
				}
			return o;
		}

		internal static Object Prefab(Type t, string path)
		{
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (t != typeof(GameObject) && !typeof(Component).IsAssignableFrom(t)) return BlankAsset(t, name);
			GameObject go = NewObject(name, false);
			go.isPlaceholder = true;
			Type[] scripts;
			if (prefabs.TryGetValue(path, out scripts))
				foreach (Type script in scripts) AddComponent(go, script, 0, null);
			Action<GameObject> layout;
			if (prefabLayouts.TryGetValue(path, out layout)) layout(go);
			return t == typeof(GameObject) ? go : Find(go, t) ?? AddComponent(go, t, 0, null);
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original, Transform parent)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject root = original is GameObject ? (GameObject)original : original is Component ? ((Component)original).gameObject : null;
			// Any other object becomes a memberwise copy that shares its reference fields and
			// keeps its unserialized fields, whereas Unity's Instantiate copies only serialized
			// data, arrays included.
			if (root == null) return original.Copy();
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy;
			suspended++;
			try
			{
				copy = CopyTree(root, map);
				foreach (KeyValuePair<object, object> pair in map)
					if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map, 0);
				copy.name = root.name + "(Clone)";
				if (parent != null) copy.transform.SetParent(parent, false);
			}
			finally { suspended--; }
			Awaken(copy);
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
		{
			GameObject dst = NewObject(src.name, true);
			dst.active = src.active;
			dst.layer = src.layer;
			dst.isPlaceholder = src.isPlaceholder;
			map[src] = dst;
			map[src.transform] = dst.transform;
			foreach (Component c in src.components)
				if (!(c is Transform) && !c.destroyed) map[c] = Attach(dst, c.GetType());
			foreach (Transform child in src.transform.children)
				CopyTree(child.gameObject, map).transform.SetParentRaw(dst.transform);
			return dst;
		}

		static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
		{
			foreach (FieldInfo f in SerializedFields(src.GetType()))
			{
				object v = f.GetValue(src);
				if (Copyable(f.FieldType)) f.SetValue(dst, CopyValue(v, map, depth));
				else if (f.GetValue(dst) == null) f.SetValue(dst, Blank(f.FieldType, depth));
			}
		}

		static bool Copyable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t == typeof(EventDelegate)) return true;
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t == typeof(object)) return false;
			Type e = ElementType(t);
			if (e != null) return Copyable(e);
			return t.IsValueType || t.IsSerializable;
		}

		static object CopyValue(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
			object mapped;
			if (v is Object) return map.TryGetValue(v, out mapped) ? mapped : v;
			if (v is EventDelegate) return ((EventDelegate)v).Copy(target => map.TryGetValue(target, out mapped) ? mapped : target);
			Type t = v.GetType();
			if (t.IsValueType) return v;
			if (depth > 7) return null;
			if (t.IsArray)
			{
				Array a = (Array)v, r = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				return r;
			}
			if (v is IList && ElementType(t) != null)
			{
				IList r = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)v) r.Add(CopyValue(item, map, depth + 1));
				return r;
			}
			object o = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
			CopyFields(v, o, map, depth + 1);
			return o;
		}
	}
}
