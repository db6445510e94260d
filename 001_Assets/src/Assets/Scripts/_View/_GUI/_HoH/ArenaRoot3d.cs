/*
 * Loads the arena scenery bundle once when enabled and places it under this object. It then loads
 * the war-master hero at the scenery's ArenaKnight and gives it that knight's animator controller,
 * a KnightArenaController and a bar prop in its right hand. Finally it ends the loading display.
 */
using System;
using UnityEngine;

public class ArenaRoot3d : MonoBehaviour {
    private GameObject go_arena;
    private ArenaKnight arena_knight;

    void OnEnable() {
        loadSceneryIfNeed();
    }

    public bool isMesh3DLoaded {
        get {
            // Becomes true only after the bundle callback has stored the instance.
            return go_arena != null;
        }
    }

    public void loadSceneryIfNeed() {
        if( !isMesh3DLoaded ) {
            Managers.loaderManager().loadScene(SceneLocationId.LOC_ARENA_BASE, callback, LoadingTipS.TITLE_ARENA);
        }
    }

    private void callback(AssetBundle asset_bundle) {
        GameObject go = asset_bundle.mainAsset as GameObject;
        go = (GameObject) UnityEngine.Object.Instantiate(go);
        // Passing false keeps the prefab's local transform relative to this object instead of its
        // world pose.
        go.transform.SetParent( this.gameObject.transform, false);
        go_arena = go;
        arena_knight = go_arena.GetComponentInChildren<ArenaKnight>();
        if(arena_knight == null) {
            Dbg.log("ArenaRoot3d.callback()   arena_knight == null  !!!", true);
            return;
        }

        Managers.loaderManager().setHero(BarrackItemId.HERO_WAR_MASTER, arena_knight.transform,
            callbackHero);
    }

    private void callbackHero(GameObject go) {
        Animator anim = go.GetComponentInChildren<Animator>();
        anim.runtimeAnimatorController = arena_knight.animator;
        anim.gameObject.AddComponent<KnightArenaController>();
        GameObject go_instance_bar = (GameObject)Instantiate(arena_knight.go_bar, 
            CommonFuncsView.getChildrenByName(go, "Hand.R").transform, false);
        // Fixed offset in the hand bone's local space.
        go_instance_bar.transform.localPosition = new Vector3 (0.04544699f, 0.1117052f, 0.02901673f);
        Managers.loaderManager().stopUpdateLoadProgress();
        Managers.blockedGUI().unblockLoading();
    }


}
