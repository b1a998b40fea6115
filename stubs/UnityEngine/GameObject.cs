// Stand-in for the Unity engine: GameObject (components, active state, tag, layer).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_ActiveSelf = true;
		internal bool m_Kept;

		/// <summary>
		/// Any string is accepted here; Unity throws for a tag that is not defined.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			m_Transform = new Transform();
			Loop.Attach(this, m_Transform);
			Loop.objects.Add(this);
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return m_ActiveSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_Transform; t is not null; t = t.m_Parent)
				{
					if (!t.m_GameObject.m_ActiveSelf) return false;
				}
				return !m_Destroyed;
			}
		}

		public void SetActive(bool value)
		{
			// A destroyed object is silently ignored here, whereas Unity throws
			// MissingReferenceException when a destroyed GameObject is used.
			if (m_ActiveSelf == value || m_Destroyed) return;
			bool was = activeInHierarchy;
			m_ActiveSelf = value;
			Loop.ActiveChanged(this, was);
		}

		/// <summary>
		/// This is a plain string comparison; Unity reports an error for a tag that is not defined.
		/// </summary>
		public bool CompareTag(string tag) { return this.tag == tag; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType)
		{
			if (typeof(Transform).IsAssignableFrom(componentType))
			{
				if (componentType.IsInstanceOfType(m_Transform)) return m_Transform;
				return m_Transform.ReplaceWith((Transform)Activator.CreateInstance(componentType, true));
			}
			var c = (Component)Activator.CreateInstance(componentType, true);
			Cloner.FillDefaults(c, componentType, 0);
			Loop.Attach(this, c);
			if (c is MonoBehaviour mb && activeInHierarchy) Loop.Wake(mb);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_Components)
			{
				if (c is T t) return t;
			}
			return default(T);
		}

		// Depth first, only on active objects (Unity's default).
		public T GetComponentInChildren<T>()
		{
			if (activeInHierarchy)
			{
				T own = GetComponent<T>();
				if (own is not null) return own;
			}
			foreach (Transform child in m_Transform.m_Children)
			{
				T found = child.m_GameObject.GetComponentInChildren<T>();
				if (found is not null) return found;
			}
			return default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			var list = new List<T>();
			CollectInChildren(list);
			return list.ToArray();
		}

		void CollectInChildren<T>(List<T> list)
		{
			if (activeInHierarchy)
			{
				foreach (Component c in m_Components)
				{
					if (c is T t) list.Add(t);
				}
			}
			foreach (Transform child in m_Transform.m_Children) child.m_GameObject.CollectInChildren(list);
		}
	}
}
