// The values are bit numbers of the immunities mask (BarrackItemBattleProperties.unitImmunities walks them in order).
public enum AttackType : byte {
        ATTACK_TYPE_NONE = 0,
        ATTACK_TYPE_WEAPON = 1,
        ATTACK_TYPE_FIRE = 2,
        ATTACK_TYPE_WATER = 3,
        ATTACK_TYPE_AIR = 4,
        ATTACK_TYPE_MIND = 5,
        ATTACK_TYPE_HEALING = 6,
        ATTACK_TYPE_LIGHT = 7,
        ATTACK_TYPE_DARKNESS = 8,
        NormalDamage = 9
}
