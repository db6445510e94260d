#define DEV

using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HeroesBattleChests : MonoBehaviour {
	#region properties definition
	private List<BattleChest>					battle_chests 				    =
		new List<BattleChest> ();
    private int chest_fall_count;
    private bool drop_chest;

    private const float TIME_BEFORE_SHOW_CHEST = 1.0f;
    private const float TIME_NEXT_SHOW_CHEST = 0.12f;
	#endregion

	#region chests
	public void addBattleChest(Transform root, List<TaskAwardBase> mission_awards,bool is_elite_chest)
	{
        chest_fall_count++;
		StartCoroutine (initBattleChest (root, mission_awards,is_elite_chest));
	}

	public bool openAllBattleChest()
	{
        #if DEV
        Dbg.log("HeroesBattleChests.openAllBattleChest()");
        #endif

		foreach (BattleChest battle_chest in battle_chests) 
        {
			battle_chest.openOnFinish();
		}
		
		return (battle_chests.Count!=0) ? true : false;
	}

    public void dropAllBattleChest() {
         drop_chest = true;
         foreach (BattleChest battle_chest in battle_chests) 
        {
			battle_chest.dropBattleChest();
		}
    }       

    public void clearBattleChests() {
        StopAllCoroutines();
       foreach (BattleChest battle_chest in battle_chests) 
        {
			PoolManager.itemsPool.Despawn(battle_chest.gameObject);
		}
        chest_fall_count = 0;
        drop_chest = false;
        battle_chests.Clear();
    }
	#endregion

	#region private methods
	private IEnumerator initBattleChest(Transform root, List<TaskAwardBase> mission_awards,bool is_elite_chest)
	{
		GameObject go_item = PoolManager.itemsPool.Spawn(is_elite_chest ? ItemsUIIds.BATTLE_CHEST_ELITE : ItemsUIIds.BATTLE_CHEST_BASE,
			Vector3.zero, Quaternion.identity, root.parent);
		go_item.SetActive (false);

		BattleChest battle_chest = go_item.GetComponent<BattleChest> ();
		battle_chest.initAward(mission_awards,drop_chest);
		battle_chests.Add (battle_chest);

        yield return new WaitForSeconds(TIME_BEFORE_SHOW_CHEST + chest_fall_count * TIME_NEXT_SHOW_CHEST);
        Managers.audioManager().playUI(SoundUIId.BATTLE_CHEST_FALL);
        chest_fall_count--;
        go_item.SetActive(true);
    }
	#endregion
}
