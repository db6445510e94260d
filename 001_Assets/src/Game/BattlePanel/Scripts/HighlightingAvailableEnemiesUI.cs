/*
 * Shows markers over the five enemy positions the current unit can attack. setHighlighting turns
 * every marker off and then lights those for enemy-team entries in the list. After that, each
 * duplicate group shows a single marker when any of its members is lit. The markers are indexed by
 * the cast unit position, so F0 to F4 must match positions in that order.
 */
using UnityEngine;
using System.Collections.Generic;

public class HighlightingAvailableEnemiesUI : MonoBehaviour
{
    public GameObject F0;
    public GameObject F1;
    public GameObject F2;
    public GameObject F3;
    public GameObject F4;

    /// <summary>
    /// Indices of markers that stand for the same spot. Two groups are checked, in order.
    /// </summary>
    public List<byte> highlighting_dublicate = new List<byte>();
    public List<byte> highlighting_dublicate_2 = new List<byte>();

    private List<GameObject> highlighting_enemies = new List<GameObject>();

    private void Awake()
    {
        // Filled only in Awake, so the object must have been active before setHighlighting indexes
        // this list.
        highlighting_enemies.Add(F0);
        highlighting_enemies.Add(F1);
        highlighting_enemies.Add(F2);
        highlighting_enemies.Add(F3);
        highlighting_enemies.Add(F4);
    }

    public void setHighlighting(List<TeamIdxPos> can_attack_list)
    {
        foreach(GameObject go in highlighting_enemies)
        {
            go.SetActive(false);
        }

        foreach(TeamIdxPos idx_pos in can_attack_list)
        {
            if(!BattleModel.isInViewerTeam(idx_pos.team_idx))
            {
                highlighting_enemies[(int)idx_pos.unit_pos].SetActive(true);
            }
        }

        resolveDublicate(highlighting_dublicate);
        resolveDublicate(highlighting_dublicate_2);
    }

    private void resolveDublicate(List<byte> list_dublicate)
    {
        foreach(byte idx in list_dublicate)
        {
            // As soon as one member is lit, the whole group collapses. With group {1, 2} and only
            // 2 lit, marker 2 goes off and marker 1 comes on.
            if(highlighting_enemies[idx].activeSelf)
            {
                enableOneOfDublicate(list_dublicate);
                break;
            }
        }
    }

    private void enableOneOfDublicate(List<byte> list_dublicate)
    {
        if(list_dublicate.Count == 0) { return; }
        foreach(byte idx in list_dublicate)
        {
            highlighting_enemies[idx].SetActive(false);
        }

        // The first index in the group is the one that stays visible.
        highlighting_enemies[list_dublicate[0]].SetActive(true);
    }
}
