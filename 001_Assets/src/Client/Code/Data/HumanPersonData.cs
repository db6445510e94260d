/*
 * Holds a human player's account state and the smaller records it is built from, all filled from a
 * MyBinaryReader. HumanPerson.fromBytes lets PersonBase read the uid and level, then hands the
 * stream to each sub-object in a fixed order, so each reader must take exactly its own section.
 * Counts that change during play, such as runes, souls and potions, sit in dictionaries that the
 * set, add and subtract methods adjust in place. NicePrize builds its award list through
 * AwardBaseUIFactory right after reading. PrizeCalendar keeps the calendar's prize list in static
 * state shared by every PersonPrizeCalendar.
 */
using System;
using System.Collections.Generic;


public class NicePrize {
		public int gold;
		public int crystals;

		public RuneItemId rune_item_id_1;
		public byte cnt_1;

		public RuneItemId rune_item_id_2;
		public byte cnt_2;

		public BarrackItemId the_soul;

		public readonly List<TaskAwardBase> task_awards = new List<TaskAwardBase>();

		public NicePrize() {
		}

		/// <summary>
		/// Reads gold and crystals as 32-bit values, each rune as a 16-bit id plus a count byte,
		/// and the soul as a 16-bit hero id, then rebuilds task_awards from them.
		/// </summary>
		public void fromBytes(MyBinaryReader bytes) {
			gold = bytes.ReadInt32();
			crystals = bytes.ReadInt32();

			rune_item_id_1 = (RuneItemId)bytes.ReadUInt16();
			cnt_1 = bytes.ReadByte();

			rune_item_id_2 = (RuneItemId)bytes.ReadUInt16();
			cnt_2 = bytes.ReadByte();
		
			the_soul = (BarrackItemId)bytes.ReadUInt16();

			createTaskAwards();
		}

		private void createTaskAwards() {
			// Awards come out in the order rune 1, rune 2, soul with count 1, gold, crystals. Gold
			// or crystals of zero or less add nothing, and neither do the NO_RUNEITEM_ID and
			// NO_HERO_ID values.
			task_awards.Clear();

			if (rune_item_id_1 != RuneItemId.NO_RUNEITEM_ID) {
				task_awards.Add(AwardBaseUIFactory.getTaskAwardRuneItem(rune_item_id_1, cnt_1));
			}
			if (rune_item_id_2 != RuneItemId.NO_RUNEITEM_ID) {
				task_awards.Add(AwardBaseUIFactory.getTaskAwardRuneItem(rune_item_id_2, cnt_2));
			}

			if (the_soul != BarrackItemId.NO_HERO_ID) {
				task_awards.Add(AwardBaseUIFactory.getTaskAwardSoul(the_soul, 1));
			}

			if (gold > 0) {
				task_awards.Add(AwardBaseUIFactory.getTaskAwardGold(gold));
			}
			if (crystals > 0) {
				task_awards.Add(AwardBaseUIFactory.getTaskAwardCrystal(crystals));
			}
		}
}
/// <summary>
/// Extends PersonBase with the player's full account data; runes and per-map mission progress are
/// private and reached only through the methods below.
/// </summary>
public class HumanPerson : PersonBase {

    public int                  person_id;

    public Rate                 rate_info = new Rate();

    public MoneyInfo            money = new MoneyInfo();
    public Offers               offers = new Offers();
    public Subscriptions        subscriptions = new Subscriptions();

    public byte                 alchemies_today;

    public AwardsInfo           awards_info = new AwardsInfo();

    public StonesInfo           stones_info = new StonesInfo();

    public WorksHolder          works = new WorksHolder();
    public PotionsHolder        potions_holder = new PotionsHolder();

    public string               name = string.Empty;
    
    public ushort               name_change_count;

    public short                energy_purchases_per_day;
    public short                skill_points_purchases_per_day;
    public byte                 bonus_points;

    public Vip                  vip_info = new Vip();
    
    public ArenaOfflineInfo     arena_offline_info = new ArenaOfflineInfo();
     
    public Bosses               bosses = new Bosses();
    
    public Crusade              crusade = new Crusade();

    public SoulsHolder          souls = new SoulsHolder();

    public VisitManager         visit_manager = new VisitManager();

    public TutorialInfo         tutorial_info = new TutorialInfo();

    public InvictusArmor        invictus_armor = new InvictusArmor();

    public PersonPrizeCalendar  person_prize_calendar = new PersonPrizeCalendar();

    public MapPassedAwardsHolder map_passed_awards_holder = new MapPassedAwardsHolder();

    public MarketIdentity       market_identity = new MarketIdentity();

    public DailyQuest           daily_quest = new DailyQuest();

    public PersonPrizesForTop   person_prizes_for_top = new PersonPrizesForTop();

    public PersonTicketsInfo    person_tickets_info = new PersonTicketsInfo();

    public ChestPrize           chest_prize = new ChestPrize();

    public PersonState          person_state = new PersonState();

    /// <summary>
    /// Keyed by rune id, one UserRune per id, whose cnt the rune methods change in place.
    /// </summary>
    private Dictionary<RuneItemId, UserRune> runes = new Dictionary<RuneItemId, UserRune>();

    /// <summary>
    /// Keyed by map id, each value holding the done info for that map's missions.
    /// </summary>
    private Dictionary<byte, MissionsMapDoneInfo> missions_info = new Dictionary<byte, MissionsMapDoneInfo>();

    public HumanPerson(BigUid uid) : base(uid) {
    }

    /// <summary>
    /// Each sub-reader takes the next section of the stream, so the order of these calls must match
    /// the stream layout exactly; inserting or moving one shifts every later read.
    /// </summary>
    public override void fromBytes(MyBinaryReader bytes) {
        base.fromBytes(bytes);
        person_id = bytes.ReadInt32();
        rate_info.fromBytes(bytes);
        money.fromBytes(bytes);
        offers.fromBytes(bytes);
        subscriptions.fromBytes(bytes);
        alchemies_today = bytes.ReadByte();
        awards_info.fromBytes(bytes);
        
        stones_info.fromBytes(bytes);

        works.fromBytes(bytes);
        
        potions_holder.fromBytes(bytes);
        
        name = bytes.ReadString();
        name_change_count = bytes.ReadUInt16();
        vip_info.fromBytes(bytes);

        arena_offline_info.fromBytes(bytes);

        bosses.fromBytes(bytes);

        crusade.fromBytes(bytes);

        souls.fromBytes(bytes);

        energy_purchases_per_day = bytes.ReadInt16();
        skill_points_purchases_per_day = bytes.ReadInt16();

        visit_manager.fromBytes(bytes);

        tutorial_info.fromBytes(bytes);

        invictus_armor.fromBytes(bytes);

        person_prize_calendar.fromBytes(bytes);

        map_passed_awards_holder.fromBytes(bytes);

        market_identity.fromBytes(bytes);

        daily_quest.fromBytes(bytes);

        person_prizes_for_top.fromBytes(bytes);

        person_tickets_info.fromBytes(bytes);

        bonus_points = bytes.ReadByte();

        // Runs after vip_info has been read, because the skill point cap is taken from the VIP
        // data.
        updateMaxSkillPoints();
    }

    /// <summary>
    /// Reads only the uid and level, for streams that carry just the PersonBase part.
    /// </summary>
    public void readOnlyBase(MyBinaryReader bytes) {
        base.fromBytes(bytes);
    }

    /// <summary>
    /// Inclusive: a player at level 10 meets a requirement of 10.
    /// </summary>
    public bool hasNeededLevel(short needed_level) {
        return level.level >= needed_level;
    }

    public bool hasCrystalMoney(int cm, bool can_be_zero = false) {
        return money.hasCrystalMoney(cm, can_be_zero);
    }

    public bool hasGoldMoney(int gm, bool can_be_zero = false) {
        return money.hasGoldMoney(gm, can_be_zero);
    }

    /// <summary>
    /// Any money type other than MONEY_GOLD is checked as crystals; can_be_zero stays false, so a
    /// cost of 0 returns false.
    /// </summary>
    public bool hasMoney(MoneyTypedPrice money) {
        if (money.money_type == MoneyType.MONEY_GOLD) {
            return hasGoldMoney(money.cost);
        }
        return hasCrystalMoney(money.cost);
    }

    public short soulsCount(BarrackItemId barrack_item_id) {
        return souls.soulsCount(barrack_item_id);
    }

    /// <summary>
    /// Returns the count after the increment: 2 becomes 3 and 3 is returned.
    /// </summary>
    public short incEnergyPurchasesPerDay() {
        ++energy_purchases_per_day;
        return energy_purchases_per_day;
    }

    public void incSkillPointsPurchasesPerDay() {
        ++skill_points_purchases_per_day;
    }

    public short potionsCount(PotionType potion_type) {
        return potions_holder.potionsCount(potion_type);
    }

    public bool hasPotion() {
        // Steps the enum by one from POTION_TYPE_0 through POTION_TYPE_2 and stops at the first
        // type with a positive count.
        for (PotionType i = PotionType.POTION_TYPE_0; i <= PotionType.POTION_TYPE_2; ++i) {
            if (potionsCount(i) > 0) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Compares the cap from vip_info with the current cap in the skill point info and writes only
    /// when they differ; the return value tells the caller whether it changed.
    /// </summary>
    public bool updateMaxSkillPoints() {
        byte new_max_skill_points = vip_info.maxSkillPoints();
        byte old_max_skill_points = skillPointsInfo().getMaxSkillPoints();
        bool changed = new_max_skill_points != old_max_skill_points;
        Dbg.logFormat("HumanPerson.updateMaxSkillPoints()  new_max_skill_points {0}  old_MaxSkillPoints {1}", new_max_skill_points, old_max_skill_points);
        if (changed) {
            skillPointsInfo().setMaxSkillPoints(new_max_skill_points);
        }
        return changed;
    }

    /// <summary>
    /// Searches each unit's items holder in list order and returns the first match, or null when no
    /// unit holds it.
    /// </summary>
    public UserItem findUserItem(int user_item_id) {
        for (int i = 0; i < units.Count; ++i) {
            UnitHero uh = units[i];
            UserItem user_item = uh.items_holder.findUserItem(user_item_id);
            if (user_item != null) {
                return user_item;
            }
        }
        return null;
    }

    public bool hasShopItem(ShopItemId req_id) {
        return unitsHaveShopItem(req_id);
    }

    public bool unitsHaveShopItem(ShopItemId req_id) {
        for (int i = 0; i < units.Count; ++i) {
            UnitHero uh = units[i];
            if (uh.items_holder.containsItem(req_id)) {
                return true;
            }
        }
        return false;
    }

    public bool hasArenaBrigadeUnitById(BarrackItemId barrack_item_id) {
        return arena_offline_info.defence_brigade.hasBrigadeUnitById(barrack_item_id);
    }

    /// <summary>
    /// Units not in the offline arena defence brigade, in list order.
    /// </summary>
    public List<UnitHero> getOfflineArenaUnitHeroes() {
        return units.FindAll(x => !hasArenaBrigadeUnitById(x.barrackItemId));
    }

    public bool hasCrusadeBrigadeUhById(BarrackItemId barrack_item_id) {
        return crusade.player_brigade.hasBrigadeUnitById(barrack_item_id);
    }

    /// <summary>
    /// A unit counts as reserve when it is outside the crusade player brigade or when CrusadeModel
    /// reports it not alive, so fallen brigade members are listed too.
    /// </summary>
    public List<UnitHero> getCrusadeReserveUhs() {
        return units.FindAll(x => !hasCrusadeBrigadeUhById(x.barrackItemId) || !CrusadeModel.isUnitStateAlive(x));
    }

    /// <summary>
    /// Takes the largest seconds-to-full value over all units, which is the wait for the slowest
    /// unit. For example, units needing 12.5 and 40 seconds give 40000, and no units give 0.
    /// </summary>
    public long timeUntilUnitsMaxEnergyInMilliseconds {
        get {
            float max_seconds = 0f;
            for (int i = 0; i < units.Count; ++i) {
                UnitHero uh = units[i];
                float seconds = uh.energy.secondsToMaxEnergy(uh.level.level);
                if (max_seconds < seconds) {
                    max_seconds = seconds;
                }
            }
            return (long)(max_seconds * 1000f);
        }
    }

    public void clearRunes() {
        runes.Clear();
    }

    /// <summary>
    /// Overwrites the count of an existing rune or adds a new entry; unlike addRunesCnt it does not
    /// reject NO_RUNEITEM_ID.
    /// </summary>
    public void setRunesCnt(RuneItemId rune_item_id, int cnt) {
        if (runes.ContainsKey(rune_item_id)) {
            runes[rune_item_id].cnt = cnt;
        } else {
            runes.Add(rune_item_id, new UserRune(rune_item_id, cnt));
        }
    }

    public int getRunesCnt(RuneItemId rune_item_id) {
        int cnt = 0;
        if (runes.ContainsKey(rune_item_id)) {
            cnt = runes[rune_item_id].cnt;
        }
        return cnt;
    }

    /// <summary>
    /// Adds to an existing count or creates the entry with cnt; a negative cnt lowers the count.
    /// </summary>
    public void addRunesCnt(RuneItemId rune_item_id, int cnt) {
        if (rune_item_id == RuneItemId.NO_RUNEITEM_ID) {
            Dbg.logWarning("HumanPerson.addRunesCnt() rune_item_id == NO_RUNEITEM_ID!  rune_item_id {0}  cnt {1}", rune_item_id, cnt);
            return;
        }
        if (runes.ContainsKey(rune_item_id)) {
            runes[rune_item_id].cnt += cnt;
        } else {
            runes.Add(rune_item_id, new UserRune(rune_item_id, cnt));
        }
    }

    public void addPotionsCnt(PotionType potion_type, short cnt) {
        potions_holder.addPotionsCnt(potion_type, cnt);
    }

    /// <summary>
    /// Subtracts from an existing entry as given; with no entry it only logs an error and changes
    /// nothing.
    /// </summary>
    public void subtractRunesCnt(RuneItemId rune_item_id, int cnt) {
        if (runes.ContainsKey(rune_item_id)) {
            runes[rune_item_id].cnt -= cnt;
        } else {
            Dbg.logErr("HumanPerson.subtractRunesCnt( rune_item_id {0}, cnt {1} ) UserRune not found!", rune_item_id, cnt);
        }
    }

    /// <summary>
    /// No entry gives false even for cnt 0, while an entry holding 0 runes passes a check for 0.
    /// </summary>
    public bool hasRunes(RuneItemId rune_item_id, int cnt) {
        if (!runes.ContainsKey(rune_item_id)) {
            return false;
        }
        return runes[rune_item_id].cnt >= cnt;
    }

    /// <summary>
    /// Returns every entry, zero counts included, in dictionary order.
    /// </summary>
    public List<UserRune> getAllRunesCnt() {
        List<UserRune> result = new List<UserRune>();
        foreach (KeyValuePair<RuneItemId, UserRune> pair in runes) {
            result.Add(pair.Value);
        }
        return result;
    }

    /// <summary>
    /// Whole runes only: entries whose rune item is not a rune part and whose count is above zero;
    /// getOnlyAllPartOfRunesCnt below returns the parts under the same count rule.
    /// </summary>
    public List<UserRune> getOnlyAllRunesCnt() {
        List<UserRune> result = new List<UserRune>();
        foreach (KeyValuePair<RuneItemId, UserRune> pair in runes) {
            UserRune user_rune = pair.Value;
            if (!GlobalCache.getRuneItem(user_rune.rune_item_id).isRunePart() && user_rune.cnt > 0) {
                result.Add(pair.Value);
            }
        }
        return result;
    }

    public List<UserRune> getOnlyAllPartOfRunesCnt() {
        List<UserRune> result = new List<UserRune>();
        foreach (KeyValuePair<RuneItemId, UserRune> pair in runes) {
            UserRune user_rune = pair.Value;
            if (GlobalCache.getRuneItem(user_rune.rune_item_id).isRunePart() && user_rune.cnt > 0) {
                result.Add(pair.Value);
            }
        }
        return result;
    }

    /// <summary>
    /// Replaces the dictionary, dropping every map's done info.
    /// </summary>
    public void reCreateMissionsInfo() {
        missions_info = new Dictionary<byte, MissionsMapDoneInfo>();
    }

    /// <summary>
    /// Indexer assignment, so a second record for the same map id replaces the first.
    /// </summary>
    public void addMissionsMapDoneInfo(MissionsMapDoneInfo mss) {
        missions_info[mss.mapId] = mss;
    }

    public MissionsMapDoneInfo getMissionsMapDoneInfo(byte map_id) {
        MissionsMapDoneInfo info = null;
        missions_info.TryGetValue(map_id, out info);
        return info;
    }

    /// <summary>
    /// Copies the dictionary, so callers can add or remove entries without touching the player's
    /// own map; the MissionsMapDoneInfo values are the same objects.
    /// </summary>
    public Dictionary<byte, MissionsMapDoneInfo> getAllMissionDoneInfo() {
        return new Dictionary<byte, MissionsMapDoneInfo>(missions_info);
    }

    /// <summary>
    /// Returns null with a warning when the map has no record; otherwise the map record decides the
    /// result for the mission.
    /// </summary>
    public MissionDoneInfo getMissionDoneInfo(byte map_id, byte mission_id) {
        MissionsMapDoneInfo info = getMissionsMapDoneInfo(map_id);
        if (info == null) {
            Dbg.logWarning("HumanPerson.getMissionDoneInfo( map_id {0}, byte mission_id {1} )  MissionsMapDoneInfo is null!", map_id, mission_id);
            return null;
        }
        return info.getMissionDoneInfo(mission_id);
    }

    public MissionDoneInfo getMissionDoneInfo(MissionId mission_id) {
        return getMissionDoneInfo(mission_id.map_id, mission_id.mission_id);
    }

    /// <summary>
    /// Null or empty names show as the fixed fallback Player.
    /// </summary>
    public string humanName() {
        if (string.IsNullOrEmpty(name)) {
            return "Player";
        }
        return name;
    }
}

public class VisitManager {

    public VisitManager() {
    }
    
    /// <summary>
    /// Reads nothing, so it takes no bytes from the stream at its place in HumanPerson.fromBytes.
    /// </summary>
    public void fromBytes(MyBinaryReader bytes) {
        
    }
}

public class MarketIdentity {
     /// <summary>
     /// Bit 0 of market_flags; FLAG_APP_STORE_RATED is bit 1. A flags byte of 3 sets both
     /// properties, and 2 sets only appStoreRated.
     /// </summary>
     private const byte FLAG_PLAY_MARKET_RATED = (1 << 0);
     private const byte FLAG_APP_STORE_RATED = (1 << 1);
    
    public byte market_flags;

    public MarketIdentity() {
    }

    public void fromBytes(MyBinaryReader bytes) {
        market_flags = bytes.ReadByte();
    }
    
    public bool playMarketRated {
        get {
            return (market_flags & FLAG_PLAY_MARKET_RATED) != 0;
        }
    }

    public bool appStoreRated {
        get {
            return (market_flags & FLAG_APP_STORE_RATED) != 0;
        }
    }
}

public class MoneyInfo {
    public int  crystal_money;
    public int  gold_money;

    public MoneyInfo() {
    }

    public void fromBytes(MyBinaryReader bytes) {
        crystal_money = bytes.ReadInt32();
        gold_money = bytes.ReadInt32();
    }

    /// <summary>
    /// Without can_be_zero the amount must be positive. With 50 crystals, 30 gives true, while 0
    /// and 60 give false; with can_be_zero, 0 gives true.
    /// </summary>
    public bool hasCrystalMoney(int cm, bool can_be_zero = false) {
        if (can_be_zero) {
            return crystal_money >= cm;
        }
        return cm > 0 && crystal_money >= cm;
    }

    /// <summary>
    /// Same rule as hasCrystalMoney, applied to gold_money.
    /// </summary>
    public bool hasGoldMoney(int gm, bool can_be_zero = false) {
        if (can_be_zero) {
            return gold_money >= gm;
        }
        return gm > 0 && gold_money >= gm;
    }
}
/// <summary>
/// Shared base for players and bots: uid, level, skill point info and the unit list that the
/// lookups below search.
/// </summary>
public class PersonBase : IComparable<PersonBase> {
    public BigUid uid;
    
    public PlayerLevel level = new PlayerLevel();
    

    private SkillPointsInfo skill_points_info = new SkillPointsInfo();
    
    public List<UnitHero> units = new List<UnitHero>();
  
    public PersonBase(BigUid uid) {
        this.uid = uid;
    }

    /// <summary>
    /// Reads the uid and then the level; HumanPerson.fromBytes and readOnlyBase both start here.
    /// </summary>
    public virtual void fromBytes(MyBinaryReader bytes) {
        uid = bytes.ReadBigUid();
        level.fromBytes(bytes);
    }

    public bool isBot {
        get {
            return uid.isBot();
        }
    }

    public short getLevel {
        get {
            return level.level;
        }
    }
    
    // for sorting from high lvl to low lvl
    public int CompareTo(PersonBase p) {
        // Uses PlayerLevel's comparison operators; equal levels give 0, and List.Sort does not
        // keep the input order of equal items.
        if (p.level > level) {
            return 1;
        }
        if (level > p.level) {
            return -1;
        }
        return 0;
    }

    // ищем юнита с таким id
    public UnitHero findUnit(int unit_user_id) {
        // Negative ids are turned positive first, so -7 and 7 find the same unit.
        if (unit_user_id < 0) {
            unit_user_id = -unit_user_id;
        }
        return units.Find(x => x.basic_data.unit_user_id == unit_user_id);
    }

    public UnitHero findUnitByBarrackId(BarrackItemId barrack_item_id) {
        return units.Find(x => x.barrackItemId == barrack_item_id);
    }

    /// <summary>
    /// First unit in list order whose basic data is in the brigade, or null.
    /// </summary>
    public UnitHero findUnitForGroupBattle() {
        return units.Find(x => x.basic_data.inBrigade);
    }
    
    // ищем юнита с данной позицией
    public UnitHero findUnitByPosition(UnitPos pos) {
        return units.Find(x => x.basic_data.posInBrigade == pos);
    }

    public byte brigadeUnitsCount {
        get {
            // Counts units whose inBrigade is set and casts the count to byte.
            return (byte) units.FindAll(x => x.inBrigade).Count;
        }
    }

    /// <summary>
    /// Checks only brigade units: true when each has at least the given energy, and also true when
    /// no unit is in the brigade.
    /// </summary>
    public bool hasBrigadeUnitsEnergy(short energy) {
        for (int i = 0; i < units.Count; ++i) {
            UnitHero uh = units[i];
            if (uh.inBrigade && uh.curEnergy < energy) {
                return false;
            }
        }
        return true;
    }

    public List<UnitHero> allReservedUnits() {
        return units.FindAll(x => !x.basic_data.inBrigade);
    }
    
    public List<UnitHero> allBrigadeUnits() {
        return units.FindAll(x => x.basic_data.inBrigade);
    }

    // только юниты с данным уровнем
    public List<UnitHero> allUnitsHasLevel(short level) {
        // Inclusive lower bound: level 10 returns units at level 10 and higher.
        return units.FindAll(x => x.getLevel >= level);
    }

    /// <summary>
    /// Bots and persons that are not a HumanPerson get Player; only a HumanPerson's own name,
    /// through humanName, is shown.
    /// </summary>
    public string personName() {
        if (isBot) {
            return "Player";
        }
        HumanPerson human = this as HumanPerson;
        if (human == null) {
            return "Player";
        }
        return human.humanName();
    }
    
    public SkillPointsInfo skillPointsInfo() {
        return skill_points_info;
    }

    public bool hasSkillPoints() {
        return skill_points_info.hasSkillPoints();
    }
}
public class PersonState {
    public int battle_id;

    public PersonState() {
    }
}
public class SoulsHolder {
    public byte all_got_souls_aday;
    
    public Dictionary<BarrackItemId, short> counts = new Dictionary<BarrackItemId, short>();
    
    public SoulsHolder() {}

    /// <summary>
    /// Clears old counts, reads a daily total byte, then a count byte and that many pairs of a
    /// 16-bit hero id and a 16-bit count; an id repeated in the stream makes Dictionary.Add throw.
    /// </summary>
    public void fromBytes(MyBinaryReader bytes) {
        counts.Clear();
        all_got_souls_aday = bytes.ReadByte();
        byte cnt_souls = bytes.ReadByte();
        for (byte i = 0; i < cnt_souls; ++i) {
            BarrackItemId id = (BarrackItemId)bytes.ReadInt16();
            short cnt = bytes.ReadInt16();
            counts.Add(id, cnt);
        }
    }

    /// <summary>
    /// TryGetValue leaves 0 for an unknown id, so a missing hero reads as no souls.
    /// </summary>
    public short soulsCount(BarrackItemId soul_id) {
        short cnt = 0;
        counts.TryGetValue(soul_id, out cnt);
        return cnt;
    }

    /// <summary>
    /// NO_HERO_ID is logged and ignored; any other id is added to its entry or gets a new one.
    /// </summary>
    public void addSouls(BarrackItemId soul_id, short cnt) {
        if (soul_id == BarrackItemId.NO_HERO_ID) {
            Dbg.logWarning("SoulsHolder.addSouls() soul_id == NO_HERO_ID!  soul_id {0}  cnt {1}", soul_id, cnt);
            return;
        }
        if (counts.ContainsKey(soul_id)) {
            counts[soul_id] += cnt;
            return;
        }
        counts.Add(soul_id, cnt);
    }

    /// <summary>
    /// With no entry it logs an error and changes nothing.
    /// </summary>
    public void subtractSoulsCnt(BarrackItemId barrack_item_id, short cnt) {
        if (counts.ContainsKey(barrack_item_id)) {
            counts[barrack_item_id] -= cnt;
        } else {
            Dbg.logErr("SoulsHolder.subtractSoulsCnt( barrack_item_id {0}, cnt {1} ) Soul not found!", barrack_item_id, cnt);
        }
    }
}
public class TutorialInfo {
    public TutorialTask cur_tutorial_task;
    
    public TutorialInfo() {}
		
    public void fromBytes(MyBinaryReader bytes) {
      cur_tutorial_task = (TutorialTask)bytes.ReadUInt16();  
    }

    public bool isTutorialTaskBegin {
        get {
            return cur_tutorial_task == TutorialTask.TT_BEGIN;
        }
    }

    public bool isTaskNoTask {
        get {
            return cur_tutorial_task == TutorialTask.TT_NO_TASK;
        }
    }
}
public class PotionsHolder {

    /// <summary>
    /// potion0 to potion2 keep the values last read from the stream; add and subtract change only
    /// potions_count, so these fields stay at the loaded values.
    /// </summary>
    public short potion0;
    public short potion1;
    public short potion2;
    
    private Dictionary<PotionType, short> potions_count = new Dictionary<PotionType, short>();
    
    public PotionsHolder() {}

    public void fromBytes(MyBinaryReader bytes) {
        potion0 = bytes.ReadInt16();
        potion1 = bytes.ReadInt16();
        potion2 = bytes.ReadInt16();
        fillDictionary();
    }

    /// <summary>
    /// Clear comes first because Add throws on an existing key, which a second fromBytes call would
    /// hit.
    /// </summary>
    private void fillDictionary() {
        potions_count.Clear();
        potions_count.Add(PotionType.POTION_TYPE_0, potion0);
        potions_count.Add(PotionType.POTION_TYPE_1, potion1);
        potions_count.Add(PotionType.POTION_TYPE_2, potion2);
    }

    public short potionsCount(PotionType potion_type) {
        short cnt = 0;
        potions_count.TryGetValue(potion_type, out cnt);
        return cnt;
    }

    /// <summary>
    /// Only types already in the dictionary change; after fromBytes all three types are present.
    /// </summary>
    public void subtractPotionsCnt(PotionType potion_type, short cnt) {
        if (potions_count.ContainsKey(potion_type)) {
            potions_count[potion_type] -= cnt;
        } else {
            Dbg.logErr("PotionsHolder.subtractPotionsCnt( potion_type {0}, cnt {1} ) Potion not found!", potion_type, cnt);
        }
    }

    /// <summary>
    /// Unknown types start at 0, so adding 3 to a missing type leaves 3.
    /// </summary>
    public void addPotionsCnt(PotionType potion_type, short cnt) {
        if (!potions_count.ContainsKey(potion_type)) {
            potions_count.Add(potion_type, 0);
        }
        potions_count[potion_type] += cnt;
    }
}
public class PersonPrizeCalendar {
    public byte next_reward_num;
    public ulong last_claim_time;

    public PersonPrizeCalendar() {
    }

    public void fromBytes(MyBinaryReader bytes) {
        next_reward_num = bytes.ReadByte();
        last_claim_time = bytes.ReadUInt64();
    }

    /// <summary>
    /// The next reward is the one after the claimed number, so claiming 4 sets 5, and the claim
    /// time becomes now.
    /// </summary>
    public void awardClaimed(byte prize_chest_award_num) {
        next_reward_num = (byte)(prize_chest_award_num + 1);
        last_claim_time = MyTime.curTime;
    }

    /// <summary>
    /// Back to the first reward with a zero claim time.
    /// </summary>
    public void reset() {
        next_reward_num = 0;
        last_claim_time = 0;
    }

    public bool isNextAwardAvailable {
        get {
            // Not available once next_reward_num reaches the number of loaded prizes, and never
            // before prizes are loaded, since prizesCount is then 0.
            if (next_reward_num >= PrizeCalendar.prizesCount) {
                return false;
            }
            // Compares the day numbers from MyTime.dayFromTime rather than elapsed time: a claim
            // on any other day number makes the award available, and a claim on today's day number
            // gives 0.
            uint days = MyTime.dayFromTime(MyTime.curTime) - MyTime.dayFromTime(last_claim_time);
            return days != 0;
        }
    }
}
/// <summary>
/// Keeps the calendar's prize list in a static field filled by fromBytes through
/// ParseAwards.parseAwardsList; before that call prizesCount is 0 and currentPrizes returns null.
/// </summary>
public static class PrizeCalendar {    
    public static void fromBytes(MyBinaryReader bytes) {
        ParseAwards.parseAwardsList(bytes, out prizes);
    }

    public static int prizesCount {        
        get {
            return prizes != null ? prizes.Count : 0;
        }        
    }
    
    public static IEnumerable<TaskAwardBase> currentPrizes {        
        get {
            return prizes;
        }        
    }

    // возвращает номер бонуса награды, что нужно показать игроку
    public static byte vipLevelForBonus(byte reward_num) {
        // Even numbers give 0. Odd numbers give (reward_num + 2) / 3 with integer division, so 1
        // and 3 give 1 and 7 and 9 give 3. Numbers with remainder 5 mod 6 take the other branch,
        // reward_num / 3 + 1, so 5 gives 2 and 11 gives 4.
        if (reward_num % 2 == 0) {
            return 0;
        }
        if (reward_num % 6 == 5) {
            return (byte)(reward_num / 3 + 1);
        }
        return (byte)((reward_num + 2) / 3);
    }
    
    #region static data
    private static List<TaskAwardBase> prizes = null;
    #endregion
}
/// <summary>
/// One top-place prize record: time, offline arena place, and gold and crystal amounts, read in
/// that fixed order; the reader constructor fills it at once.
/// </summary>
public class OnePrizeForTop {
    public ulong prize_time;
    public ushort place_in_arena_offline;
    public ushort gold_money_count;
    public ushort crystal_money_count;
    
    public OnePrizeForTop(MyBinaryReader bytes) {
        fromBytes(bytes);
    }

    public OnePrizeForTop() {
    }
    
    public void fromBytes(MyBinaryReader bytes) {
        prize_time = bytes.ReadUInt64();
        place_in_arena_offline = bytes.ReadUInt16();
        gold_money_count = bytes.ReadUInt16();
        crystal_money_count = bytes.ReadUInt16();
    }

    public override string ToString()
    {
        return string.Format("prize_time {0}  place_in_arena_offline {1}  gold_money_count {2}  crystal_money_count {3}", prize_time, place_in_arena_offline, gold_money_count, crystal_money_count);
    }

}
