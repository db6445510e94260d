/*
 * Holds string constants, one per character name field, that the game code refers to instead of
 * literal strings. The class has no methods or state. Because every member is const, each value is
 * copied into the code that uses it at compile time. A caller that refers to a field therefore
 * always receives the exact string written here.
 */
using UnityEngine;

/// <summary>
/// The class is only a container of constants. Nothing creates instances of it, and nothing in it
/// changes at run time.
/// </summary>
public class MeshNames
{
	/// <summary>
	/// A field's name and its value often differ, sometimes completely. To find where a value is
	/// used, search for the value string as well as the field name.
	/// </summary>
	public const string name_WarMaster = "LordGarret";
	public const string name_Lina = "Efrita";
	public const string name_Sniper = "Tillheim";
	public const string name_Samurai = "Sakamoto";
	public const string name_Lifestiler = "Dzanocumi";
	public const string name_Paladin = "Aster";
	public const string name_Medussa = "Steinia";
	public const string name_Zeus = "Beor";
	public const string name_Axe = "Mamoru";
	public const string name_Prophet_1 = "Pythia";
	public const string name_Prophet_2 = "Maila";
	public const string name_Prophet_3 = "Stella";
	public const string name_Skeleton = "BoneWarrior";
	public const string name_Pugna = "Nagarosh";
	public const string name_Earhtshaker = "Yorden";
	public const string name_Golem = "StoneGolem";
	public const string name_Pudge = "Fagnus";
	public const string name_NaixBoss = "Irockl";
	public const string name_Kentavr_Purple = "Kudul";
	public const string name_Kentavr_Red = "Anat";
	public const string name_Kentavr_Green = "Ishtar";
	public const string name_Goblin = "Zoy";
	public const string name_GoblinBoss = "Varak";
	public const string name_Grifon_Hero = "Kimeris";
	public const string name_Frozzy = "Frozy";
	public const string name_Shadow_Warrior = "ShadowWarrior";
	public const string name_Doctor_Skillet = "Doctor_Skillet";
	public const string name_Goblin_Spear = "Nagis";
	public const string name_Goblin_Stuff = "Medis";
	public const string name_Goblin_Sword = "Gedis";
	public const string name_Oni = "Oni";
	public const string name_Grifon_1 = "WildGriffon";
	public const string name_Grifon_2 = "Honooriumi";
	public const string name_Creeper = "Morlock";
	public const string name_Pagurian = "Pagurian";
	public const string name_Pumpkin_Far = "HighPumpkin";
	public const string name_Pumpkin_Near = "PumpkinSwordsman";
	public const string name_Naix = "Rikes";
	public const string name_Abomination = "Abomination";
	public const string name_Carnivorous_Flower = "CarnivorousFlower";
	public const string name_Wasp = "Wasp";

	/// <summary>
	/// The name_Boss_ prefix groups these constants by field name only. The values themselves
	/// follow no shared pattern.
	/// </summary>
	public const string name_Boss_Satano = "LordArachnos";
	public const string name_Boss_TrollKing = "Snugg";
	public const string name_Boss_Death = "Nergal";
	public const string name_Boss_Deamon = "Astarot";
	public const string name_Boss_Necroknight = "Necroknight";
	public const string name_Boss_Hecatoncheires = "Hecatoncheires";
	public const string name_Boss_Black_Widow = "BlackWidow";
	public const string name_Boss_Asian_Dragon = "Asian_Dragon";

	/// <summary>
	/// This is the only constant here that does not follow the character-name pattern. Its value is
	/// a plain identifier, and it is kept alongside the character names.
	/// </summary>
	public const string name_HeroesPrefabs = "HeroesPrefabs";
}
