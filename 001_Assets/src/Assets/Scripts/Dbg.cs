/*
 * Provides process-wide static services for the client. Dbg formats log lines, prefixes them with
 * the device id, a sequence number and the server-derived clock, and passes them to
 * MainModel.sendLog; Dbg.init also routes Unity's threaded log callback through the same path.
 * GlobalCache holds static lookup tables: a reCreate call builds each one empty, add calls fill
 * it, and some derived indexes are then built from them. MyData supplies device and viewer ids,
 * and its setUid rebuilds the viewer through GlobalCache.resetPersons. MyTime keeps a clock in
 * tenths of a second that the server sets and a half-second timer advances between updates.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Diagnostics;
using System.Linq;
using System.Timers;

using HashLib;
using dordavio_serializer.binary_defs;

public static class Dbg {

    private static object lock_obj = new object();
    private static string log_file = String.Empty;
    
    /// <summary>
    /// Running sequence number written into every sent line; it also drives the every-100th-line
    /// uid message in saveLogAndSend.
    /// </summary>
    private static int log_num = 0;

    private static void initFile(string writer) {
        log_file = writer;            
    }

    private static void logIntoFile(string str) {
    }

    /// <summary>
    /// With the default true the message is also prefixed and sent through saveLogAndSend; passing
    /// false keeps it local to logIntoFile.
    /// </summary>
    public static void log(string str, bool save_log_and_send = true) {
        logIntoFile(str);
        if (save_log_and_send) {
            saveLogAndSend(str);
        }
    }

    public static void logFormat(string str, params object[] ob) {
        string s = string.Format(str,ob);
        log(s, true);
    }

    /// <summary>
    /// Same as logFormat but passes false, so the line is never sent through MainModel.sendLog.
    /// </summary>
    public static void logFormatJustClient(string str, params object[] ob) {
        string s = string.Format(str, ob);
        log(s, false);
    }

    /// <summary>
    /// Only the prefixed text is sent; unlike log, this and the other prefixed helpers below do not
    /// call logIntoFile.
    /// </summary>
    public static void logErr(string str, params object[] ob) {
        string s = "ERROR: " + string.Format(str, ob);
        saveLogAndSend(s);
    }

    /// <summary>
    /// Sends each statistic as its own logged line through logFormat, so each one gets its own
    /// sequence number.
    /// </summary>
    private static void logMemoryStats() {
        try {
            // Any exception while reading process statistics is swallowed, so collecting stats
            // cannot break the exception path that calls this.
            Process currentProcess = Process.GetCurrentProcess();


            logFormat("Process memory stats: ");
            logFormat("  physical memory usage:     {0}", currentProcess.WorkingSet64);
            logFormat("  user processor time:       {0}", currentProcess.UserProcessorTime);
            logFormat("  privileged processor time: {0}", currentProcess.PrivilegedProcessorTime);
            logFormat("  total processor time:      {0}", currentProcess.TotalProcessorTime);
            logFormat("  PagedSystemMemorySize64:   {0}", currentProcess.PagedSystemMemorySize64);
            logFormat("  PagedMemorySize64:         {0}", currentProcess.PagedMemorySize64);
            logFormat("  PrivateMemorySize64:       {0}", currentProcess.PrivateMemorySize64);
        } catch (Exception) {}
    }

    public static void logWarning(string str, params object[] ob) {
        string s = "Warning! " + string.Format(str, ob);
        saveLogAndSend(s);
    }

    public static void logAssertion(string str, params object[] ob) {
        string s = "ASSERT! " + string.Format(str, ob);
        saveLogAndSend(s);
    }

    public static void logException(string str, params object[] ob) {
        string s = "EXCEPTION! " + string.Format(str, ob);

        saveLogAndSend(s);        
    }

    /// <summary>
    /// Writes to the Unity console and logIntoFile only; test results are never sent through
    /// saveLogAndSend.
    /// </summary>
    public static void logTest(string str, params object[] ob) {
        string s = "UNIT TEST RESULT: " + string.Format(str, ob);

        UnityEngine.Debug.Log(s);
        logIntoFile( s );
    }


    public static void logStackTrace() {
        Dbg.log(Environment.StackTrace);
    }

    /// <summary>
    /// After this subscription every Unity log message, from any thread, reaches
    /// saveNonEditorLogsAndSend.
    /// </summary>
    public static void init() {
        Application.logMessageReceivedThreaded += onLogMessageReceivedThreaded;
    }

    /// <summary>
    /// Skips plain Log entries; errors and warnings are only written, while asserts and exceptions
    /// also raise the client error event, and exceptions add memory stats.
    /// </summary>
    private static void logEditorIntoFile(string condition, string stack_trace, LogType log_type) {
        string s = genUnityLogStr(condition, stack_trace, log_type);

        switch (log_type) {
            case LogType.Log:
                return;
        }

        switch (log_type) {
            case LogType.Error:
            case LogType.Warning:
                logIntoFile(s);
                break;
            case LogType.Assert:  { 
                logIntoFile(s);
                assertionHappened();
            } break;

            case LogType.Exception: {
                logIntoFile(s);
                exceptionHappened();
            } break;
        }   
    }

    /// <summary>
    /// Unlike logEditorIntoFile, plain Log entries are sent too; Assert and Exception additionally
    /// raise the client error event after the line is sent.
    /// </summary>
    private static void saveNonEditorLogsAndSend(string condition, string stack_trace, LogType log_type) {
        
        string s = genUnityLogStr(condition, stack_trace, log_type);

        switch (log_type) {
            case LogType.Error:
            case LogType.Log:
            case LogType.Warning:
                saveLogAndSend(s);
            break;

            case LogType.Assert: {
                saveLogAndSend(s);
                assertionHappened();
            }break;

            case LogType.Exception: {
                saveLogAndSend(s);
                exceptionHappened();
            } break;
        }
    }

    private static void assertionHappened() {
        ClientEventManagerBase.invokeError("An Assertion Happened...");
    }

    /// <summary>
    /// The memory stats are logged after the error event, so they reach the log as separate lines
    /// following the exception text.
    /// </summary>
    private static void exceptionHappened() {
        ClientEventManagerBase.invokeError("An Exception Happened...");

        logMemoryStats();
    }

    /// <summary>
    /// Wraps the Unity log fields in dashed separator lines so one multi-line entry stands out in
    /// the sent log.
    /// </summary>
    private static string genUnityLogStr(string condition, string stack_trace, LogType log_type) {
        string s = string.Format("----------------------------\nlog_type: {0} \n condition: \n {1} \n stack_trace: \n {2}"
                                + "----------------------------", log_type, condition, stack_trace);
        return s;
    }

    public static void onLogMessageReceivedThreaded(string condition, string stack_trace, LogType log_type) {
        saveNonEditorLogsAndSend(condition, stack_trace, log_type);
    }   

    static private string curTimeStr {
        get {
            // Day of month, then hours, minutes and seconds from MyTime.Now, followed by four
            // spaces of padding.
            return string.Format("{0:dd_HH:mm:ss}    ", MyTime.Now);
        }
    }

    /// <summary>
    /// Builds "deviceId number time message" and increments log_num before sending. On the 100th
    /// line log_num becomes 100, so the uid line is logged through logFormat; that nested call
    /// re-enters here, sends as number 100 and makes log_num 101, so the check fails and the
    /// nesting stops after one level.
    /// </summary>
    private static void saveLogAndSend(string log) {
        var s = string.Format("{0} {1}   {2}{3}", 
                              MyData.deviceId,
                              log_num,
                              curTimeStr,
                              log);
        log_num++;
        MainModel.sendLog(s);
        if (log_num % 100 == 0) {
            // Both the viewer and its uid must exist; before resetPersons has built the viewer,
            // the uid line is simply skipped.
            if (GlobalCache.p_viewer != null) {
                if (GlobalCache.p_viewer.uid != null) {
                    // раз в 100 логов отправлять просто uid, чтобы сохранять связку uid - device_id
                    logFormat("sys_msg user_uid -{0}-", GlobalCache.p_viewer.uid.uid);
                }
            }
        }
    }
}



public class Game {
    
    public static bool isDev {
        get {
            // Requires GlobalCache.p_viewer to be set, since its uid is read directly.
            return isDevUid(GlobalCache.p_viewer.uid);
        }
    }

    public static bool isDevUid( BigUid uid) {
        return false;
    }


    /// <summary>
    /// The server call is made only when the location changes, but CurState is updated and the
    /// battle branch runs on every call.
    /// </summary>
    public static void setLocation( SceneLocationId loc ) {

        // если это тот же лок - ни одного вызова больше
        if (loc == CurState.cur_location) {
            // do nothing
        } else {
            ServerMain.setLocation(loc);
        }

        CurState.cur_location = loc;

        // если пришли в BATTLE, то надо установить новый сервер и переконнетиться
        if (loc == SceneLocationId.LOC_BATTLE) {
            // Entering battle reconnects and unblocks the GUI even when the location was already
            // LOC_BATTLE.
            ServerConnector.connectToBattleServer();
            
            Managers.blockedGUI().unblockClient();
        }
    }

}


public class GlobalCache
{
    
    //---------------------------------------------------------------
    public static DORDAVIO.TechSupport.TechSupport tech_support { get; private set; }

    /// <summary>
    /// Resets only the person registry; item tables are built separately through their reCreate and
    /// add calls.
    /// </summary>
    public static void initGlobalCache() {
        resetPersons();
    }

    //---------------------------переменные-------------------

    public static BigUid viewer_id = null;

    /// <summary>
    /// Set in MyData.setUid from market_device_id and the current social network.
    /// </summary>
    public static ulong hashed_id = 0;

    public static HumanPerson p_viewer = null;
    public static ChatPerson chat_person = null;


    /// <summary>
    /// Null until reCreateShopItems; every shop item method below needs that call first.
    /// </summary>
    private static Dictionary<ShopItemId, ShopItem> shop_items = null;

    private static Dictionary<RuneItemId, RuneItem> rune_items = null;

    private static Dictionary<BarrackItemId, BarrackItem> barrack_items = null;

    private static Dictionary<SkillItemId, SkillItem> skill_items = null;

    /// <summary>
    /// Reverse index from a skill to the shop item granting it, rebuilt by refillShopItemsBySkills.
    /// </summary>
    private static Dictionary<SkillItemId, ShopItem> shop_items_by_their_skills = null;

    /// <summary>
    /// Keyed by runes_set_id cast to int; addNeededRune keeps the first entry for a duplicate id.
    /// </summary>
    private static Dictionary<int, NeededRunesForLevel> runes_sets = null;

    /* словарь необходимых для крафта предметов вида   
     * SHOP_ITEM_SICKLE -> { SHOP_ITEM_BELT_OF_FORCE -> 1,
     *                       SHOP_ITEM_BELT_OF_FORCE -> 2 }
     * */
    private static Dictionary<ShopItemId, Dictionary<ShopItemId, byte>> req_craft_items = null;

    /// <summary>
    /// The list index is the map id: the nth map added is the one returned for map_id n.
    /// </summary>
    private static List<MissionsMap> missions_base_info = null;

    //------------------------хранилища для получения миссий по рунам-------------

    //в какой миссии есть какая руна
    private static Dictionary<RuneItemId, List<MissionId>> runes_locations = new Dictionary<RuneItemId, List<MissionId>>();

    //в какой миссии есть какая душа
    private static Dictionary<BarrackItemId, List<MissionId>> souls_locations = new Dictionary<BarrackItemId, List<MissionId>>();

    //какие души могут быть в битве с БОСсом
    private static List<BarrackItemId> soul_ids_in_bosses = new List<BarrackItemId>();

    //какие души могут быть в походе
    private static List<BarrackItemId> soul_ids_in_crusade = new List<BarrackItemId>();

    //-------------------------хранилища для awards------------------------------
    private static Dictionary<AwardId, OneAwardStaticInfoContainer> awards_static_info = null;

    //-------------------------хранилище для ежедневных квестов
    private static Dictionary<DailyQuestInfo.DailyQuestPrizeType, DailyQuestPrizeInfo> daily_quest_prize_static_info = null;

    //-------------------------------Persons-----------------------------
    protected static Dictionary<BigUid, PersonBase> all_persons = null;

    //-------------------------------Arena heroes-----------------------

    protected static List<HumanPerson> arena_enemy_persons = new List<HumanPerson>(); // для дебага





    //---------------------- persons ------------------
    public static void resetPersons() {
        // A fresh dictionary drops every cached person, including bots and other humans fetched
        // through getPerson.
        all_persons = new Dictionary<BigUid, PersonBase>();

        // Without a viewer id, p_viewer and tech_support keep their previous values.
        if (GlobalCache.viewer_id == null) {
            // это может быть нас события вызывает
            return;
        }

        // The viewer is registered under its own uid, so getPerson for the viewer uid returns this
        // same object.
        GlobalCache.p_viewer = new HumanPerson(viewer_id);
        all_persons.Add(GlobalCache.p_viewer.uid, p_viewer);

        GlobalCache.tech_support = new DORDAVIO.TechSupport.TechSupport( ServerConst.supportIP(), viewer_id.uid );
    }

    public static void resetChatPerson() {
        // Needs viewer_id and p_viewer, because viewerName reads the viewer's human name.
        GlobalCache.chat_person = new ChatPerson(viewer_id.uid, GlobalCache.viewerName());
    }

    //------------------------skill items-----------------

    public static void reCreateSkillItems() {
        skill_items = new Dictionary<SkillItemId, SkillItem>();
    }

    public static void addSkillItem(SkillItem item) {
        if (item == null) {
            Dbg.logErr("GlobalCache.addSkillItem( SkillItem item )  item is null!");
            return;
        }

        // A duplicate id is only warned about; the indexer below overwrites it, so the last item
        // added wins.
        if (skill_items.ContainsKey(item.skill_item_id)) {
            Dbg.logWarning("GlobalCache.addSkillItem()   id {0} already present in dictionary!", item.skill_item_id);
        }

        skill_items[item.skill_item_id] = item;
    }

    //------------------------shop items-----------------

    public static void reCreateShopItems() {
        shop_items = new Dictionary<ShopItemId, ShopItem>();
    }

    public static void addShopItem(ShopItem item) {
        if (item == null) {
            Dbg.logErr("GlobalCache.addShopItem( ShopItem item )  item is null!");
            return;
        }


        if (shop_items.ContainsKey(item.shop_item_id)) {
            Dbg.logWarning("GlobalCache.addShopItem()   id {0} already present in dictionary!", item.shop_item_id);
        }

        shop_items[item.shop_item_id] = item;
    }
    /* словарь вида   
     * SHOP_ITEM_SICKLE -> { предмет, для которого серп является требованием -> количество }
     * */
    public static Dictionary<ShopItemId, byte> getCraftitems(ShopItemId shop_item_id) {
       
        // Returns the reverse requirement map for an item: which items need it and how many. Null
        // for NONE or when nothing requires it.
        if (shop_item_id == ShopItemId.SHOP_ITEM_NONE) {
            return null;
        }
        if (req_craft_items.ContainsKey(shop_item_id)) {
            return req_craft_items[shop_item_id];
        }
        return null;
    }

    /// <summary>
    /// Needs shop_items to be filled first. Any exception while walking the items is caught and
    /// logged, leaving the entries added before it in place.
    /// </summary>
    public static void createReqCraftItemsDict() {
        req_craft_items = new Dictionary<ShopItemId, Dictionary<ShopItemId, byte>>();
        try {
            foreach(var v in shop_items) {
                var c = v.Value.reqs;
                var i = v.Value.shop_item_id;

                if ( i == ShopItemId.SHOP_ITEM_NONE ) {
                    continue;
                }

                addCraftItemToReqsDict(c.req0, i);
                addCraftItemToReqsDict(c.req1, i);
                addCraftItemToReqsDict(c.req2, i);
            }
        } catch {
            Dbg.logErr( req_craft_items.ToString() );
        }
    }
    /// <summary>
    /// Stores the link under the required item. Example: if item X has req0 = (Y, count 2), this
    /// sets req_craft_items[Y][X] = 2.
    /// </summary>
    private static void addCraftItemToReqsDict( ComplexShopItemReq req, ShopItemId shop_item_id) {
        if (req.req_shopitem_id == ShopItemId.SHOP_ITEM_NONE) {
            return;
        }
        if (!req_craft_items.ContainsKey(req.req_shopitem_id)) {
            req_craft_items.Add(req.req_shopitem_id, new Dictionary<ShopItemId, byte>());
        }
        req_craft_items[req.req_shopitem_id][shop_item_id] = req.req_shopitem_count;  
    }


    /// <summary>
    /// Run after all shop items are added; if two items share a skill, the one enumerated later
    /// replaces the earlier.
    /// </summary>
    public static void refillShopItemsBySkills() {
        shop_items_by_their_skills = new Dictionary<SkillItemId, ShopItem>();
        foreach( ShopItem si in shop_items.Values) {
            
            if (si.skill_item_id != SkillItemId.SKILL_ITEM_NONE) {
                shop_items_by_their_skills[si.skill_item_id] = si;
            }
        }
    }

    //----------------------rune items-----------------------

    public static void reCreateRuneItems() {
        rune_items = new Dictionary<RuneItemId, RuneItem>();
    }

    public static void addRuneItem(RuneItem item) {
        if (item == null) {
            Dbg.logErr("GlobalCache.addRuneItem( RuneItem item )  item is null!");
            return;
        }


        if (rune_items.ContainsKey(item.rune_item_id)) {
            Dbg.logWarning("GlobalCache.addRuneItem()   id {0} already present in dictionary!", item.rune_item_id);
        }

        rune_items[item.rune_item_id] = item;
    }

   
    //-------------------barrack items-------------------
    public static void reCreateBarrackItems() {
        barrack_items = new Dictionary<BarrackItemId, BarrackItem>();
    }

    public static void addBarrackItem(BarrackItem item) {
        if (item == null) {
            Dbg.logErr("GlobalCache.addBarrackItem( BarrackItem item )  item is null!");
            return;
        }


        if (barrack_items.ContainsKey(item.barrack_item_id)) {
            Dbg.logWarning("GlobalCache.addBarrackItem()   id {0} already present in dictionary!", item.barrack_item_id);
        }

        barrack_items[item.barrack_item_id] = item;
    }


    //------------------------needed runes-------------------
    public static void reCreateNeededRunes() {
        runes_sets = new Dictionary<int, NeededRunesForLevel>();
    }

    /// <summary>
    /// Unlike the other add methods, a duplicate id keeps the first entry and logs an error.
    /// </summary>
    public static void addNeededRune(NeededRunesForLevel nr) {
        if (nr == null) {
            Dbg.logErr("GlobalCache.addNeededRune( NeededRunesForLevel nr )  nr is null!");
            return;
        }
        if (!runes_sets.ContainsKey((int)nr.runes_set_id)) {
            runes_sets.Add((int)nr.runes_set_id, nr);
        } else {
            Dbg.logErr("GlobalCache.addNeededRune()    two NeededRunes have equal ids: {0}", nr.runes_set_id);
        }        
    }

    //--------------------------missions base info------------------------
    public static void addRuneLocation(RuneItemId rune_item_id, MissionId mission_id) {
        // NONE is ignored here, while addSoulLocation accepts every id.
        if (rune_item_id == RuneItemId.NONE) {
            return;
        }
    
        // These location tables are created once, not by a reCreate call; they are only emptied by
        // clearForReconnect.
        if (!runes_locations.ContainsKey(rune_item_id)) {
            runes_locations.Add(rune_item_id, new List<MissionId>());
        }
        // Adding the same pair twice stores the mission twice in the list.
        runes_locations[rune_item_id].Add(mission_id);    
    }

    public static List<MissionId> getRuneLocations(RuneItemId rune_item_id) {
        if (runes_locations.ContainsKey(rune_item_id)) {
            // Returns the live list, so callers that modify it change the cache.
            return runes_locations[rune_item_id];
        } 
        return null;
    }

    public static void addSoulLocation(BarrackItemId barrack_item_id, MissionId mission_id) {

        if (!souls_locations.ContainsKey(barrack_item_id)) {
            souls_locations.Add(barrack_item_id, new List<MissionId>());
        }
        souls_locations[barrack_item_id].Add(mission_id);

    }

    public static List<MissionId> getSoulLocations(BarrackItemId barrack_item_id) {
        if (souls_locations.ContainsKey(barrack_item_id)) {
            return souls_locations[barrack_item_id];
        }
        return null;
    }


    public static void addSoulIdInBosses(BarrackItemId barrack_item_id) {
        soul_ids_in_bosses.Add(barrack_item_id);
    }

    public static bool canGetInBosses( BarrackItemId barrack_item_id ) {
        return soul_ids_in_bosses.Contains(barrack_item_id);
    }

    public static void addSoulIdInCrusade(BarrackItemId barrack_item_id) {
        soul_ids_in_crusade.Add(barrack_item_id);
    }

    public static bool canGetInCrusade( BarrackItemId barrack_item_id ) {
        return soul_ids_in_crusade.Contains(barrack_item_id);
    }


    //-----------------

    public static void reCreateMissionsBaseInfo() {
        // The capacity of 10 only sizes the initial buffer; more maps can be added.
        missions_base_info = new List<MissionsMap>(10);
    }

    public static void addMissionsMap( MissionsMap ms ) {
        missions_base_info.Add( ms );
    }

    public static MissionsMap getMissionsMap(byte map_id) {
        if (missions_base_info == null) {
            return null;
        }
        // Ids at or past the number of added maps yield null, e.g. map_id 3 with three maps added.
        if ( map_id >= missions_base_info.Count ) {
            return null;
        }
        return missions_base_info[ map_id ];
    }


    public static MissionBase getMissionBase(byte map_id, short mission_id) {
        MissionsMap m = GlobalCache.getMissionsMap(map_id);
        if (m == null) {
            return null;
        }
        return m.getMissionBase(mission_id);
    }

    public static MissionBase getMissionBase(MissionId mission_id) {
        // The mission number is narrowed to short before the per-map lookup.
        return GlobalCache.getMissionBase(mission_id.map_id, (short)mission_id.mission_id);
    }

    //--------------------------------------- Awards  -----------------------------------
    public static void reCreateAwardsStaticInfo() {
        awards_static_info = new Dictionary<AwardId, OneAwardStaticInfoContainer>();
    }

    public static void addOneAwardStaticInfo(OneAwardStaticInfoContainer oasic) {
        if (oasic == null) {
            Dbg.logErr("GlobalCache.addOneAwardStaticInfo( OneAwardStaticInfoContainer oasic )  oasic is null!"); 
            return;
        }
        // A duplicate award id overwrites the earlier container.
        awards_static_info[ oasic.awardId ] = oasic;
    }

    public static OneAwardStaticInfoContainer getOneAwardStaticInfoContainer(AwardId award_id) {            
        if ( awards_static_info == null ) {
            return null;
        }

        OneAwardStaticInfoContainer r = null;
        try {
            // A missing key is caught, logged and turned into a null result.
            r = awards_static_info[ award_id ];
        } catch (KeyNotFoundException) {
            Dbg.logFormat("GlobalCache.getOneAwardStaticInfo( {0} )   not found", award_id);
        }
        return r;
    }

    public static AwardStaticInfo getAwardStaticInfo(AwardId award_id, byte award_level) {
        OneAwardStaticInfoContainer c = getOneAwardStaticInfoContainer(award_id);
        if (c == null) {
            return null;
        }
        return c.getAwardStaticInfo(award_level);
    }

    public static void reCreateDailyQuestPrizeInfo() {
        daily_quest_prize_static_info = new Dictionary<DailyQuestInfo.DailyQuestPrizeType, DailyQuestPrizeInfo>();
    }

    public static void addDailyQuestPrizeInfo(DailyQuestPrizeInfo daily_quest_prize_info) {
        if (daily_quest_prize_info == null) {
            Dbg.logErr("GlobalCache.addDailyQuestPrizeInfo( daily_quest_prize_info )  daily_quest_prize_info is null!");
            return;
        }
        daily_quest_prize_static_info[daily_quest_prize_info.prize_type] = daily_quest_prize_info;
    }

    public static DailyQuestPrizeInfo getDailyQuestPrizeInfo(DailyQuestInfo.DailyQuestPrizeType prize_type) {
        // No fallback here: an unknown prize type throws KeyNotFoundException to the caller.
        return daily_quest_prize_static_info[prize_type];
    }


    /// возвращает список всех магазинных предметов данного магазина
    public static List<ShopItem> getItemsListForShop( ShopIdx shop, UnitHero unit ) {
        var r = new List<ShopItem>();

        List<UserItem> unit_items = InventoryModel.getAllUnitItems(unit);

        foreach ( var item in shop_items.Values ) {
            
            if ( item.shop_idx != shop && shop != ShopIdx.SHOP_ALL) {
                continue;
            }

            if ( item.shop_idx >= ShopIdx.COUNT) {
                // не включаем скрытые шоп итемы
                continue;
            }

            // если магический итем уже надет на героя, его покупать не нужно
            if (item.isMagicItem &&
                unit_items.Exists( delegate(UserItem x) { return x.shop_item_id == item.shop_item_id; } ) ) {
                continue;
            }

            r.Add( item );
        }

        r.Sort(InventoryModel.compareShopItem);

        return r;
    }

    /// <summary>
    /// Creates a person only once per uid: bot uids get a plain PersonBase, all others a
    /// HumanPerson.
    /// </summary>
    private static void addPerson( BigUid uid) {
        if (all_persons.ContainsKey(uid)) {
            return;
        }

        PersonBase p = uid.isBot() ? new PersonBase(uid) : new HumanPerson(uid);
      
        all_persons.Add(uid, p);
    }

    /// <summary>
    /// Never misses a key because addPerson runs first; it needs all_persons built by resetPersons.
    /// </summary>
    public static PersonBase getPerson( BigUid uid) {
        addPerson( uid );
        return GlobalCache.all_persons[uid];
    }

    public static ShopItem getShopItem(ShopItemId shop_item_id) {
        if (shop_item_id == ShopItemId.SHOP_ITEM_NONE) {
            return null;
        }
        ShopItem r = null;
        // TryGetValue avoids an exception; the not-found case is logged and null returned.
        if (!shop_items.TryGetValue(shop_item_id, out r)) {
            Dbg.logFormat("GlobalCache.getShopItem( {0} )   not found", shop_item_id);
        }
        return r;
    }
    

    public static ShopItem getShopItemBySkillItemId( SkillItemId skill_item_id ) {
        if (skill_item_id == SkillItemId.SKILL_ITEM_NONE) {
            return null;
        }
        ShopItem r = null;
        try {
            r = shop_items_by_their_skills[skill_item_id];
        } catch (KeyNotFoundException) {
            Dbg.logFormat("GlobalCache.getShopItemBySkillItemId( skill_item_id {0} )  not found", skill_item_id);
        }
        return r;
    }

    public static RuneItem getRuneItem(RuneItemId rune_item_id) {
        if (rune_item_id == RuneItemId.NONE) {
            return null;
        }
        RuneItem r = null;
        try {
            r = rune_items[rune_item_id];
        } catch (KeyNotFoundException) {
            Dbg.logFormat("GlobalCache.getRuneItem( {0} )   not found", rune_item_id);
        }
        return r;
    }

    public static Dictionary<RuneItemId, RuneItem> runeItems()
    {
        // Returns the live dictionary itself, not a copy.
        return rune_items;
    }

    public static NeededRunesForLevel getNeededRunesForLevel(short rune_set) {
        NeededRunesForLevel r = null;
        try {
            // The short argument is widened to match the int keys stored by addNeededRune.
            r = runes_sets[rune_set];
        } catch (KeyNotFoundException) {
            Dbg.logFormat("GlobalCache.getNeededRunesForLevel( {0} )   not found", rune_set);
        }
        return r;
    }


    public static  BarrackItem getBarrackItem(BarrackItemId barrack_item_id) {
        if (barrack_item_id == BarrackItemId.BARRACK_ITEM_NONE) {
            return null;
        }
        BarrackItem r = null;
        try {
            r = barrack_items[ barrack_item_id ];
        } catch (KeyNotFoundException) {
            Dbg.logFormat("GlobalCache.getBarrackItem( {0} )   not found", barrack_item_id);
        }
        return r;
    }

    public static SkillItem getSkillItem(SkillItemId skill_item_id) {
        if (skill_item_id == SkillItemId.SKILL_ITEM_NONE) {
            return null;
        }
        SkillItem r = null;
        try {
            r = skill_items[ skill_item_id ];
        } catch (KeyNotFoundException) {
            Dbg.logFormat("GlobalCache.getSkillItem( {0} )   not found", skill_item_id);
        }
        return r;
    }
    

    /// <summary>
    /// Returns a new list, so changing it does not alter barrack_items.
    /// </summary>
    public static List<BarrackItem> allBarrackItemsAsList() {
        List<BarrackItem> r = new List<BarrackItem>();
        foreach(var b in barrack_items) {
            r.Add( b.Value );
        }
        return r;
    }

    // для дебага сохраняем данные героев для арены
    public static void addArenaEnemyPerson(HumanPerson p) {
        arena_enemy_persons.Add(p);
    }

    public static void clearArenaEnemyPersons() {
        arena_enemy_persons.Clear();
    }

    public static List<HumanPerson> getArenaEnemyPersons() {
        return arena_enemy_persons;
    }

    //------------------------------------------------------
    public static void clearForReconnect() {
        runes_locations.Clear();
        souls_locations.Clear();
        soul_ids_in_bosses.Clear();
        soul_ids_in_crusade.Clear();
    }

  
    public static string viewerName() {
        string vn = p_viewer.humanName();
        // The default name "Player" is swapped for MyData.playName, the market name or the editor
        // name.
        return (vn == "Player") ? MyData.playName() : vn;
    }

    //-----------------------system message id-------------------
    public static SysMessageId sysMessageId { get; private set; }
    public static ulong showEndTime { get; private set; }

    /// <summary>
    /// The byte is cast straight to SysMessageId, with no check that the value is a defined member.
    /// </summary>
    public static void cachePresavedSystemMessage(byte sys_msg_id, ulong show_end_time) {
        GlobalCache.sysMessageId = (SysMessageId)sys_msg_id;
        GlobalCache.showEndTime = show_end_time;
    }
}

public class MyData {
   
    public static bool loadingOnStart = true;//true - если только что был запущен игровой клиент, false - во всех остальных случаях
    ///идентификатор устройства, считанный магазином при локации в магазине
    public static string market_device_id = String.Empty;
    ///IDFA идентификатор
    public static string device_advertising_id = String.Empty;
    public static string platform_version = String.Empty;
    public static string device_name = String.Empty; // USEFUL
    ///хэш-идентификатор устройства, во всём проекте используется.
    private static ulong cached_device_id = 0 ;
    public static string the_locale = String.Empty;
    public static string email = String.Empty;
    public static string market_name = "Player";

    /// <summary>
    /// Built once at static initialization from LocalSave.viewerId; for example 42 gives
    /// "Player42".
    /// </summary>
    public static string unity_editor_name = "Player" + getDebugUid();
    public static SocialNetworkType current_social_network = SocialNetworkType.SNT_GOOGLE_PLAY_GAMES;

    /// хэш-идентификатор вычисляемый от идентификатора устройства: используется для получения uid в игре
    public static ulong deviceId {
        get {
            // Zero means not yet computed. The cache field is assigned before logFormat runs, so
            // the nested saveLogAndSend call reads the cached value instead of computing it again.
            if ( cached_device_id == 0 ) {    
                var snt = SocialNetworkType.SNT_UNDEFINED;
                string dev_id = UnityEngine.SystemInfo.deviceUniqueIdentifier;
                cached_device_id = CommonFuncs.ulongHashFromString(dev_id, snt);
                Dbg.logFormat( "MyData.deviceId   calculating device hash for {0}", dev_id );
            }
            return cached_device_id;
        }
    }

    /// хэш-идентификатор уже используемый в игре
    public static ulong hashedViewerId {
        get {
            // Recomputed on every read from the current market_device_id and social network.
            return CommonFuncs.ulongHashFromString(market_device_id, current_social_network);
        }
    }

    //---- методы
    public static ulong getDebugUid() {
        return LocalSave.viewerId;
    }

    public static void setUidFromMarketId() {
        setUid(MyData.hashedViewerId);
    }

    /// <summary>
    /// Handlers of onNewViewerId run before GlobalCache.viewer_id changes, so they still see the
    /// previous viewer; resetPersons then builds p_viewer from the new id.
    /// </summary>
    private static void setUid(ulong uid) {
        Dbg.logFormat("MyData.setUid( uid {0} )", uid);
       
        // вызвать событие смены uid
        ClientEventManagerMain.onNewViewerId(uid);
        GlobalCache.viewer_id = new BigUid(uid, 0);
        // The extra true argument gives this hash a different call form from hashedViewerId.
        GlobalCache.hashed_id = CommonFuncs.ulongHashFromString(market_device_id, current_social_network, true);

        GlobalCache.resetPersons();
       
    }
    

    public static string playName() {
        // The market name wins unless it is still the default "Player".
        if (market_name != "Player") {
            return market_name;
        }
        return unity_editor_name;
    }
   
}

public class MyTime {
    
    
    /// <summary>
    /// Offset in hours read from the server and added in dateTimeFromULTime and dayFromTime.
    /// </summary>
    private static sbyte time_zone = 0;
    ///Смещение локального времени сервера в часах относительно Greenwich Mean Time (GMT), без учета сезонного перевода времени, используется при отображении даты в чате. Точность 1 час
    private static sbyte server_time_zone = 0;
    public static ulong curTime {
        get {
            return cur_time;
        }
    }
    public static DateTime Now {
        get {
            return cur_date_time;
        }
    }
    public static sbyte timeZone {
        get {
            return time_zone;
        }
    }

    public static sbyte clientTimeZone {
        get {
            // Clamped to the range -12 to 12; Hours truncates, so a +05:30 offset yields 5.
            return (sbyte)Math.Max(Math.Min(DateTimeOffset.Now.Offset.Hours,12),-12);
        }
    }
    /// Считать время и часовой пояс
    public static void readTimeAndZone(MyBinaryReader bytes) {
        time_zone = bytes.ReadSByte();
        server_time_zone = bytes.ReadSByte();
        readTime(bytes);
    }
    /// Считать только время; используется при обновлении времени в легковесных пакетах.
    public static void readTime(MyBinaryReader bytes) {
        // A server value replaces whatever the timer has accumulated, and the DateTime is rebuilt
        // from it.
        cur_time = bytes.ReadUInt64();
        updateCurDateTime();
   }
    private static ulong cur_time = 0;
    private static DateTime cur_date_time = new DateTime();

    private static Timer timer = null;


    /// <summary>
    /// Every 500 ms the timer adds 5 to cur_time, half a second in its tenth-of-a-second unit, and
    /// moves Now forward to match.
    /// </summary>
    public static void init() {
        //----------------задаем таймер--------------------
        timer = new Timer( 0.5 * 1000 );
        timer.AutoReset = true;
        timer.Elapsed += delegate(object sender, ElapsedEventArgs e) {
            cur_time += 5;// смещаемся на полсекунды
            cur_date_time = cur_date_time.AddMilliseconds(500);
        };
        timer.Enabled = true;
        timer.Start();    
    }

    /// <summary>
    /// Stops ticks without disposing the timer; init creates a new one.
    /// </summary>
    public static void deInit() {
        if (timer == null) {
            return;
        }
        timer.Enabled = false;
        timer.Stop();
    }

    static void updateCurDateTime() {
        cur_date_time = dateTimeFromULTime(cur_time);
    }


    /// <summary>
    /// Converts tenths of a second since 1970 to a DateTime: time*100 gives milliseconds from year
    /// 1, AddYears(1969) moves the origin to 1970, and the zone hours are added. For example, time
    /// 0 with zone 3 gives 1970-01-01 03:00.
    /// </summary>
    public static DateTime dateTimeFromULTime(ulong time) {
        int tz = time_zone;
        var DT = new DateTime();
        return DT.AddMilliseconds(time*100.0).AddYears(1969).AddHours(tz);
    }
    
    /// вернуть true если заданный час текущего дня уже наступил
    public static bool hasHourOfDayPassed( byte hour_of_day ) {
        return Now.Hour >= hour_of_day;
    }

    /// <summary>
    /// Never negative: a moment already reached gives zero.
    /// </summary>
    public static TimeSpan timeToNext_DateTime(DateTime dt) {
        if (dt > Now) {
            return dt - Now;
        } else {
            return TimeSpan.Zero;
        }      
    }

    public static TimeSpan timeToNextDay() {        
        return timeToNext_DateTime( timeOfNextDay() );
    }

    /// <summary>
    /// The game day rolls over at 05:00 rather than at midnight.
    /// </summary>
    public static DateTime timeOfNextDay() {
        int hour_of_new_day = 5;
        return timeOfNext_HourOfDay( hour_of_new_day );
    }

    /// <summary>
    /// Wraps one day out of range, so 25 becomes 1 and -2 becomes 22.
    /// </summary>
    public static DateTime timeOfNext_HourOfDay( int hour_of_day ) {
        if (hour_of_day >= 24) {
            hour_of_day -= 24;
        }

        if (hour_of_day < 0) {
            hour_of_day += 24;
        }

        return timeOfNext_HourOfDay(Now, hour_of_day);
    }

    static DateTime timeOfNext_HourOfDay( DateTime time, int hour_of_new_day ) {
        
        int hour = time.Hour;
        // At or after the target hour the next day's occurrence is used: at 14:00 with hour 5 the
        // result is tomorrow 05:00, at 03:00 it is today 05:00.
        if (hour >= hour_of_new_day) {
            time = time.AddDays(1); // Я же не миную следующий день!
        }
        
        return time.Date.AddHours(hour_of_new_day);
    }

    public static float secondsFromPrevCurTimeToCurTime(ulong prev_cur_time) {
        // Divides by 10 because the clock counts tenths of a second; 50 units ago gives 5.0
        // seconds.
        float r = (float)(curTime - prev_cur_time) / 10.0f;
        return r;

    }

    public static float secondsFromCurTimeToNextCurTime(ulong next_cur_time) {
        float r = (float)(next_cur_time - curTime) / 10.0f;
        return r;
    }

    /// <summary>
    /// Counts game days with the 05:00 rollover and zone offset. Example: time 2808000 is 280800
    /// seconds; minus 18000 gives 262800; with zone 0 that divided by 86400 is day 3.
    /// </summary>
    public static uint dayFromTime(ulong time) {
        // имнимальное допустимое время в игре
        if (time < 1044000) {
            return 0;
        }

        ulong days_from_start_of_day = time / 10u - 5u * 3600u;
        
        // The offset is applied as an unsigned shift, subtracting the magnitude for negative
        // zones.
        long tz = timeZone * 3600;
        if ( tz < 0 ) {
            tz = -tz;
            days_from_start_of_day -= (ulong)tz;
        } else {
            days_from_start_of_day += (ulong)tz;
        }

        return (uint)(days_from_start_of_day / 86400u);
    }
    ///Вывести текущие времена в консоль или в лог: нужно в основном для различных тестов
    public static void print() {
        Dbg.logFormat("MyTime.curTime {0}  Now {1}  time_zone{2}  server_time_zone {3}",
                      curTime, Now, time_zone, server_time_zone );
    }
   
    public static void lightPrint() {
        Dbg.logFormat("MyTime.curTime {0}  Now {1}", curTime, Now);
    }
}

[Serializable]
public class Pair<A, B> {
    public Pair(A first, B second) {
        this.first = first;
        this.second = second;
    }
    private A first;
    private B second;
    public A First { get { return first; } set{ first = value; } }
    public B Second { get { return second; } set{ second = value; } }
    /// <summary>
    /// Two null pairs are equal and one null is not; otherwise both members are compared with their
    /// default equality comparers.
    /// </summary>
    public static bool operator == (Pair<A,B> a, Pair<A,B> b) {
        if (((object)a == null) && ((object)b == null)) {
            return true;
        }
        if (((object)a == null) || ((object)b == null)) {
            return false;
        }
        return EqualityComparer<A>.Default.Equals(a.first, b.first) && EqualityComparer<B>.Default.Equals(a.second, b.second);
    }
        
    public static bool operator != (Pair<A,B> a, Pair<A,B> b) {
        return !(a == b);
    }

    /// <summary>
    /// A null or a differently typed object fails the is check and returns false.
    /// </summary>
    public override bool Equals(object o) {
        if ( !(o is Pair<A,B>) ) {
            return false;
        }

        Pair<A, B> p = o as Pair<A, B>;
        return p == this;
    }
        
    public override int GetHashCode() {
        // Combines both member hashes so equal pairs hash alike; first hash 3 and second hash 4
        // give 3*31+4 = 97.
        return EqualityComparer<A>.Default.GetHashCode(first) * 31 + EqualityComparer<B>.Default.GetHashCode(second);
    }
}


public class ViewerConsts {

    public static bool isServerProduction {
        get {
            return cur_server_id == ServerConst.ServerID.SERVER_TYPE_PRODUCTION;
        }
    }

    /// <summary>
    /// Starts as the simulator server; isServerProduction is true only after this is set to
    /// production.
    /// </summary>
    public static ServerConst.ServerID cur_server_id = ServerConst.ServerID.SERVER_TYPE_SIMULATOR;

    public const ulong DEBUG_UID = 1500ul;
}
