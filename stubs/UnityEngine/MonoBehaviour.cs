// Stand-in for the Unity engine: MonoBehaviour (coroutines, Invoke), Coroutine, YieldInstruction, WaitForSeconds.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken;
		internal bool m_EnableSent;
		internal bool m_Started;

		// Runs the routine at once up to its first yield; it then advances after Update each frame.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine is null) return null;
			if (m_GameObject is null || !m_GameObject.activeInHierarchy || m_Destroyed)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			var co = new Coroutine(this, routine);
			Loop.coroutines.Add(co);
			Loop.Advance(co);
			return co;
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine is not null) routine.m_Done = true;
		}

		// Calls the method of that name after the given scaled time.
		public void Invoke(string methodName, float time)
		{
			Loop.invokes.Add(new Loop.Invocation { target = this, method = methodName, at = Loop.scaledTime + time, frame = Loop.frameCount });
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour m_Owner;
		internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal bool m_Done;
		internal int m_Frame;
		internal double m_WaitUntil;
		internal Coroutine m_WaitFor;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			m_Owner = owner;
			m_Stack.Push(routine);
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}
}
