public enum AnimationStates {
        Idle,
        Prepare,
        Cast_Skill_0,
        Cast_Skill_1,
        Cast_Skill_2,
        Attack,
        Celebrate,
        ReceiveDamage,
        Death
}
