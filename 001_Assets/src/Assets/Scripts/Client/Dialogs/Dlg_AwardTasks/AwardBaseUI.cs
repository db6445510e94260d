using UnityEngine;

// One award (of a task, a mission, a chest, the post, the bank): its icon and its count. tweenResources flies it
// to where it goes: the money to the up panel, the rest to the ava of the hero that gets it (or to the fast menu).
public class AwardBaseUI : MonoBehaviour {
    const float TWEEN_TIME = 0.5f;

    [SerializeField] tk2dSlicedSprite ss_icon;
    [SerializeField] tk2dTextMesh tm_count;

    TaskAwardBase award;

    // tween_time: how long the award takes to appear (0: at once).
    public void initAward(TaskAwardBase award, float tween_time = 0f) {
        this.award = award;

        drawIcon();
        tm_count.text = countText(awardCount());

        if (tween_time > 0f && gameObject.activeInHierarchy) {
            StartCoroutine(TweenUI.tweenScaleGameObj(gameObject, 0f, transform.localScale.x, tween_time));
        }
    }

    public float tweenResources(int unit_user_id, float delay) {
        return tweenResources(false, unit_user_id, delay);
    }

    // got_vip_bonus: the VIP bonus doubles the award.
    public float tweenResources(bool got_vip_bonus, int unit_user_id, float delay) {
        if (award == null) {
            return 0f;
        }

        int count = awardCount() * (got_vip_bonus ? 2 : 1);

        TweenUIResources tween_resources = TweenUIResourcesManagerUI.getFreeTweenResources();
        tween_resources.setSetting(ss_icon.gameObject, TWEEN_TIME, delay);

        switch (award.task_award_type) {
            case TaskAwardType.TAT_GOLD:
                return tween_resources.tweenGold(count, Managers.upPanel().getGoldPos(), Managers.upPanel().tuneGold);

            case TaskAwardType.TAT_CRYSTAL:
                return tween_resources.tweenCrystal(count, Managers.upPanel().getCrystalPos(), Managers.upPanel().tuneCrystal);
        }

        if (unit_user_id <= 0) {
            return tween_resources.tweenBase(count, Managers.upPanel().getFastMenuBtnPos());
        }

        int ava_idx = TweenUIResourcesManagerUI.getFreeAvaId();
        TweenUIResourcesManagerUI.updateAva(unit_user_id, ava_idx);
        return tween_resources.tweenBase(count, TweenUIResourcesManagerUI.getAvaPos(ava_idx), TweenUIResourcesManagerUI.getTuneAvaFunc(ava_idx));
    }

    int awardCount() {
        switch (award.task_award_type) {
            case TaskAwardType.TAT_GOLD:                 return ((TaskAwardGold)award).award_gold;
            case TaskAwardType.TAT_CRYSTAL:              return ((TaskAwardCrystal)award).award_crystal;
            case TaskAwardType.TAT_EXP:                  return ((TaskAwardExp)award).exp;
            case TaskAwardType.TAT_RAID_TICKETS:         return ((TaskAwardRaidTickets)award).award_raid_tickets;
            case TaskAwardType.TAT_CHANGE_OWNER_TICKETS: return ((TaskAwardChangeOwnerTickets)award).award_change_owner_tickets;
            default:                                     return award.showCount;
        }
    }

    string countText(int count) {
        switch (award.task_award_type) {
            case TaskAwardType.TAT_GOLD:
            case TaskAwardType.TAT_CRYSTAL:
            case TaskAwardType.TAT_EXP:
                return count.ToString();
            default:
                return string.Format("x{0}", count);
        }
    }

    void drawIcon() {
        SpriteHelper sprite_helper = Managers.spriteHelper();

        switch (award.task_award_type) {
            case TaskAwardType.TAT_GOLD:
                sprite_helper.setSpriteMainLit(ss_icon, UIConst.SPR_ICON_GOLD);
                break;
            case TaskAwardType.TAT_CRYSTAL:
                sprite_helper.setSpriteMainLit(ss_icon, UIConst.SPR_ICON_CRYSTAL);
                break;
            case TaskAwardType.TAT_SHOPITEM:
                sprite_helper.setSpriteThing(ss_icon, ((TaskAwardShopItem)award).shop_item_id);
                break;
            case TaskAwardType.TAT_RUNEITEM:
                sprite_helper.setSpriteRune(ss_icon, (int)((TaskAwardRuneItem)award).rune_item_id);
                break;
            case TaskAwardType.TAT_STONE:
                sprite_helper.setSpriteStoneFromId(ss_icon, (short)((TaskAwardStone)award).stone_type);
                break;
            case TaskAwardType.TAT_SOUL:
                sprite_helper.setSpriteAvaFromBIId(ss_icon, ((TaskAwardSoul)award).soul_id);
                break;
            case TaskAwardType.TAT_HERO:
                sprite_helper.setSpriteAvaFromBIId(ss_icon, ((TaskAwardHero)award).hero_id);
                break;
        }
    }
}
