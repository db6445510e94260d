using UnityEngine;

// An award that a mission may give, with the chance of getting it.
public class AwardChanceUI : AwardBaseUI {
    [SerializeField] tk2dTextMesh tm_chance;

    public void initAward(TaskAwardRuneItem award, int chance) {
        base.initAward(award, 0f);
        showChance(chance);
    }

    // The soul of a one-time (little) mission is sure; a star mission's has no chance to show.
    public void initAward(TaskAwardSoul award, bool is_little_mission) {
        base.initAward(award, 0f);
        if (is_little_mission) {
            showChance(100);
        } else {
            tm_chance.gameObject.SetActive(false);
        }
    }

    void showChance(int chance) {
        tm_chance.gameObject.SetActive(true);
        tm_chance.text = string.Format("{0}%", chance);
    }
}
