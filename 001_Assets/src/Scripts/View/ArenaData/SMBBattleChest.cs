/*
 * Sets the Animator bool "start" whenever this state exits.
 */
using UnityEngine;

public class SMBBattleChest : StateMachineBehaviour
{
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool("start", true);
    }
}
