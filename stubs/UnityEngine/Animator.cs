// Stand-in for the Unity engine: Animator and its companions. No animation runs here: the animator holds its
// parameters, layer weights, speed and the state last set by Play on each layer; StateMachineBehaviour is the
// base of the game's state callbacks (no controller asset is here to call them).
using System.Collections.Generic;

namespace UnityEngine
{
	public class RuntimeAnimatorController : Object
	{
	}

	public struct AnimatorStateInfo
	{
		readonly string m_name;

		internal AnimatorStateInfo(string name)
		{
			m_name = name;
		}

		// True for the state's name, with or without its layer ("Base Layer.Idle" or "Idle").
		public bool IsName(string name)
		{
			if (string.IsNullOrEmpty(m_name) || string.IsNullOrEmpty(name))
				return false;
			return name == m_name || name.EndsWith("." + m_name);
		}
	}

	public abstract class StateMachineBehaviour : Object
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> m_bools = new Dictionary<string, bool>();
		readonly Dictionary<string, int> m_ints = new Dictionary<string, int>();
		readonly Dictionary<int, float> m_layer_weights = new Dictionary<int, float>();
		readonly Dictionary<int, string> m_states = new Dictionary<int, string>();
		bool m_in_playback;

		public float speed = 1f;
		public RuntimeAnimatorController runtimeAnimatorController;

		public bool isInitialized { get { return true; } }

		public void SetBool(string name, bool value) { m_bools[name] = value; }
		public void SetInteger(string name, int value) { m_ints[name] = value; }

		public bool GetBool(string name)
		{
			bool value;
			return m_bools.TryGetValue(name, out value) && value;
		}

		public void SetLayerWeight(int layerIndex, float weight) { m_layer_weights[layerIndex] = weight; }

		// Layer -1 means the base layer here.
		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
		{
			m_states[layer < 0 ? 0 : layer] = stateName;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			string name;
			m_states.TryGetValue(layerIndex, out name);
			return new AnimatorStateInfo(name);
		}

		// Back to the start: parameters and played states are cleared.
		public void Rebind()
		{
			m_bools.Clear();
			m_ints.Clear();
			m_states.Clear();
		}

		public void StartPlayback() { m_in_playback = true; }
		public void StopPlayback() { m_in_playback = false; }
	}
}
