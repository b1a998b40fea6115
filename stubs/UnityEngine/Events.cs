// Stand-in for the Unity engine: UnityEngine.Events (UnityEvent and UnityEvent<T0>, whose listeners a scene would wire).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	[Serializable]
	public class UnityEvent
	{
		List<UnityAction> m_Calls = new List<UnityAction>();

		/// <summary>
		/// Listeners can only be added here; Unity's UnityEvent can also remove them.
		/// </summary>
		public void AddListener(UnityAction call) { m_Calls.Add(call); }

		public void Invoke()
		{
			foreach (UnityAction call in m_Calls.ToArray()) call();
		}
	}

	public delegate void UnityAction<T0>(T0 arg0);

	[Serializable]
	public class UnityEvent<T0>
	{
		List<UnityAction<T0>> m_Calls = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) { m_Calls.Add(call); }

		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> call in m_Calls.ToArray()) call(arg0);
		}
	}
}
