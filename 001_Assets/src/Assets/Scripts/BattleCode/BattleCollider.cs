/*
 * Clicking this collider closes the open tip and drops the selected skill.
 */
using UnityEngine;

public class BattleCollider : MonoBehaviour
{
    void OnMouseDown()
    {
        Managers.tipManager().closeTip();
        Managers.battlePanel().skills.skipSelectedSkill();
    }
}
