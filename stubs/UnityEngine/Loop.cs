// Stand-in for the Unity engine: the player loop (messages, frames, coroutines, Invoke, pending Destroy, scene loads).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;

namespace UnityEngine
{
	internal static class Loop
	{
		/// <summary>
		/// Each frame here advances time by exactly this step times timeScale, and the fixed step
		/// is the same length, so FixedUpdate runs once per frame at a timeScale of 1. Unity
		/// measures real frame time instead and uses a fixed step of 0.02 seconds by default.
		/// </summary>
		internal const float Step = 1f / 60f;

		internal static int frameCount;
		internal static double scaledTime;
		internal static float timeScale = 1f;
		internal static bool inFixedUpdate;
		static double s_FixedTime;
		static int s_Defer;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Collider2D> colliders = new List<Collider2D>();
		internal static readonly List<Rigidbody2D> bodies = new List<Rigidbody2D>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Object> s_Pending = new List<Object>();

		static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
		internal static string activeScene = "";
		static string s_PendingScene;
		static readonly List<AsyncOperation> s_PendingOps = new List<AsyncOperation>();

		internal sealed class Invocation
		{
			internal MonoBehaviour target;
			internal string method;
			internal double at;
			internal int frame;
		}

		// ---- messages: the methods of those names, found by reflection and cached per type ----

		internal sealed class Messages
		{
			internal Action<MonoBehaviour> Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy;
			internal Action<MonoBehaviour, Collider2D> OnTriggerEnter2D, OnTriggerExit2D;
		}

		static readonly Dictionary<Type, Messages> s_Messages = new Dictionary<Type, Messages>();
		static readonly Dictionary<(Type, string), Action<MonoBehaviour>> s_Methods = new Dictionary<(Type, string), Action<MonoBehaviour>>();

		internal static Messages Of(MonoBehaviour mb)
		{
			Type type = mb.GetType();
			if (s_Messages.TryGetValue(type, out Messages m)) return m;
			m = new Messages
			{
				Awake = Find(type, "Awake"),
				OnEnable = Find(type, "OnEnable"),
				Start = Find(type, "Start"),
				FixedUpdate = Find(type, "FixedUpdate"),
				Update = Find(type, "Update"),
				LateUpdate = Find(type, "LateUpdate"),
				OnDisable = Find(type, "OnDisable"),
				OnDestroy = Find(type, "OnDestroy"),
				OnTriggerEnter2D = FindWithCollider(type, "OnTriggerEnter2D"),
				OnTriggerExit2D = FindWithCollider(type, "OnTriggerExit2D"),
			};
			s_Messages[type] = m;
			return m;
		}

		static MethodInfo Lookup(Type type, string name, Func<MethodInfo, bool> fits)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (mi.Name == name && !mi.IsGenericMethodDefinition && fits(mi)) return mi;
				}
			}
			return null;
		}

		static Action<MonoBehaviour> Find(Type type, string name)
		{
			MethodInfo mi = Lookup(type, name, m => m.GetParameters().Length == 0);
			if (mi == null) return null;
			ParameterExpression p = Expression.Parameter(typeof(MonoBehaviour));
			Expression call = Expression.Call(Expression.Convert(p, mi.DeclaringType), mi);
			if (typeof(IEnumerator).IsAssignableFrom(mi.ReturnType))
			{
				// A message written as a coroutine (IEnumerator Start()) runs as one.
				MethodInfo start = typeof(MonoBehaviour).GetMethod("StartCoroutine", new[] { typeof(IEnumerator) });
				call = Expression.Call(p, start, Expression.Convert(call, typeof(IEnumerator)));
			}
			return Expression.Lambda<Action<MonoBehaviour>>(Expression.Block(typeof(void), call), p).Compile();
		}

		static Action<MonoBehaviour, Collider2D> FindWithCollider(Type type, string name)
		{
			MethodInfo mi = Lookup(type, name, m =>
			{
				ParameterInfo[] ps = m.GetParameters();
				return ps.Length == 0 || (ps.Length == 1 && ps[0].ParameterType.IsAssignableFrom(typeof(Collider2D)));
			});
			if (mi == null) return null;
			ParameterExpression p = Expression.Parameter(typeof(MonoBehaviour));
			ParameterExpression other = Expression.Parameter(typeof(Collider2D));
			Expression target = Expression.Convert(p, mi.DeclaringType);
			Expression call = mi.GetParameters().Length == 0
				? Expression.Call(target, mi)
				: Expression.Call(target, mi, Expression.Convert(other, mi.GetParameters()[0].ParameterType));
			return Expression.Lambda<Action<MonoBehaviour, Collider2D>>(Expression.Block(typeof(void), call), p, other).Compile();
		}

		static Action<MonoBehaviour> Method(Type type, string name)
		{
			if (s_Methods.TryGetValue((type, name), out Action<MonoBehaviour> a)) return a;
			a = Find(type, name);
			s_Methods[(type, name)] = a;
			return a;
		}

		internal static void Send(MonoBehaviour mb, Action<MonoBehaviour> message, string name)
		{
			if (message == null) return;
			try
			{
				message(mb);
			}
			catch (Exception e)
			{
				LogException(mb, name, e);
			}
		}

		internal static void SendTrigger(MonoBehaviour mb, Action<MonoBehaviour, Collider2D> message, Collider2D other, string name)
		{
			if (message == null) return;
			try
			{
				message(mb, other);
			}
			catch (Exception e)
			{
				LogException(mb, name, e);
			}
		}

		// As Unity, an exception in a script is printed and the frame goes on.
		static void LogException(MonoBehaviour mb, string name, Exception e)
		{
			Console.Out.WriteLine("Exception in " + mb.GetType().Name + "." + name + ": " + e);
		}

		// ---- components coming alive and going away ----

		internal static void Attach(GameObject go, Component c)
		{
			c.m_GameObject = go;
			go.m_Components.Add(c);
			if (c is MonoBehaviour mb) behaviours.Add(mb);
			if (c is Collider2D col) colliders.Add(col);
			if (c is Rigidbody2D rb) bodies.Add(rb);
		}

		// Awake (once), then OnEnable if enabled, for a behaviour on an active object.
		internal static void Wake(MonoBehaviour mb)
		{
			if (s_Defer > 0) return;
			GameObject go = mb.m_GameObject;
			if (mb.m_Destroyed || !go.activeInHierarchy) return;
			if (!mb.m_Awoken)
			{
				mb.m_Awoken = true;
				Send(mb, Of(mb).Awake, "Awake");
			}
			if (mb.m_Enabled && !mb.m_EnableSent && !mb.m_Destroyed && go.activeInHierarchy)
			{
				mb.m_EnableSent = true;
				Send(mb, Of(mb).OnEnable, "OnEnable");
			}
		}

		// The object has just become active in the hierarchy (idempotent).
		internal static void Activate(GameObject go)
		{
			if (s_Defer > 0) return;
			foreach (Component c in go.m_Components.ToArray())
			{
				if (!go.activeInHierarchy) return;
				if (c is MonoBehaviour mb) Wake(mb);
			}
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
			{
				if (child.m_GameObject.activeInHierarchy) Activate(child.m_GameObject);
			}
		}

		// The object has just stopped being active in the hierarchy: OnDisable, coroutines stop.
		internal static void Deactivate(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				if (c is MonoBehaviour mb) Disable(mb);
			}
			foreach (Transform child in go.m_Transform.m_Children.ToArray()) Deactivate(child.m_GameObject);
		}

		static void Disable(MonoBehaviour mb)
		{
			if (mb.m_EnableSent)
			{
				mb.m_EnableSent = false;
				Send(mb, Of(mb).OnDisable, "OnDisable");
			}
			foreach (Coroutine co in coroutines)
			{
				if (ReferenceEquals(co.m_Owner, mb)) co.m_Done = true;
			}
		}

		internal static void ActiveChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (!was && now) Activate(go);
			else if (was && !now) Deactivate(go);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb is null || s_Defer > 0 || mb.m_GameObject is null || !mb.m_Awoken || !mb.m_GameObject.activeInHierarchy) return;
			if (mb.m_Enabled && !mb.m_EnableSent)
			{
				mb.m_EnableSent = true;
				Send(mb, Of(mb).OnEnable, "OnEnable");
			}
			else if (!mb.m_Enabled && mb.m_EnableSent)
			{
				mb.m_EnableSent = false;
				Send(mb, Of(mb).OnDisable, "OnDisable");
			}
		}

		internal static void Destroy(Object obj)
		{
			if (obj is null || obj.m_Destroyed || obj.m_DestroyPending) return;
			if (obj is Transform)
			{
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
				return;
			}
			obj.m_DestroyPending = true;
			s_Pending.Add(obj);
		}

		static void DestroyNow(Object obj)
		{
			if (obj.m_Destroyed) return;
			if (obj is GameObject go) DestroyObject(go);
			else if (obj is Component c) DestroyComponent(c);
			else obj.m_Destroyed = true;
		}

		static void DestroyObject(GameObject go)
		{
			if (go.activeInHierarchy) Deactivate(go);
			SendDestroy(go);
			Transform t = go.m_Transform;
			if (t.m_Parent is not null) t.m_Parent.m_Children.Remove(t);
			t.m_Parent = null;
			MarkDestroyed(go);
		}

		static void SendDestroy(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				if (c is MonoBehaviour mb && mb.m_Awoken && !mb.m_Destroyed) Send(mb, Of(mb).OnDestroy, "OnDestroy");
			}
			foreach (Transform child in go.m_Transform.m_Children.ToArray()) SendDestroy(child.m_GameObject);
		}

		static void MarkDestroyed(GameObject go)
		{
			go.m_Destroyed = true;
			foreach (Component c in go.m_Components) c.m_Destroyed = true;
			foreach (Transform child in go.m_Transform.m_Children.ToArray()) MarkDestroyed(child.m_GameObject);
		}

		static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				Disable(mb);
				if (mb.m_Awoken) Send(mb, Of(mb).OnDestroy, "OnDestroy");
			}
			c.m_GameObject?.m_Components.Remove(c);
			c.m_Destroyed = true;
		}

		static void DestroyPending()
		{
			while (s_Pending.Count > 0)
			{
				Object[] list = s_Pending.ToArray();
				s_Pending.Clear();
				foreach (Object o in list) DestroyNow(o);
			}
		}

		static void Compact()
		{
			objects.RemoveAll(o => o.m_Destroyed);
			behaviours.RemoveAll(b => b.m_Destroyed);
			colliders.RemoveAll(c => c.m_Destroyed);
			bodies.RemoveAll(b => b.m_Destroyed);
			coroutines.RemoveAll(c => c.m_Done);
			invokes.RemoveAll(i => i.target.m_Destroyed);
		}

		// ---- scenes ----

		internal static void RegisterScene(string name, Action build) { s_Scenes[name] = build; }

		internal static void RequestLoad(string name, AsyncOperation op)
		{
			s_PendingScene = name;
			if (op != null) s_PendingOps.Add(op);
		}

		static void LoadNow(string name)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.m_Destroyed && go.m_Transform.m_Parent is null && !go.m_Kept) DestroyObject(go);
			}
			DestroyPending();
			Compact();
			activeScene = name;
			// Pending operations finish in the frame the load runs here, whereas Unity spreads an
			// asynchronous load over later frames.
			foreach (AsyncOperation op in s_PendingOps) op.m_Done = true;
			s_PendingOps.Clear();
			// An unregistered name here only logs a message and leaves an empty scene once the old
			// one is destroyed, unlike Unity, which logs an error and loads nothing.
			if (!s_Scenes.TryGetValue(name, out Action build))
			{
				Debug.Log("Scene " + name + " is empty");
				return;
			}
			// As Unity deserializes a whole scene before any Awake: Awake/OnEnable after the builder returns.
			s_Defer++;
			try
			{
				build();
			}
			finally
			{
				s_Defer--;
			}
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.m_Destroyed && go.m_Transform.m_Parent is null && go.activeInHierarchy) Activate(go);
			}
		}

		// ---- one frame ----

		static bool Ready(MonoBehaviour mb)
		{
			return mb.m_Started && !mb.m_Destroyed && mb.m_Enabled && mb.m_GameObject.activeInHierarchy;
		}

		internal static void Frame()
		{
			frameCount++;
			scaledTime += Step * timeScale;
			s_FixedTime += Step * timeScale;

			// (1) Start before the first Update
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (!mb.m_Started && mb.m_Awoken && !mb.m_Destroyed && mb.isActiveAndEnabled)
				{
					mb.m_Started = true;
					Send(mb, Of(mb).Start, "Start");
				}
			}

			// (2) FixedUpdate and physics, once per fixed step of scaled time
			while (s_FixedTime >= Step - 1e-9)
			{
				s_FixedTime -= Step;
				inFixedUpdate = true;
				try
				{
					foreach (MonoBehaviour mb in behaviours.ToArray())
					{
						if (Ready(mb)) Send(mb, Of(mb).FixedUpdate, "FixedUpdate");
					}
				}
				finally
				{
					inFixedUpdate = false;
				}
				Physics2D.Simulate(Step);
			}

			// (3) Update
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (Ready(mb)) Send(mb, Of(mb).Update, "Update");
			}

			// (4) coroutines and Invokes
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.m_Done) continue;
				if (co.m_Owner.m_Destroyed)
				{
					co.m_Done = true;
					continue;
				}
				if (co.m_Frame >= frameCount || scaledTime + 1e-6 < co.m_WaitUntil) continue;
				if (co.m_WaitFor != null && !co.m_WaitFor.m_Done) continue;
				Advance(co);
			}
			coroutines.RemoveAll(c => c.m_Done);
			foreach (Invocation inv in invokes.ToArray())
			{
				if (inv.frame >= frameCount || scaledTime + 1e-6 < inv.at) continue;
				invokes.Remove(inv);
				if (inv.target.m_Destroyed) continue;
				Action<MonoBehaviour> a = Method(inv.target.GetType(), inv.method);
				if (a == null) Debug.LogError("Trying to Invoke method: " + inv.target.GetType().Name + "." + inv.method + " couldn't be called.");
				else Send(inv.target, a, inv.method);
			}

			// (5) LateUpdate
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (Ready(mb)) Send(mb, Of(mb).LateUpdate, "LateUpdate");
			}

			// (6) end of frame: pending Destroy, then a pending scene load
			DestroyPending();
			Compact();
			if (s_PendingScene != null)
			{
				string name = s_PendingScene;
				s_PendingScene = null;
				LoadNow(name);
			}
		}

		// Runs a coroutine up to its next yield.
		internal static void Advance(Coroutine co)
		{
			while (true)
			{
				if (co.m_Done) return;
				if (co.m_Stack.Count == 0)
				{
					co.m_Done = true;
					return;
				}
				IEnumerator e = co.m_Stack.Peek();
				bool more;
				try
				{
					more = e.MoveNext();
				}
				catch (Exception ex)
				{
					LogException(co.m_Owner, "coroutine", ex);
					co.m_Done = true;
					return;
				}
				if (co.m_Done) return;
				if (!more)
				{
					co.m_Stack.Pop();
					continue;
				}
				object y = e.Current;
				co.m_Frame = frameCount;
				co.m_WaitUntil = double.MinValue;
				co.m_WaitFor = null;
				// Any yielded value not matched below just waits until the next frame here. In
				// Unity that includes WaitForEndOfFrame and WaitForFixedUpdate, which have their
				// own resume points.
				if (y is WaitForSeconds w) co.m_WaitUntil = scaledTime + w.m_Seconds;
				else if (y is Coroutine other) co.m_WaitFor = other;
				else if (y is IEnumerator nested)
				{
					co.m_Stack.Push(nested);
					continue;
				}
				return;
			}
		}

		// ---- Engine.Reset ----

		internal static void Reset()
		{
			s_Defer = 0;
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.m_Destroyed && go.m_Transform.m_Parent is null) DestroyObject(go);
			}
			DestroyPending();
			objects.Clear();
			behaviours.Clear();
			colliders.Clear();
			bodies.Clear();
			coroutines.Clear();
			invokes.Clear();
			s_Pending.Clear();
			s_Scenes.Clear();
			s_PendingScene = null;
			s_PendingOps.Clear();
			activeScene = "";
			frameCount = 0;
			scaledTime = 0;
			s_FixedTime = 0;
			timeScale = 1f;
			inFixedUpdate = false;
			Physics2D.ResetContacts();
			Input.s_Touches = new Touch[0];
			PlayerPrefs.Forget();
			Resources.Forget();
			Social.Forget();
		}
	}
}
