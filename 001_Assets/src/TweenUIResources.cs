/*
 * Flies copies of a template object from its position to a target as a stream of resource icons.
 * Each tween* method sets how many copies to spawn, scaling crystal, gold and experience amounts
 * into fixed ranges. It then starts spawnResourceAnim and returns timeForTween as a duration
 * estimate. The coroutine spreads the spawns over time_tween; each copy moves along a bending path
 * and scales toward tween_scale_end. Afterwards the component goes back to
 * TweenUIResourcesManagerUI's pool. Disabling the object stops the spawning and destroys the
 * copies made so far.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TweenUIResources : MonoBehaviour
{
	const int MIN_CRYSTAL = 1;
	const int MAX_CRYSTAL = 10;
	const int MIN_GOLD = 3;
	const int MAX_GOLD = 10;
	const int DIVIDER_GOLD = 100;
	const int MIN_EXP = 3;
	const int MAX_EXP = 5;
	const int DIVIDER_EXP = 100;
	RuneItem tween_rune_item;
	string tween_text;
	/// <summary>
	/// Keeps the handle of the running spawn coroutine so stopCoroutineSpawn can stop it.
	/// </summary>
	IEnumerator coroutine_spawn = null;
	public GameObject go = null;
	public bool tween_local = false;
	public float tween_scale_end = 0;
	TweenUI.BendingParams bending_params = new TweenUI.BendingParams();
	/// <summary>
	/// Holds the copies spawned by the current run; the list is cleared when each run starts and
	/// its items are destroyed when spawning is stopped.
	/// </summary>
	List<GameObject> go_resources = new List<GameObject>();
	public float time_tween = 0.5f, time_delay = 0.1f, tween_bending = 0.3f, tween_divider = -2.0f, tween_scale_frm = -1;
	int resources_count = 0;
	
	float delay_for_next = 0;

	public void setSetting(GameObject go_resource = null, float tween = 0.5f, float delay = 0.1f, float bending = 0.3f, float divider = -2.0f, float scale_frm = -1, float scale_end = 0, bool local = false)
	{
		if(go_resource != null) go = go_resource;
		time_tween = tween;
		time_delay = delay;
		tween_local = local;
		tween_bending = bending;
		tween_divider = divider;
		tween_scale_frm = scale_frm;
		tween_scale_end = scale_end;
	}

	public float tweenBase(int count, Vector3 to_pos, System.Action func = null)
	{
		resources_count = count;

		startCoroutineSpawn(resources_count, to_pos, func);
		return timeForTween();
	}

	public float tweenTextMesh(int count, string text, Vector3 to_pos, System.Action func = null)
	{
		resources_count = count;

		tween_text = text;

		startCoroutineSpawn(resources_count, to_pos, func);
		return timeForTween();
	}

	public float tweenCrystal(int count, Vector3 to_pos, System.Action func = null)
	{
		resources_count = Mathf.Clamp(count, MIN_CRYSTAL, MAX_CRYSTAL);

		startCoroutineSpawn(resources_count, to_pos, func);
		return timeForTween();
	}
	
	public float tweenGold(int count, Vector3 to_pos, System.Action func = null)
	{
		// Gold is divided by 100 with integer division before clamping: 250 gold gives 2, which is
		// clamped up to 3 icons, and 5000 gives 50, which is clamped down to 10.
		resources_count = Mathf.Clamp(count / DIVIDER_GOLD, MIN_GOLD, MAX_GOLD);

		startCoroutineSpawn(resources_count, to_pos, func);
		return timeForTween();
	}

	public float tweenRune(int count, RuneItem rune_item, Vector3 to_pos, System.Action func = null)
	{
		resources_count = count;

		tween_rune_item = rune_item;
		
		startCoroutineSpawn(resources_count, to_pos, func);
		return timeForTween();
	}
	
	public float tweenExp(int count, Vector3 to_pos, System.Action func = null)
	{
		// Experience is scaled the same way into 3 to 5 icons; for example, 420 experience gives
		// 4.
		resources_count = Mathf.Clamp(count / DIVIDER_EXP, MIN_EXP, MAX_EXP);
		
		startCoroutineSpawn(resources_count, to_pos, func);
		return timeForTween();
	}

	//SPAWN RESOURCES
	void startCoroutineSpawn(int resources_count, Vector3 to_pos, System.Action func)
	{
		coroutine_spawn = spawnResourceAnim(resources_count, to_pos, func);
		StartCoroutine(coroutine_spawn);
	}

	void stopCoroutineSpawn()
	{
		if(coroutine_spawn != null)
		{
			StopCoroutine(coroutine_spawn);
			coroutine_spawn = null;

			for(int i = 0; i < go_resources.Count; i++)
			{
				if(go_resources[i] != null)
				{
					Destroy(go_resources[i]);
				}
			}
			go_resources.Clear();
		}
	}

	IEnumerator spawnResourceAnim(int count, Vector3 to_pos, System.Action func = null)
	{
		go_resources.Clear();
		
		bending_params = new TweenUI.BendingParams(time_delay, time_tween, tween_bending, tween_divider, time_tween, 0.05f, 0f);

		bool has_resource = true;
		
		int max_count = count;
		
		// Sets the spawn interval. With time_tween 0.5 and 5 icons, an icon spawns every 0.1 s,
		// and the k-th one (counting from 0) spawns once the elapsed time reaches 0.1 * k.
		delay_for_next = time_tween / count;
		
		float tweenTimeElapsed = 0;
		
		while(has_resource)
		{
			// The inner loop can spawn several copies in one frame when that frame is longer than
			// the interval.
			for(;count > 0 && delay_for_next * (max_count - count) <= tweenTimeElapsed;)
			{

				spawnOneResource(to_pos, func);

				count--;
			}
			
			// We spawn all resources
			
			if(count <= 0)
			{
				has_resource = false;
			}
			yield return null;
			tweenTimeElapsed += tk2dUITime.deltaTime;
		}
		// The component returns to the pool once every copy is spawned, while the copies' movement
		// coroutines may still be running.
		TweenUIResourcesManagerUI.finishTween(this);
		tween_text = null;
	}
	
	void spawnOneResource(Vector3 to_pos, System.Action func = null)
	{
		if(go == null)
		{
			Dbg.log("TweenUIResources.spawnOneResource go == null");
			return;
		}

		// Copies start at the template's position offset by -100 on z, and the target gets the
		// same offset further down.
		Vector3 fromPos = new Vector3(go.transform.position.x, go.transform.position.y, go.transform.position.z + -100f);
		
		GameObject go_resource = (GameObject)Instantiate(go, fromPos, go.transform.rotation);
		
		// Copies are parented under the manager's shared container rather than under the template.
		go_resource.transform.parent = TweenUIResourcesManagerUI.resourcesCont();

		go_resource.SetActive(true);

		// A negative tween_scale_frm keeps the template's own scale as the starting scale.
		if(tween_scale_frm >= 0f) go_resource.transform.localScale = new Vector3(tween_scale_frm, tween_scale_frm, tween_scale_frm);

		LayersManager.changeSortingLayer(go_resource, "UPMenu");

		InsideAnchor ia = go_resource.GetComponent<InsideAnchor>();
		if(ia != null)
		{
			ia.enabled = false;
		}

		tk2dTextMesh tm = go_resource.GetComponent<tk2dTextMesh>();
		// The text and rune setup apply only when the matching tween* call supplied them and the
		// copy has the matching component.
		if(tween_text != null)
		{
			if(tm != null)
			{
				tm.text = tween_text;
			}
		}

		RuneItemUI rune_item_ui = go_resource.GetComponent<RuneItemUI>();
		if(tween_rune_item != null)
		{
			if(rune_item_ui != null)
			{
				rune_item_ui.initRuneItem(tween_rune_item, false);
			}
		}

		to_pos = new Vector3(to_pos.x, to_pos.y, to_pos.z + -100f);

		StartCoroutine(TweenUI.bendingMoveGlobal(go_resource, go_resource.transform.position, to_pos, func, bending_params));

		StartCoroutine(TweenUI.tweenScaleGameObj(go_resource, go_resource.transform.localScale.x, tween_scale_end, time_tween, time_delay));

		go_resources.Add(go_resource);
	}

	float timeForTween()
	{
		// Estimates the total length; for example, a 0.5 s tween and a 0.1 s delay give 1.1 s.
		return time_tween * 2 + time_delay;
	}

	void OnDisable()
	{
		stopCoroutineSpawn();
	}
}
