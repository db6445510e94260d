/// <summary>
/// ID предметов, которые есть в магазинах
/// </summary>
public enum ShopItemId:int
{
    /// <summary>
    /// Нет такого
    /// </summary>
    NO_SHOPITEM_ID = 0,

    //Attack
    /// <summary>
	/// Кольцо удачи
    /// </summary>
    SI_RING_LUCK,

    //Health
    /// <summary>
	/// Топор
    /// </summary>
    SI_AXE,

    //Defence
    /// <summary>
	/// Сапоги
    /// </summary>
    SI_BOOTS,

    /// <summary>
	/// Кольцо здоровья
    /// </summary>
    SI_RING_HEALTH,

    //Mana
    /// <summary>
	/// Магический посох
    /// </summary>
    SI_STAFF_MAG,

    /// <summary>
	/// кинжал похитителя душ
    /// </summary>
    SI_RITUAL_DAGGER,

    /// <summary>
	///  Сапоги инициативы
    /// </summary>
    SI_BOOTS_INITIATIVE,

    //Premium
    /// <summary>
	///  Эссенция здоровья
    /// </summary>
    SI_ESSENCE_HEALTH,

    /// <summary>
	///  Эссенция маны
    /// </summary>
    SI_ESSENCE_MANA,

    /// <summary>
	///  Эссенция регенерации
    /// </summary>
    SI_ESSENCE_REGEN,
    /// <summary>
	///  Кожаный доспех
    /// </summary>
    SI_LEATHER_ARMOR,
    /// <summary>
	///  Деревянный щит
    /// </summary>
    SI_WOOD_SHIELD,
    /// <summary>
	///  Тяжелый щит
    /// </summary>
    SI_HEAVY_SHIELD,
    /// <summary>
	///  Молот предводителя
    /// </summary>
    SI_HAMMER_LEADER,
    /// <summary>
	///  Доспехи магов
    /// </summary>
    SI_ARMOR_MAG,
    /// <summary>
	///  Топор охотника
    /// </summary>
    SI_AXE_HUNTER,
    /// <summary>
	///  Сфера маны
    /// </summary>
    SI_SPHERE_MANA,
    /// <summary>
	///  Сфера здоровья
    /// </summary>
    SI_SPHERE_HEALTH,
    /// <summary>
	///  Сфера регенерации
    /// </summary>
    SI_SPHERE_REGEN,
    /// <summary>
	///  Булава
    /// </summary>
    SI_MACE,
    /// <summary>
	///  Пояс борца
    /// </summary>
    SI_BELT_WRESTLER,
    /// <summary>
    ///  Опахало нежности
    /// </summary>
    SI_FAN_TENDERNESS,
    /// <summary>
    ///  Двойной топор
    /// </summary>
    SI_AXE_DOUBLE,
    /// <summary>
    ///  Шлем спарты
    /// </summary>
    SI_HELMET_SPARTA,
    /// <summary>
    ///  Железные сапоги
    /// </summary>
    SI_ARMORED_BOOTS,
    /// <summary>
    ///  Доспехи здоровья
    /// </summary>
    SI_ARMOR_HEALTH,
    /// <summary>
    ///  Доспехи воина
    /// </summary>
    SI_ARMOR_WARRIOR,
    /// <summary>
    ///  Кинжал подсаты
    /// </summary>
    SI_DAGGER_ASSASIN,
    /// <summary>
    ///  Топор господства
    /// </summary>
    SI_AXE_DOMINATION,
    /// <summary>
    ///  Кинжал короля
    /// </summary>
    SI_DAGGER_KING,
    /// <summary>
    ///  Щит верности
    /// </summary>
    SI_SHIELD_ACCURACY,
    /// <summary>
    ///  Щит инициативы
    /// </summary>
    SI_SHIELD_INITIATIVE,
    /// <summary>
    ///  Щит разума
    /// </summary>
    SI_SHIELD_MIND,
    /// <summary>
    ///  Щит башня
    /// </summary>
    SI_SHIELD_TOWER,
    /// <summary>
    ///  Щит доверия
    /// </summary>
    SI_SHIELD_TRUST,
    /// <summary>
    ///  Магистный посох
    /// </summary>
    SI_STAFF_VAMP,
    /// <summary>
    ///  Посох проворства
    /// </summary>
    SI_STAFF_AGILITY,
    /// <summary>
    ///  Палочка анимага
    /// </summary>
    SI_WAND_ANTIMAG,
    /// <summary>
    ///  Жезл воина
    /// </summary>
    SI_WAND_WARRIOR_MAG,
    /// <summary>
    ///  Жезл ученика
    /// </summary>
    SI_WAND_DISCIPLE,
    /// <summary>
    ///  Маска похитителя маны
    /// </summary>
    SI_MASK_MANABURN,
    /// <summary>
    /// Доспехи господства
    /// </summary>
    SI_ARMOR_DOMINATION,
    /// <summary>
    /// Доспехи короля
    /// </summary>
    SI_ARMOR_KING,
    /// <summary>
    /// Топор безумия
    /// </summary>
    SI_AXE_MADNESS,
    /// <summary>
    /// Талисман подлости
    /// </summary>
    SI_TALISMAN_ANTIARMOR,
    /// <summary>
    /// Талисман воина
    /// </summary>
    SI_TALISMAN_ATTACK,
    /// <summary>
    /// Банка регенерации
    /// </summary>
    SI_JAR_REGEN,
    /// <summary>
    /// Банка маны
    /// </summary>
    SI_JAR_MANA,
    /// <summary>
    /// Банка здоровья
    /// </summary>
    SI_JAR_HEALTH,
    /// <summary>
    /// Кольцо защиты
    /// </summary>
    SI_RING_ZASHITI,
    /// <summary>
    /// Браслет защиты
    /// </summary>
    SI_BRASLET_ANTIATAKI,
    /// <summary>
    /// Холодная молния
    /// </summary>
    SI_ICE_MOLNIYA,
    /// <summary>
    /// SI_PRE_NIKULUS is 53 and SI_NIKULUS is 54. Values here come only from position, so these
    /// depend on every entry above staying put.
    /// </summary>
    SI_PRE_NIKULUS,
    SI_NIKULUS,
    /// <summary>
    /// Шинигами
    /// </summary>
    SI_SHINOGAMI,
    /// <summary>
    /// Эликсир здоровья
    /// </summary>
    SI_ELIXIR_HEALTH,
    /// <summary>
    /// Эликсир маны
    /// </summary>
    SI_ELIXIR_MANA,
    /// <summary>
    /// SI_SCROLL_MOLNII is 58, while SKI_SCROLL_MOLNII in SkillItemId is 1014. Casting between the
    /// two enums does not give the same-named entry.
    /// </summary>
    SI_SCROLL_MOLNII,
    /// <summary>
    /// Кольцо неуязвимости
    /// </summary>
    SI_RING_INVICTUS,
    /// <summary>
    /// Артефакт маны 
    /// </summary>
    SI_ARTEFACT_MANA, 
    /// <summary>
    /// Артефакт защиты
    /// </summary>
    SI_ARTEFACT_ARMOUR ,
    /// <summary>
    /// Артефакт здоровья
    /// </summary>
    SI_ARTEFACT_HEALTH ,
    /// <summary>
    /// Артефакт атаки
    /// </summary>
    SI_ARTEFACT_ATTACK ,
    /// <summary>
    /// Артефакт силы
    /// </summary>
    SI_ARTEFACT_STRENGTH,
    /// <summary>
    /// From here each entry notes its value in a trailing comment, starting at 65. Counting from
    /// NO_SHOPITEM_ID = 0 gives SI_ARTEFACT_STRENGTH = 64. The compiler does not check these
    /// comments, so adding or removing any entry above shifts every later value and leaves the
    /// comments out of step.
    /// </summary>
    SI_CRUSADER_HELMET,     //65
    SI_VICKING_HELMET,      //66
    SI_HEADGRUARD_HELMET,   //67
    SI_CAPTAIN_HELMET,      //68
    SI_KNIGNT_HELMET,       //69
    SI_MAGICAL_LEATHER_BOOTS,   //70
    SI_CROWN_MAGICAL_RESIST,    //71
    SI_DUNGEON_SWORD,       //72
    SI_PALADIN_SWORD,       //73
    SI_SHADOW_AXE,          //74
    SI_LIGHT_AXE,           //75
    SI_SILVER_EBONY,        //76
    SI_WILLOW_BOW,          //77
    SI_ELVEN_BOW,           //78
    SI_CROSSBOW,            //79
    SI_ARBITER_SCEPTER,     //80
    SI_ANTIMAGE_CLOAK,      //81
    SI_PATRON_CLOAK,        //82
    SI_CRYSTALLINE_GLOVE,   //83
    SI_SPYGLASS,            //84
    SI_GRIFFIN_CLAW,        //85
    SI_RING_OF_RECOIL,      //86
    SI_NAGINATA,            //87
    SI_EXCLALIBUR,          //88
    SI_SIMPLE_BREASTPLATE,  //89
    SI_STEEL_BREASTPLATE,   //90
    SI_TITANIUM_BREASTPLATE,//91
    SI_AEGIS_OF_HEALTH,     //92
    SI_AEGIS_OF_ATTACK,     //93
    SI_AEGIS_OF_MANA,       //94
    SI_DEMONIC_GLOVE,       //95
    SI_DRUMS,               //96
    SI_INDETERMINE_BOOTS,   //97
    SI_INVICTUS_ARMOR,      //98
    SI_STYLET,              //99
    SI_PLATINUM_DAGGER,     //100
    SI_GOLDEN_HELMET,       //101
    SI_MOON_SHIELD,         //102
    SI_FIRE_SHIELD,         //103
    SI_EVLEN_BREASTPLATE,   //104
    /// <summary>
    /// SI_RUBY_RING is 105 but SKI_RUBY_RING is 1016. Map between shop items and skill items by
    /// name, not by number.
    /// </summary>
    SI_RUBY_RING,           //105
    SI_CRYSTAL_BEATER ,     //106
    SI_INSIGNIA,            //107
    SI_CRYSTAL_WAND,        //108
    SI_RARE_EARTH_SWORD,    //109
    SI_SCIMITAR ,           //110
    SI_IRRIDIUM_CLEAVER,    //111
    SI_DEMONIC_HELMET,      //112
    SI_DRAGON_SHIELD ,      //113
    SI_RING_OF_FATE ,       //114
    SI_HELM_OF_THE_LORD ,   //115
    SI_FAN_OF_FURY,         //116
    SI_NULL_TALISMAN,       //117
    /// <summary>
    /// SI_PEDANT_OF_SILENCE (118) is the last real item. SKI_PEDANT_OF_SILENCE is 1019.
    /// </summary>
    SI_PEDANT_OF_SILENCE,   //118
    /// <summary>
    /// SI_LAST is 119, one past the last item. Items run from 1 to 118, and a table indexed by id
    /// including 0 needs 119 slots. New items go above this line.
    /// </summary>
    SI_LAST,
    /// <summary>
    /// This alias of 0 sits after SI_LAST so it does not bump the count. Two names share 0, so
    /// turning the value back into a name may yield either one.
    /// </summary>
    SHOP_ITEM_NONE = NO_SHOPITEM_ID,
}
