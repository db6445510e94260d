/*
 * A scenery item whose down and up events go straight to the base class. A click is handled only
 * after a press, then starts a 0.1-second wait.
 */
using System.Collections;
using UnityEngine;





public class GuildsBankUI : Clicked3DItemBase
{
    public override void onColliderDown()
    {
        base.onColliderDown();
    }

    public override void onColliderUp()
    {
        base.onColliderUp();
    }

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
