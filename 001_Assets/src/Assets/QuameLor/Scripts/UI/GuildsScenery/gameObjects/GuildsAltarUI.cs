/*
 * Passes a collider click to the base handler only after a press, then starts a 0.1-second wait
 * coroutine.
 */
using System.Collections;
using UnityEngine;





public class GuildsAltarUI : Clicked3DItemBase
{
    public override void onColliderClick()
    {
        if ( !wasPressed ) return;
        base.onColliderClick();

        StartCoroutine( delayBeforeClick() );
    }

    private IEnumerator delayBeforeClick()
    {
        yield return new WaitForSeconds(0.1f);
    }
}
