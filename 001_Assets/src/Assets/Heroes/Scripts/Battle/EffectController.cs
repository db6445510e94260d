using System.Collections.Generic;
using System.Reflection;
using System.Text;

// The texts of a battle unit's effects: its orb (attack or armour raised or lowered), its effects (the texts
// UtilsS.EFFECT_<id> with the effect's value and the moves it lasts) and a hero's immunities.
public static class EffectController
{
	public static bool isAttackOrb(ORB_EFFECTS orb_effect)
	{
		return orb_effect == ORB_EFFECTS.ORB_INC_ATTACK || orb_effect == ORB_EFFECTS.ORB_DEC_ATTACK;
	}

	public static bool isArmorOrb(ORB_EFFECTS orb_effect)
	{
		return orb_effect == ORB_EFFECTS.ORB_INC_ARMOR || orb_effect == ORB_EFFECTS.ORB_DEC_ARMOR;
	}

	public static string getOrbEffect(ORB_EFFECTS orb_effect)
	{
		switch (orb_effect)
		{
			case ORB_EFFECTS.ORB_INC_ATTACK: return BattleS.ORB_INC_ATTACK;
			case ORB_EFFECTS.ORB_INC_ARMOR:  return BattleS.ORB_INC_ARMOR;
			case ORB_EFFECTS.ORB_DEC_ATTACK: return BattleS.ORB_DEC_ATTACK;
			case ORB_EFFECTS.ORB_DEC_ARMOR:  return BattleS.ORB_DEC_ARMOR;
			default:                         return null;
		}
	}

	// the unit's orb with the moves it still lasts, null without an orb
	public static string getOrbEffect(BattleUnit unit)
	{
		string orb_text = getOrbEffect(unit.getOrb);
		if (orb_text == null)
			return null;

		return orb_text + string.Format(BattleS.ORB_DURATION, unit.orbDuration, CommonUIFuncs.movesCountTxt(unit.orbDuration));
	}

	public static List<string> getAllEffects(BattleUnit unit)
	{
		List<string> texts = new List<string>();
		foreach (EffectBase effect in unit.getAllEffects)
		{
			string text = getEffectText(effect);
			if (!string.IsNullOrEmpty(text))
				texts.Add(text);
		}
		return texts;
	}

	static string getEffectText(EffectBase effect)
	{
		FieldInfo field_info = typeof(UtilsS).GetField(string.Format("EFFECT_{0:000}", (int)effect.effect_item_id), BindingFlags.Public | BindingFlags.Static);
		if (field_info == null)
		{
			Dbg.logWarning("EffectController.getEffectText( {0} ) no text", effect.effect_item_id);
			return null;
		}

		string template = (string)field_info.GetValue(null);
		string moves = effect.isDurationMax ? UtilsS.ALL_MOVES : effect.duration_left.ToString();

		// one number in the text: the value, or the moves for an effect without a value
		if (!template.Contains("{1}"))
			return string.Format(template, effect.value != 0 ? effect.value.ToString() : moves);

		return string.Format(template, effect.value, moves, CommonUIFuncs.movesCountTxt(effect.duration_left));
	}

	public static string getAllImmunities(List<AttackType> unit_immunities)
	{
		StringBuilder immunities = new StringBuilder();
		foreach (AttackType attack_type in unit_immunities)
		{
			string name = HeroStrings.getHeroAttackType(attack_type);
			if (string.IsNullOrEmpty(name))
				continue;

			if (immunities.Length > 0)
				immunities.Append(", ");
			immunities.Append(name);
		}
		return immunities.ToString();
	}
}
