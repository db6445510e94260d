/*
 * Handles a click on the guild shop building, passing it to the base handler only when wasPressed
 * is set.
 */
using System.Collections;
using UnityEngine;

public class GuildsShopUI : Clicked3DItemBase
{
    public override void onColliderClick()
    {
        if (!wasPressed)
            return;

        base.onColliderClick();
        StartCoroutine(delayBeforeClick());
    }

    IEnumerator delayBeforeClick()
    {
        yield return new WaitForSeconds(0.1f);
    }
}
