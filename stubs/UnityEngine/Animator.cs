// Stand-in for the Unity engine: Animator and its companions. The animator holds its parameters, layer weights,
// speed and the state last set by Play on each layer; StateMachineBehaviour is the base of the game's state callbacks.
// The controller assets are not in the repo: the states that placeholderStates describes (the example player fills it
// in) are played: setting a state's bool parameter true enters it, its clip runs for its length (at the animator's
// speed, while its object is active), its events go to the animator's object at their times, and its behaviours get
// OnStateEnter and OnStateExit; a parameter of no such state only holds its value.
using System;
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

	// An event of an animation clip: its function, on the animator's object, gets the int at its time.
	public class AnimationEvent
	{
		public float time;
		public string functionName;
		public int intParameter;
	}

	// Stand-in only: a state of the game's animator controllers, entered when its bool parameter is set true.
	public class AnimatorStateDescription
	{
		public string name;
		public string parameter;
		public float length = 1f;
		public AnimationEvent[] events = new AnimationEvent[0];
		public StateMachineBehaviour[] behaviours = new StateMachineBehaviour[0];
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

		// Stand-in only: the states of the controllers that are played (see above).
		public static readonly List<AnimatorStateDescription> placeholderStates = new List<AnimatorStateDescription>();
		static readonly List<Animator> s_playing = new List<Animator>();
		AnimatorStateDescription m_playing;
		float m_played;
		int m_next_event;

		public bool isInitialized { get { return true; } }

		public void SetBool(string name, bool value)
		{
			m_bools[name] = value;
			if (value)
				foreach (AnimatorStateDescription state in placeholderStates)
					if (state.parameter == name && state != m_playing)
					{
						enter(state);
						return;
					}
		}

		void enter(AnimatorStateDescription state)
		{
			if (m_playing != null)
				leave();
			m_playing = state;
			m_played = 0f;
			m_next_event = 0;
			m_states[0] = state.name;
			lock (s_playing)
				if (!s_playing.Contains(this))
					s_playing.Add(this);
			foreach (StateMachineBehaviour behaviour in state.behaviours)
				if (m_playing == state)
					behaviour.OnStateEnter(this, new AnimatorStateInfo(state.name), 0);
		}

		void leave()
		{
			AnimatorStateDescription state = m_playing;
			m_playing = null;
			foreach (StateMachineBehaviour behaviour in state.behaviours)
				behaviour.OnStateExit(this, new AnimatorStateInfo(state.name), 0);
		}

		// One frame of the states being played (EngineLoop calls it after Update).
		internal static void advanceAll(float delta_time)
		{
			Animator[] playing;
			lock (s_playing)
			{
				s_playing.RemoveAll(a => a.m_playing == null || a.m_destroyed);
				playing = s_playing.ToArray();
			}
			foreach (Animator animator in playing)
				if (animator.enabled && animator.gameObject.activeInHierarchy)
					try
					{
						animator.advance(delta_time);
					}
					catch (Exception e)
					{
						EngineLoop.logException(e);
					}
		}

		void advance(float delta_time)
		{
			AnimatorStateDescription state = m_playing;
			m_played += delta_time * speed;
			while (m_playing == state && m_next_event < state.events.Length && state.events[m_next_event].time <= m_played)
			{
				AnimationEvent e = state.events[m_next_event++];
				gameObject.SendMessage(e.functionName, e.intParameter, SendMessageOptions.DontRequireReceiver);
			}
			if (m_playing == state && m_played >= state.length)
				leave();
		}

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
			m_playing = null;
			m_bools.Clear();
			m_ints.Clear();
			m_states.Clear();
		}

		public void StartPlayback() { m_in_playback = true; }
		public void StopPlayback() { m_in_playback = false; }
	}
}
