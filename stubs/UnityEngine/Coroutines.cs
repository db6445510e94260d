// Stand-in for the Unity engine: coroutine handles (Coroutine) and what a coroutine can yield to wait
// (YieldInstruction, WaitForSeconds, WaitForEndOfFrame); EngineLoop resumes them.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	// A running coroutine: a stack of enumerators (nested ones on top) and what the top one waits for.
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour m_owner;
		internal readonly IEnumerator m_routine;
		internal readonly string m_method_name;
		internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
		internal object m_waiting_for;
		internal double m_resume_time;
		internal int m_yield_frame;
		internal int m_yield_phase;
		internal bool m_done;
		internal bool m_running;
		internal readonly List<Coroutine> m_waiters = new List<Coroutine>();

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string method_name)
		{
			m_owner = owner;
			m_routine = routine;
			m_method_name = method_name;
			m_stack.Push(routine);
		}
	}

	// Waits that many seconds of scaled loop time.
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_seconds;

		public WaitForSeconds(float seconds) { m_seconds = seconds; }
	}

	// Resumes at the end of the frame, after LateUpdate.
	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}
}
