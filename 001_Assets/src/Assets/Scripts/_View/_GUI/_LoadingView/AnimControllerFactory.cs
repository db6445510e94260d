/*
 * Decides which animation component a unit gets and maps skills to cast animation slots.
 * addStateBehaviour adds the component to the child object that holds the Animator. It adds a
 * melee controller for units that move in to strike, a projectile controller for casters and
 * shooters, or a placeholder controller for any id not listed. addBrigadeBehaviour instead adds a
 * BrigadeAnimController tagged with the unit id and registers it for hero sounds.
 * getHeroSkillAnimState and isTeleportHero answer per-id questions.
 */
using UnityEngine;

/// <summary>
/// Factory for creating animation controller.
/// </summary>
public static class AnimControllerFactory {

    /// <summary>
    /// The switch only chooses the component type. The return value is the newly added instance, so
    /// callers can keep it and configure it.
    /// </summary>
    public static AnimationControllerBase addStateBehaviour(GameObject go, BarrackItemId barrack_item_id) {
        // Components go on the object that owns the Animator, which may be go itself or a child.
        go = getGOhasAnimator(go);
        // Case groups fall through to a shared return, so adding a unit means adding a case label
        // to the right group.
        switch(barrack_item_id) {
            case  BarrackItemId.HERO_WAR_MASTER:        // Воин удачи	
            case  BarrackItemId.HERO_SAMURAI:	        // Самурай
            case  BarrackItemId.HERO_LIFESTEALER_GIRL:  // Убийца демонов	
            case  BarrackItemId.HERO_PALLADIN:	        // Паладин	
            case  BarrackItemId.HERO_AXE:     		    // Топорник	
            case  BarrackItemId.HERO_EARTHSHAKER:		// Землемол	
            case  BarrackItemId.HERO_GOLEM:     		// Каменный Болван
            case  BarrackItemId.HERO_PUDGE:     		// Прудж
            case  BarrackItemId.HERO_NAIX_BOSS:         // Наикс-Воин(Коса)
            case  BarrackItemId.HERO_KENTAVR_1:         // Легионер
            case  BarrackItemId.HERO_KENTAVR_2:         // Десятник
            case  BarrackItemId.HERO_KENTAVR_3:         // Центурион
            case  BarrackItemId.HERO_TROLL:             // Берсерк
            case  BarrackItemId.HERO_GRIFON:            // Чемпион арены
            case  BarrackItemId.HERO_FROZZY:            // Фросси
            case  BarrackItemId.HERO_SHADOW_WARRIOR:    // Темный воин с щитом
            case  BarrackItemId.MOB_GOBLIN_SPEAR:		// Копейщик
            case  BarrackItemId.MOB_GOBLIN_SWORD:		// Меченосец	
            case  BarrackItemId.MOB_ONI:                // Они 	
            case  BarrackItemId.MOB_GRIFON_1:           // Грифон блондин	
            case  BarrackItemId.MOB_GRIFON_2:           // Грифон рыжий		
            case  BarrackItemId.MOB_PAGURIAN:           // Пагурян	
            case  BarrackItemId.MOB_PUMPKIN_NEAR:       // Тыквоед с мечом	
            case  BarrackItemId.MOB_NAIX:               // Наикс	
            case  BarrackItemId.MOB_ABOMINATION:        // Мерзость	
            case  BarrackItemId.MOB_WASP:               // Осиный король
                // Ids in this group get NearCharacterAnimController, which moves toward its target
                // on animation events.
                return  go.AddComponent<NearCharacterAnimController>();

            case  BarrackItemId.HERO_LINA:     		    // Звёздный маг	
            case  BarrackItemId.HERO_SNIPER:    		// Снайпер	
            case  BarrackItemId.HERO_MEDUZA:	        // Горгона	
            case  BarrackItemId.HERO_ZEVS:		        // Зевс	
            case  BarrackItemId.HERO_PROPHET_1:			// Пророк 1	
            case  BarrackItemId.HERO_PROPHET_2:			// Пророк 2	
            case  BarrackItemId.HERO_PROPHET_3:			// Пророк 3
            case  BarrackItemId.HERO_SKELETON:			// Некромант	
            case  BarrackItemId.HERO_PUGNA:				// Призрак	
            case  BarrackItemId.HERO_TROLL_BOSS:        // Визирь	
            case  BarrackItemId.HERO_DOCTOR_SKILLET:	// доктор Сковордкин
            case  BarrackItemId.MOB_GOBLIN_STUFF:		// Шаман	
            case  BarrackItemId.MOB_CREEPER:    		// Селединка	
            case  BarrackItemId.MOB_PUMPKIN:           	// Мелкая тыква	
            case  BarrackItemId.MOB_CARNIVOROUS_FLOWER: // Недотыкла	
            case  BarrackItemId.BOSS_SATANO:			// Сатано	
            case  BarrackItemId.BOSS_TROLLKING:			// Король тролей	
            case  BarrackItemId.BOSS_DEATH:				// Смерть	
            case  BarrackItemId.BOSS_DEAMON:			// Демон
            case  BarrackItemId.BOSS_NECROKNIGHT:		// Некроконь
            case  BarrackItemId.BOSS_HECATONCHEIRES:	// Клешнерукий
            case  BarrackItemId.BOSS_BLACK_WIDOW:       // Черная Вдова	
            case  BarrackItemId.BOSS_ASIAN_DRAGON:      // Азиатский дракон
                // This group gets FlyObjectAnimController, which launches a projectile particle on
                // its attack event instead of moving.
                return  go.AddComponent<FlyObjectAnimController>();

            default:
                // Any unlisted id falls back to TempAnimController, which logs an error whenever
                // it hits.
                return  go.AddComponent<TempAnimController>();
        }
    }

    public static BrigadeAnimController addBrigadeBehaviour(GameObject go, BarrackItemId barrack_item_id) {
        go = getGOhasAnimator(go);
        // AddComponent runs the new component's Awake straight away on an active object, so
        // barrackItemId is only set after Awake.
        BrigadeAnimController bc = go.AddComponent<BrigadeAnimController>();
        bc.barrackItemId = barrack_item_id;
        // Registered with the sound manager after the id is set.
        Managers.heroesBattleSounds().initAudioSourceHero(bc);
        return  bc;
    }

    private static GameObject getGOhasAnimator(GameObject go) {
        // Searches go and its children, active ones by default. If no Animator is found, the
        // .gameObject access throws.
        return  go.GetComponentInChildren<Animator>().gameObject;
    }

    /// <summary>
    /// Maps a skill to the cast slot its animation uses. Every listed first skill plays slot 0, the
    /// listed second skills play slot 1, and the troll boss third skill plays slot 2.
    /// </summary>
    public static AnimationStates getHeroSkillAnimState(SkillItemId skill_id) {
        switch(skill_id) {
            case  SkillItemId.SKI_AXE_SKILL_1:
            case  SkillItemId.SKI_EARTHSHAKER_SKILL_1:
            case  SkillItemId.SKI_PUGNA_SKILL_1:
            case  SkillItemId.SKI_LINA_SKILL_1:
            case  SkillItemId.SKI_SKELETON_SKILL_1:
            case  SkillItemId.SKI_ASSASSINGIRL_SKILL_1:
            case  SkillItemId.SKI_NAIXBOSS_SKILL_1:
            case  SkillItemId.SKI_SAMURAI_SKILL_1:
            case  SkillItemId.SKI_MEDUSA_SKILL_1:
            case  SkillItemId.SKI_WARMASTER_SKILL_1:
            case  SkillItemId.SKI_PROPHETPUPIL_SKILL_1:
            case  SkillItemId.SKI_KENTAVR3_SKILL_1:
            case  SkillItemId.SKI_PROPHET_SKILL_1:
            case  SkillItemId.SKI_KENTAVR1_SKILL_1:
            case  SkillItemId.SKI_TROLLBOSS_SKILL_1:
            case  SkillItemId.SKI_ZEUS_SKILL_1:
            case  SkillItemId.SKI_TROLL_SKILL_1:
            case  SkillItemId.SKI_GOLEM_SKILL_1:
            case  SkillItemId.SKI_PUDGE_SKILL_1:
            case  SkillItemId.SKI_PALADIN_SKILL_1:
            case  SkillItemId.SKI_SNIPER_SKILL_1:
            case  SkillItemId.SKI_KENTAVR2_SKILL_1:
            case  SkillItemId.SKI_PROPHETMAG_SKILL_1:
            case  SkillItemId.SKI_GRIFON1_SKILL_1:
            case  SkillItemId.SKI_FROZZY_SKILL_1:
            case  SkillItemId.SKI_SHADOW_WARRIOR_SKILL_1:
            case  SkillItemId.SKI_DOCTOR_SKILLET_SKILL_1:
                return  AnimationStates.Cast_Skill_0;

            case  SkillItemId.SKI_AXE_SKILL_2:
            case  SkillItemId.SKI_EARTHSHAKER_SKILL_2:
            case  SkillItemId.SKI_PUGNA_SKILL_2:
            case  SkillItemId.SKI_LINA_SKILL_2:
            case  SkillItemId.SKI_KENTAVR3_SKILL_2:
            case  SkillItemId.SKI_PROPHET_SKILL_2:
            case  SkillItemId.SKI_TROLLBOSS_SKILL_2:
            case  SkillItemId.SKI_ZEUS_SKILL_2:
            case  SkillItemId.SKI_PALADIN_SKILL_2:
            case  SkillItemId.SKI_KENTAVR2_SKILL_2:
            case  SkillItemId.SKI_SHADOW_WARRIOR_SKILL_2:
            case  SkillItemId.SKI_DOCTOR_SKILLET_SKILL_2:
                return  AnimationStates.Cast_Skill_1;

            case  SkillItemId.SKI_TROLLBOSS_SKILL_3:
                return  AnimationStates.Cast_Skill_2;

            // Unlisted skills, including any other second or third skills, fall back to slot 0.
            default:
                return  AnimationStates.Cast_Skill_0;
        }
    }

    /// <summary>
    /// Only HERO_SHADOW_WARRIOR counts as a teleporting hero.
    /// </summary>
    public static bool isTeleportHero(BarrackItemId barrack_item_id) {
        switch(barrack_item_id) {
            case  BarrackItemId.HERO_SHADOW_WARRIOR:
                return  true;

            default:
                return  false;
        }
    }

}//end AnimControllerFactory
