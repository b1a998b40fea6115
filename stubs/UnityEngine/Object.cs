// Stand-in for the Unity engine: Object (destroyed-equals-null, name, Destroy, DontDestroyOnLoad, Instantiate).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		static int s_NextId;
		internal readonly int m_InstanceID = ++s_NextId;
		internal bool m_Destroyed;
		internal bool m_DestroyPending;
		string m_Name = "";

		public string name
		{
			get
			{
				Component c = this as Component;
				if (c is not null && c.m_GameObject is not null) return c.m_GameObject.name;
				return m_Name;
			}
			set
			{
				Component c = this as Component;
				if (c is not null && c.m_GameObject is not null) c.m_GameObject.name = value;
				else m_Name = value;
			}
		}

		public int GetInstanceID() { return m_InstanceID; }

		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return m_InstanceID; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object x, Object y)
		{
			bool xNull = x is null || x.m_Destroyed;
			bool yNull = y is null || y.m_Destroyed;
			if (xNull || yNull) return xNull && yNull;
			return ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public static implicit operator bool(Object exists) { return exists is not null && !exists.m_Destroyed; }

		// Destroyed at the end of the current frame.
		public static void Destroy(Object obj) { Loop.Destroy(obj); }

		/// <summary>
		/// Any object, root or child, is only flagged here and no warning is given, whereas Unity
		/// warns about a child and ignores it. Scene loads check the flag only on roots, so a
		/// flagged child still goes with its root.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (go is null && target is Component c) go = c.m_GameObject;
			if (go is not null) go.m_Kept = true;
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			return Instantiate(original, parent, false);
		}

		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
		{
			return Cloner.Clone(original, root =>
			{
				GameObject src = Cloner.GameObjectOf(original);
				if (worldPositionStays)
				{
					root.m_LocalPosition = src.transform.position;
					root.m_LocalRotation = src.transform.rotation;
					root.m_LocalScale = src.transform.lossyScale;
					root.Link(parent, true);
				}
				else
				{
					root.Link(parent, false);
				}
			});
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return Instantiate(original, position, rotation, null);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
		{
			return Cloner.Clone(original, root =>
			{
				root.Link(parent, false);
				root.position = position;
				root.rotation = rotation;
			});
		}
	}

	// The deep copy behind Instantiate: the hierarchy, a new component of each type with its serialized
	// fields copied, references into the copied hierarchy pointed at the copies.
	internal static class Cloner
	{
		internal static GameObject GameObjectOf(Object o)
		{
			if (o is GameObject go) return go;
			if (o is Component c) return c.m_GameObject;
			// Only GameObjects and components can be copied here, while Unity also instantiates
			// other objects such as ScriptableObjects.
			throw new NotSupportedException("Instantiate of " + o.GetType().Name + " is not supported by the stand-in");
		}

		internal static T Clone<T>(T original, Action<Transform> place) where T : Object
		{
			if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = GameObjectOf(original);
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<Component>();
			GameObject root = CloneTree(src, null, map, pairs);
			root.name = src.name + "(Clone)";
			var copies = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			foreach (Component c in pairs) CopyComponent(c, (Component)map[c], map, copies);
			place(root.m_Transform);
			if (root.activeInHierarchy) Loop.Activate(root);
			return (T)map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> pairs)
		{
			var go = new GameObject(src.name);
			go.m_ActiveSelf = src.m_ActiveSelf;
			go.tag = src.tag;
			go.layer = src.layer;
			map[src] = go;
			Transform st = src.m_Transform;
			if (st is RectTransform) go.AddComponent(typeof(RectTransform));
			Transform t = go.m_Transform;
			map[st] = t;
			t.m_LocalPosition = st.m_LocalPosition;
			t.m_LocalRotation = st.m_LocalRotation;
			t.m_LocalScale = st.m_LocalScale;
			if (st is RectTransform sr)
			{
				RectTransform tr = (RectTransform)t;
				tr.anchoredPosition = sr.anchoredPosition;
				tr.offsetMin = sr.offsetMin;
				tr.offsetMax = sr.offsetMax;
			}
			if (parent is not null)
			{
				t.m_Parent = parent;
				parent.m_Children.Add(t);
			}
			foreach (Component c in src.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				var nc = (Component)Activator.CreateInstance(c.GetType(), true);
				Loop.Attach(go, nc);
				map[c] = nc;
				pairs.Add(c);
			}
			foreach (Transform child in st.m_Children) CloneTree(child.m_GameObject, t, map, pairs);
			return go;
		}

		static void CopyComponent(Component src, Component dst, Dictionary<Object, Object> map, Dictionary<object, object> copies)
		{
			if (src is Behaviour sb) ((Behaviour)dst).m_Enabled = sb.m_Enabled;
			CopyFields(src, dst, src.GetType(), map, copies, 0);
		}

		// The engine's own bookkeeping classes, whose fields are never copied.
		static bool IsCore(Type t)
		{
			return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)
				|| t == typeof(Transform) || t == typeof(RectTransform) || t == typeof(GameObject);
		}

		internal static bool IsEngineType(Type t)
		{
			return t.Namespace != null && (t.Namespace == "UnityEngine" || t.Namespace.StartsWith("UnityEngine.", StringComparison.Ordinal));
		}

		// Public or [SerializeField], not static/const/readonly/[NonSerialized].
		internal static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsLiteral || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
			if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) return false;
			return IsSerializableType(f.FieldType);
		}

		internal static bool IsSerializableType(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType) return true;
			if (typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0]);
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface) return false;
			if (t.Namespace != null && t.Namespace.StartsWith("System", StringComparison.Ordinal)) return false;
			return t.IsDefined(typeof(SerializableAttribute), false);
		}

		static void CopyFields(object src, object dst, Type type, Dictionary<Object, Object> map, Dictionary<object, object> copies, int depth)
		{
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				if (IsCore(t)) continue;
				bool all = IsEngineType(t);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (all ? (f.IsInitOnly || f.IsLiteral) : !IsSerialized(f)) continue;
					f.SetValue(dst, Remap(f.GetValue(src), map, copies, depth));
				}
			}
		}

		static object Remap(object v, Dictionary<Object, Object> map, Dictionary<object, object> copies, int depth)
		{
			if (v is null) return null;
			if (v is Object o) return map.TryGetValue(o, out Object c) ? c : o;
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string) return v;
			if (v is Delegate d) return RemapDelegate(d, map);
			// Past ten levels the original value is shared rather than copied, whereas Unity stops
			// serializing past its depth limit of ten.
			if (depth > 10) return v;
			// Two fields holding the same serializable class instance keep sharing one copy here,
			// whereas Unity's plain serialization gives each field its own copy.
			if (!t.IsValueType && copies.TryGetValue(v, out object done)) return done;
			if (v is Array a && a.Rank == 1)
			{
				Array na = Array.CreateInstance(t.GetElementType(), a.Length);
				copies[v] = na;
				for (int i = 0; i < a.Length; i++) na.SetValue(Remap(a.GetValue(i), map, copies, depth + 1), i);
				return na;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var nl = (IList)Activator.CreateInstance(t);
				copies[v] = nl;
				foreach (object e in (IList)v) nl.Add(Remap(e, map, copies, depth + 1));
				return nl;
			}
			if (t.IsValueType)
			{
				if (!HasReferences(t)) return v;
				object box = RuntimeHelpers.GetObjectValue(v);
				CopyFields(v, box, t, map, copies, depth + 1);
				return box;
			}
			if (!IsEngineType(t) && !IsSerializableType(t)) return v;
			object copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
			copies[v] = copy;
			CopyFields(v, copy, t, map, copies, depth + 1);
			return copy;
		}

		static bool HasReferences(Type t)
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				Type ft = f.FieldType;
				if (!ft.IsPrimitive && !ft.IsEnum && (!ft.IsValueType || HasReferences(ft))) return true;
			}
			return false;
		}

		static Delegate RemapDelegate(Delegate d, Dictionary<Object, Object> map)
		{
			Delegate result = null;
			foreach (Delegate one in d.GetInvocationList())
			{
				Delegate n = one;
				if (one.Target is Object o && map.TryGetValue(o, out Object c))
				{
					n = Delegate.CreateDelegate(one.GetType(), c, one.Method, false) ?? one;
				}
				result = Delegate.Combine(result, n);
			}
			return result;
		}

		// What a scene or prefab gives a new component's serialized fields before Awake: no null strings,
		// arrays, lists or serializable class instances (object references stay null).
		internal static void FillDefaults(object target, Type type, int depth)
		{
			if (depth > 5) return;
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				if (IsCore(t) || IsEngineType(t)) continue;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!IsSerialized(f) || f.GetValue(target) is not null) continue;
					Type ft = f.FieldType;
					if (ft == typeof(string)) f.SetValue(target, "");
					else if (ft.IsArray) f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(target, Activator.CreateInstance(ft));
					else if (!ft.IsValueType && !typeof(Object).IsAssignableFrom(ft)
						&& ft.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
					{
						object inst = Activator.CreateInstance(ft, true);
						FillDefaults(inst, ft, depth + 1);
						f.SetValue(target, inst);
					}
				}
			}
		}
	}
}
