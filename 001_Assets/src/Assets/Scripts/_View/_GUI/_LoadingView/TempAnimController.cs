using UnityEngine;
using System.Collections;

/// <summary>
/// Anim controller for other hero/boss classes which don't init in factory yet.
/// </summary>
public class TempAnimController : AnimationControllerBase {

    IEnumerator  temp_corut;
    
    /// <summary>
    /// Logs an error on every hit, then performs the base hit anyway.
    /// </summary>
    public override void hitEnemy(AnimationControllerBase enemy, bool was_crit) {
        Dbg.logErr("TempAnimController.hitEnemy()  is called");
        base.hitEnemy(enemy, was_crit);
    }

}//end TempAnimController
