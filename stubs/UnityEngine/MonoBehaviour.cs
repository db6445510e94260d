// Stand-in for the Unity engine: MonoBehaviour, the base of the game's scripts: its life-cycle state (run by
// EngineLoop), coroutines (StartCoroutine/StopCoroutine/StopAllCoroutines) and Invoke timers.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		// life-cycle state kept by EngineLoop
		internal bool m_awakened;
		internal bool m_on;
		internal bool m_started;
		internal bool m_destroy_called;

		internal override void onEnabledChanged()
		{
			EngineLoop.refreshComponent(this);
		}

		// Runs the routine at once up to its first yield; Unity refuses on an inactive object.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return EngineLoop.startCoroutine(this, routine, null);
		}

		public void StopCoroutine(IEnumerator routine) { EngineLoop.stopCoroutines(this, routine, null, null); }
		public void StopCoroutine(Coroutine routine) { EngineLoop.stopCoroutines(this, null, routine, null); }
		public void StopAllCoroutines() { EngineLoop.stopAllCoroutines(this); }

		public void Invoke(string methodName, float time) { EngineLoop.addInvoke(this, methodName, time); }
		public void CancelInvoke() { EngineLoop.cancelInvoke(this); }
	}
}
