using System;
using System.Collections.Generic;
using UnityEngine;

// The state sign of a quest mission on the map: of its children, the one named after the quest's state is shown.
public class QuestUI : MonoBehaviour
{
	private Dictionary<MissionQuestState, GameObject> state_objects = new Dictionary<MissionQuestState, GameObject>();

	public void fillQuestComponent()
	{
		state_objects.Clear();
		foreach (Transform child in transform)
		{
			foreach (MissionQuestState state in Enum.GetValues(typeof(MissionQuestState)))
			{
				if (child.name == state.ToString())
					state_objects[state] = child.gameObject;
			}
		}
	}

	public void setState(MissionQuestState quest_state)
	{
		foreach (KeyValuePair<MissionQuestState, GameObject> pair in state_objects)
		{
			pair.Value.SetActive(pair.Key == quest_state);
		}
	}
}
