// Stand-in for UnityEngine.Object: names, the engine's null (a destroyed object equals null),
// Instantiate (a deep copy of a hierarchy with its references remapped), Destroy and the finders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string _name = "";

		/// <summary>A component's name is its object's.</summary>
		public string name
		{
			get { return this is Component c && c._gameObject != null ? c._gameObject.name : _name; }
			set { if (this is Component c && c._gameObject != null) c._gameObject.name = value; else _name = value ?? ""; }
		}

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }

		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Gives the short type name here ("Cube (GameObject)"), while Unity's ToString gives the
		/// full name ("Cube (UnityEngine.GameObject)").
		/// </summary>
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static Object Instantiate(Object original)
		{
			if (IsNull(original)) throw new ArgumentException("Instantiate: the original is null");
			// When the object carries several components of this type, this returns the first one
			// on the copy, while Unity returns the copy of the very component that was passed.
			if (original is GameObject go) return Cloner.Clone(go);
			if (original is Component c) return Cloner.Clone(c.gameObject).GetComponent(c.GetType());
			throw new ArgumentException("Cannot instantiate " + original.GetType().Name);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Instantiate(original);
			Transform t = copy is GameObject g ? g.transform : ((Component)copy).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

		public static void Destroy(Object obj, float t = 0f) { if (!IsNull(obj)) Engine.ScheduleDestroy(obj, t); }

		public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Engine.DestroyNow(obj); }

		/// <summary>
		/// Has an empty body in this stub, while Unity keeps the target's root object alive when a
		/// new scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { }

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Component> found = Engine.ActiveComponents(type);
			Array arr = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) arr.SetValue(found[i], i);
			return (Object[])arr;
		}

		public static T[] FindObjectsOfType<T>() where T : Object { return (T[])FindObjectsOfType(typeof(T)); }
	}

	/// <summary>Copies a hierarchy the way the engine does: serialized fields copied, references into the copied hierarchy pointed at the copy.</summary>
	static class Cloner
	{
		public static GameObject Clone(GameObject original)
		{
			var map = new Dictionary<Object, Object>();
			bool wasLoading = Engine.loading;
			Engine.loading = true;
			GameObject copy;
			try
			{
				copy = CopyTree(original, null, map);
				foreach (var pair in map)
					if (pair.Key is Component src && !(src is Transform))
						CopyFields(src, (Component)pair.Value, map);
			}
			finally { Engine.loading = wasLoading; }
			copy.name = original.name + "(Clone)";
			if (!Engine.loading) Engine.Awaken(copy);
			return copy;
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name);
			go.tag = src.tag;
			go.layer = src.layer;
			go.activeSelfField = src.activeSelf;
			map[src] = go;
			Transform st = src.transform, t = go.transform;
			map[st] = t;
			if (parent != null) t.AttachTo(parent);
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component n = go.AddComponentRaw(c.GetType());
				map[c] = n;
			}
			for (int i = 0; i < st.childCount; i++) CopyTree(st.GetChild(i).gameObject, t, map);
			return go;
		}

		static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (Type t = type; t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					yield return f;
		}

		static bool Serialized(FieldInfo f, bool engineType)
		{
			if (f.IsInitOnly || f.IsNotSerialized) return false;
			if (engineType) return !typeof(Delegate).IsAssignableFrom(f.FieldType) || f.IsPublic;
			return f.IsPublic || f.GetCustomAttribute<SerializeField>() != null;
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			bool engineType = src.GetType().Assembly == typeof(Object).Assembly;
			foreach (FieldInfo f in Fields(src.GetType()))
			{
				if (f.Name == "destroyed" || f.Name == "_name" || !Serialized(f, engineType)) continue;
				f.SetValue(dst, CopyValue(f.GetValue(src), map));
			}
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			if (v is Array arr)
			{
				Array copy = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
				for (int i = 0; i < arr.Length; i++) copy.SetValue(CopyValue(arr.GetValue(i), map), i);
				return copy;
			}
			Type type = v.GetType();
			if (v is IList list && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var copy = (IList)Activator.CreateInstance(type);
				foreach (object e in list) copy.Add(CopyValue(e, map));
				return copy;
			}
			if (type.IsClass && type.IsSerializable && !(v is Delegate))
			{
				object copy = Activator.CreateInstance(type, true);
				CopyFields(v, copy, map);
				return copy;
			}
			return v;
		}
	}
}
