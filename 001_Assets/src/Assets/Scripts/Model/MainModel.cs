/*
 * Keeps the client's cached viewer (GlobalCache.p_viewer) in step with server messages and exposes
 * viewer actions to the rest of the client. After initListeners subscribes the handlers to
 * ServerEventManagerMain, each incoming message takes the same path. The handler may update the
 * cached viewer or record a statistics event, then re-raises the message through
 * ClientEventManagerBase.invoke, so UI listeners read an already-updated cache. The public helpers
 * go the other way: they check rules locally, call ServerMain or ServerPerson, and change the
 * cache only when that call returns true. The rest holds local rules for player names, rename and
 * alchemy costs, and a UDP log sender.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Net.Sockets;
using System.Text;

public static class MainModel
{
    /// <summary>
    /// Byte-backed result of the name checks; the declared order gives NO_ERROR the value 0 and the
    /// seven failure codes 1 through 7. ErrorsModel also forwards this type when the server rejects
    /// a name.
    /// </summary>
    public enum SetNameErrorCode : byte
    {
        NO_ERROR,
        TOO_SHORT,
        TOO_LONG,
        HAS_INCORRECT_CHAR,
        IS_ALREADY_TAKEN,
        IS_NO_HAVE_MONEY,
        IS_DEFAULT_NAME,
        PLAYER_NAME_NOT_DEFAULT,
    }

    /// <summary>
    /// Subscribes every server-message handler below; calling it more than once adds each handler
    /// again, so every message would be handled and re-raised once per call.
    /// </summary>
    public static void initListeners()
    {
        ServerEventManagerMain.onPrimaryViewerInfo += onPrimaryViewerInfo;
        ServerEventManagerMain.onPersonMarketIdentity += onPersonMarketIdentity;
        ServerEventManagerMain.onEnableGui += onEnableGui;
        ServerEventManagerMain.onBadHandshake += onBadHandshake;
        ServerEventManagerMain.onViewerMoney += onViewerMoney;
        ServerEventManagerMain.onViewerStones += onViewerStones;
        ServerEventManagerMain.onVip += onVip;
        ServerEventManagerMain.onViewerRate += onViewerRate;
        ServerEventManagerMain.onRateRankChanged += onRateRankChanged;
        ServerEventManagerMain.onViewerLevel += onViewerLevel;
        ServerEventManagerMain.onNewLevel += onNewLevel;
        ServerEventManagerMain.onTutorialTask += onTutorialTask;
        ServerEventManagerMain.onAlchemiesToday += onAlchemiesToday;
        ServerEventManagerMain.onPlayerName += onPlayerName;
        ServerEventManagerMain.onReconnectRequired += onReconnectRequired;
        ServerEventManagerMain.onAnotherPersonInfo += onAnotherPersonInfo;
        ServerEventManagerMain.onPersonNotFound += onPersonNotFound;
        ServerEventManagerMain.onPersonTicketsInfo += onPersonTicketsInfo;
    }

    static void onPersonMarketIdentity()
    {
        Dbg.logFormat("MainModel.onPersonMarketIdentity()");

        ClientEventManagerBase.invoke(ClientEventManagerMain.onPersonMarketIdentity, new object[] { });
    }

    static void onPersonTicketsInfo()
    {
        Dbg.logFormat("MainModel.onPersonTicketsInfo()");

        ClientEventManagerBase.invoke(ClientEventManagerMain.onPersonTicketsInfo, new object[] { });
    }

    static void onPersonNotFound(BigUid big_uid)
    {
        Dbg.logFormat("MainModel.onPersonNotFound( big_uid.uid {0} )", big_uid.uid);

        ClientEventManagerBase.invoke(ClientEventManagerMain.onPersonNotFound, new object[] { big_uid });
    }

    static void onAnotherPersonInfo(HumanPerson another_person)
    {
        Dbg.logFormat("MainModel.onAnotherPersonInfo( another_user.uid {0} )", another_person.uid.uid);

        ClientEventManagerBase.invoke(ClientEventManagerMain.onAnotherPersonInfo, new object[] { another_person });
    }

    static void onPlayerName(string player_name, ushort name_change_count)
    {
        // Writes the new name and change count into the cached viewer before raising the event, so
        // listeners and getReNameCrystalCost see the updated values.
        HumanPerson viewer = GlobalCache.p_viewer;

        viewer.name = player_name;
        viewer.name_change_count = name_change_count;

        ClientEventManagerBase.invoke(ClientEventManagerMain.onPlayerName, new object[] { player_name, name_change_count });
    }

    /// <summary>
    /// Gathers platform and device details, sends them to the server, records statistics, and only
    /// then raises onFullViewerInfo with the cached viewer.
    /// </summary>
    static void onPrimaryViewerInfo()
    {
        Dbg.log("MainModel.onPrimaryViewerInfo()", true);

        string internalRef = "";
        TrackerPlatformId pi = trackerPlatformId();
        TrackerCluster tc = trackerCluster();
        string platform_version = MyData.platform_version;
        string device_name = MyData.device_name;
        string device_advertising_id = MyData.device_advertising_id;
        string locale_country = "";
        string the_locale = MyData.the_locale;
        string email = MyData.email;

        ServerMain.sendBraredexRef(internalRef, pi, tc, platform_version, device_name, device_advertising_id, locale_country, the_locale, email);

        MyStatistics.trackEvent(StatisticsId.handshakeReceived);
        // A cached level of 1 or lower is counted as a new user; the handshake event is tracked in
        // every case.
        if (GlobalCache.p_viewer.level.level <= 1)
        {
            MyStatistics.trackEvent(StatisticsId.newUser);
        }

        ClientEventManagerBase.invoke(ClientEventManagerMain.onFullViewerInfo, GlobalCache.p_viewer);
    }

    /// <summary>
    /// Maps the Unity runtime platform to the tracker id; anything other than Android or iPhone
    /// player, such as the editor or a desktop build, yields TPI_UNKNOWN.
    /// </summary>
    static TrackerPlatformId trackerPlatformId()
    {
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                return TrackerPlatformId.TPI_ANDROID;

            case RuntimePlatform.IPhonePlayer:
                return TrackerPlatformId.TPI_IOS;

            default:
                return TrackerPlatformId.TPI_UNKNOWN;
        }
    }

    /// <summary>
    /// Returns TC_WEB whatever the platform.
    /// </summary>
    static TrackerCluster trackerCluster()
    {
        return TrackerCluster.TC_WEB;
    }

    static void onEnableGui()
    {
        Dbg.log("MainModel.onEnableGui()");

        ClientEventManagerBase.invoke(ClientEventManagerMain.onEnableGui, new object[] { });
    }

    static void onBadHandshake()
    {
        Dbg.log("MainModel.onBadHandshake()", true);

        ClientEventManagerBase.invoke(ClientEventManagerMain.onBadHandshake, new object[] { });
    }

    static void onViewerMoney()
    {
        ClientEventManagerBase.invoke(ClientEventManagerMain.onViewerMoney, GlobalCache.p_viewer.money);
    }

    static void onViewerStones()
    {
        ClientEventManagerBase.invoke(ClientEventManagerMain.onViewerStones, GlobalCache.p_viewer.stones_info);
    }

    static void onVip()
    {
        // change skill max_define points (minus or plus) 
        if (GlobalCache.p_viewer.updateMaxSkillPoints())
        {
            ClientEventManagerBase.invoke(ClientEventManagerMain.onMaxSkillPoints, new object[] { });
        }

        ClientEventManagerBase.invoke(ClientEventManagerMain.onVip, new object[] { });
    }

    static void onViewerRate()
    {
        ClientEventManagerBase.invoke(ClientEventManagerMain.onViewerRate, new object[] { });
    }

    static void onRateRankChanged(RankForRate old_rank, sbyte old_rank_lvl)
    {
        // The new rank is already in the cache and is read here only for logging; listeners
        // receive just the old rank and level to compare against the cache.
        RateRank new_rate_rank = GlobalCache.p_viewer.rate_info.rate_rank;

        Dbg.logFormat("MainModel.onRateRankChanged( old_rank {0}, old_rank_lvl {1}, new_rank {2}, new_rank_lvl {3} )",
            old_rank, old_rank_lvl, new_rate_rank.rank, new_rate_rank.rank_lvl);

        ClientEventManagerBase.invoke(ClientEventManagerMain.onRateRankChanged, new object[] { old_rank, old_rank_lvl });
    }

    static void onViewerLevel()
    {
        ClientEventManagerBase.invoke(ClientEventManagerMain.onViewerLevel, new object[] { });
    }

    static void onNewLevel(short gold_bonus, short crystal_bonus)
    {
        // Tracks the level as read from the cache at this point, then adds the bonuses to the
        // cached gold and crystal before raising the event, so listeners see totals that include
        // them, e.g. 1000 gold plus a bonus of 50 becomes 1050.
        MyStatistics.trackEvent(StatisticsId.newLevel, GlobalCache.p_viewer.level.level.ToString());

        GlobalCache.p_viewer.money.gold_money += gold_bonus;
        GlobalCache.p_viewer.money.crystal_money += crystal_bonus;

        ClientEventManagerBase.invoke(ClientEventManagerMain.onNewLevel, new object[] { GlobalCache.p_viewer.level, gold_bonus, crystal_bonus });
    }

    static void onTutorialTask(TutorialTask tutorial_task)
    {
        MyStatistics.trackEvent(StatisticsId.tutorialTask, ((ushort)tutorial_task).ToString());

        ClientEventManagerBase.invoke(ClientEventManagerMain.onTutorialTask, new object[] { tutorial_task });
    }

    static void onAlchemiesToday(byte alchemies_today)
    {
        // Replaces the local count with the server's value; crystalMoneyForAlchemy and
        // goldMoneyByAlchemy compute their amounts from it.
        GlobalCache.p_viewer.alchemies_today = alchemies_today;

        ClientEventManagerBase.invoke(ClientEventManagerMain.onAlchemiesToday, new object[] { alchemies_today });
    }

    static void onReconnectRequired()
    {
        Dbg.log("MainModel.onReconnectRequired()", true);

        ClientEventManagerBase.invoke(ClientEventManagerMain.onReconnectRequired, new object[] { });
    }

    /// <summary>
    /// Tasks listed in isServerTask are refused with false and no request. Any other task is sent
    /// repeatedly until ServerMain.changeTutorialTask returns true, so that branch returns only
    /// true and keeps the caller waiting until then.
    /// </summary>
    public static bool changeTutorialTask(TutorialTask tutorial_task)
    {
        if (isServerTask(tutorial_task))
        {
            return false;
        }
        else
        {
            bool result = false;

            do
            {
                result = ServerMain.changeTutorialTask(tutorial_task);
            }
            while (result != true);

            return result;
        }
    }

    /// <summary>
    /// Lists the tutorial tasks that make changeTutorialTask return false without a request; every
    /// other TutorialTask value falls through to false here.
    /// </summary>
    static bool isServerTask(TutorialTask tutorial_task)
    {
        switch (tutorial_task)
        {
            case TutorialTask.TT_MISSION_5_FINISHED:

            case TutorialTask.TT_GET_PRIZE_MISSION_9:
            case TutorialTask.TT_ENTER_MISSION_11:

            case TutorialTask.TT_SKELETON_CALLED:
            case TutorialTask.TT_SKELETON_MOVED:
            case TutorialTask.TT_GIRL_TALK_3:
            case TutorialTask.TT_ITEM_1_BOUGHT:
            case TutorialTask.TT_GIRL_TALK_4:
            case TutorialTask.TT_SKILL_LEVEL_IS_UP:
            case TutorialTask.TT_GIRL_TALK_5:
            case TutorialTask.TT_ITEM_RING_MOVED:
            case TutorialTask.TT_GIRL_TALK_6:
            case TutorialTask.TT_RUNE_2_IS_PUT_ON:
            case TutorialTask.TT_GIRL_TALK_7:
            case TutorialTask.TT_STONE_BOUGHT:
            case TutorialTask.TT_INC_ITEM_LVL_DONE:
            case TutorialTask.TT_GIRL_TALK_8:
            case TutorialTask.TT_ARENA_1X1_DONE:
            case TutorialTask.TT_GIRL_TALK_COMPLEX_ITEM:
            case TutorialTask.TT_ITEM_2_BOUGHT:
            case TutorialTask.TT_COMPLEX_ITEM_BOUGHT:
            case TutorialTask.TT_GIRL_TALK_CHEST_PRIZE:
            case TutorialTask.TT_CHEST_PRIZE_O_OPENED:
            case TutorialTask.TT_CHEST_PRIZE_1_OPENED:
            case TutorialTask.TT_CHEST_HERO_MOVED:
            case TutorialTask.TT_GIRL_TALK_ARENA_OFFLINE:
            case TutorialTask.TT_GIRL_TALK_BOSSES:
            case TutorialTask.TT_BOSSES_DONE:
            case TutorialTask.TT_GIRL_TALK_CRUSADE:
            case TutorialTask.TT_CRUSADE_DONE:
            case TutorialTask.TT_LIFESTEALER_GIRL_CALLED:
            case TutorialTask.TT_LIFESTEALER_GIRL_MOVED:

            case TutorialTask.TT_MISSION_2_FINISHED:
            case TutorialTask.TT_WINS_COUNT_AWARD_GOT:
            case TutorialTask.TT_MISSION_4_FINISHED:
            case TutorialTask.TT_RUNE_1_IS_PUT_ON:
            case TutorialTask.TT_TUTORIAL_BATTLE_FINISHED:
            case TutorialTask.TT_MISSION_1_FINISHED:
            case TutorialTask.TT_MISSION_3_FINISHED:
            case TutorialTask.TT_LINA_MOVED:
                return true;
        }

        return false;
    }

    public static bool isViewer(PersonBase ps)
    {
        return isViewerUid(ps.uid);
    }

    /// <summary>
    /// Compares only the uid field of each BigUid, so values whose other contents differ still
    /// count as the viewer when uid matches.
    /// </summary>
    public static bool isViewerUid(BigUid uid)
    {
        return (uid.uid == GlobalCache.p_viewer.uid.uid);
    }

    /// <summary>
    /// Created lazily by sendLog and reset to null after any send failure, so the next call builds
    /// a fresh client.
    /// </summary>
    static UdpClient udpClient = null;

    /// <summary>
    /// Crystal amount from today's count n: up to 20 it is 20 + 10 * (n / 2) with integer division,
    /// so n = 5 gives 40 and n = 20 gives 120; above 20 it is 20 + 10 * (n - 10), so n = 21 gives
    /// 130.
    /// </summary>
    public static int crystalMoneyForAlchemy()
    {
        byte alchemies_today = GlobalCache.p_viewer.alchemies_today;

        if (alchemies_today > 20)
        {
            return (20 + (10 * (alchemies_today - 10)));
        }
        else
        {
            return (20 + (10 * (alchemies_today / 2)));
        }
    }

    /// <summary>
    /// Grows by 50 per alchemy already done today: n = 0 gives 800, n = 4 gives 1000.
    /// </summary>
    public static int goldMoneyByAlchemy()
    {
        byte alchemies_today = GlobalCache.p_viewer.alchemies_today;

        return (800 + (50 * alchemies_today));
    }

    public static bool alchemy()
    {
        // The local count rises only when the server call succeeds, keeping both amount helpers in
        // step until the next onAlchemiesToday overwrites it.
        bool isOk = ServerPerson.alchemy();

        if (isOk == true)
        {
            GlobalCache.p_viewer.alchemies_today++;
        }
        
        return isOk;
    }

    /// <summary>
    /// For the viewer the name comes from GlobalCache.viewerName rather than from the passed
    /// object.
    /// </summary>
    public static string getPersonName(HumanPerson hp)
    {
        if (isViewer(hp))
        {
            return GlobalCache.viewerName();
        }
        else
        {
            return hp.humanName();
        }
    }

    /// <summary>
    /// All three checks must pass in order: the level check with 3, the tutorial flag isTaskNoTask,
    /// then canSetViewerNickName; the first failing one returns false.
    /// </summary>
    public static bool canChangeViewerNickName()
    {
        HumanPerson hp = GlobalCache.p_viewer;

        if (!hp.hasNeededLevel(3))
        {
            return false;
        }

        if (!hp.tutorial_info.isTaskNoTask)
        {
            return false;
        }

        if (!canSetViewerNickName())
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// True only when the cached name is null, empty, or exactly "Player" (case-sensitive).
    /// </summary>
    public static bool canSetViewerNickName()
    {
        HumanPerson hp = GlobalCache.p_viewer;

        if (string.IsNullOrEmpty(hp.name))
        {
            return true;
        }

        if (hp.name.Equals("Player"))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// This and renameViewerNick both call ServerMain.setPlayerName, differing only in the second
    /// argument (true here, false there); the cached name and onNameChanged change only when that
    /// call returns true.
    /// </summary>
    public static bool setViewerNickName(string name)
    {
        if (ServerMain.setPlayerName(name, true))
        {
            GlobalCache.p_viewer.name = name;
            ClientEventManagerBase.invoke(ClientEventManagerMain.onNameChanged, new object[] { });
            return true;
        }
        else
        {
            return false;
        }
    }

    public static bool hasMoneyForRenameViewerNick()
    {
        return GlobalCache.p_viewer.hasCrystalMoney(getReNameCrystalCost(), false);
    }

    public static bool renameViewerNick(string name)
    {
        bool res = ServerMain.setPlayerName(name, false);
        if (res)
        {
            GlobalCache.p_viewer.name = name;
            ClientEventManagerBase.invoke(ClientEventManagerMain.onNameChanged, new object[] { });
        }
        return res;
    }

    public static bool setSocialNetworkRated(SocialNetworkType social_network_type)
    {
        return ServerMain.setSocialNetworkRated(social_network_type);
    }

    /// <summary>
    /// Cost by past renames n: 0 costs 10, 1 costs 100, and from 2 on 100 + (n - 1) * 100, i.e. n *
    /// 100, so n = 3 costs 300; the cap of 1000 is reached at n = 10, and n = 12 would give 1200
    /// before the cap.
    /// </summary>
    public static int getReNameCrystalCost()
    {
        ushort name_change_count = GlobalCache.p_viewer.name_change_count;

        if (name_change_count == 0)
        {
            return 10;
        }
        else
        {
            if (name_change_count == 1)
            {
                return 100;
            }
            else
            {
                int curCount = 100;
                curCount += (name_change_count - 1) * 100;

                if (curCount > 1000)
                {
                    return 1000;
                }
                else
                {
                    return curCount;
                }
            }
        }
    }

    /// <summary>
    /// Entry point for a first name choice; the extra check requires the cached viewer name to
    /// still be "Player".
    /// </summary>
    public static SetNameErrorCode canSetPlayerNameAndWhy(string name)
    {
        return canSetPlayerNameAndWhy(name, true);
    }

    /// <summary>
    /// Checks run in a fixed order and the first failure wins: length 4 to 15, then characters,
    /// then the default name, then optionally the cached name. So "a;b" reports TOO_SHORT, not
    /// HAS_INCORRECT_CHAR, and a null name throws on Length.
    /// </summary>
    private static SetNameErrorCode canSetPlayerNameAndWhy(string name, bool check_p_viewer_name)
    {
        if (name.Length < 4)
        {
            return SetNameErrorCode.TOO_SHORT;
        }

        if (name.Length > 15)
        {
            return SetNameErrorCode.TOO_LONG;
        }

        foreach (char ch in name)
        {
            if (!isAllowedCharInName(ch))
            {
                return SetNameErrorCode.HAS_INCORRECT_CHAR;
            }
        }

        if (name == "Player")
        {
            return SetNameErrorCode.IS_DEFAULT_NAME;
        }

        if (check_p_viewer_name)
        {
            if (GlobalCache.p_viewer.name != "Player")
            {
                return SetNameErrorCode.PLAYER_NAME_NOT_DEFAULT;
            }
        }

        return SetNameErrorCode.NO_ERROR;
    }

    /// <summary>
    /// Renames check money first and then reject the unchanged current name with IS_ALREADY_TAKEN,
    /// before the shared checks run without the cached-name rule.
    /// </summary>
    public static SetNameErrorCode canSetPlayerRenameAndWhy(string name)
    {
        if (!hasMoneyForRenameViewerNick())
        {
            return SetNameErrorCode.IS_NO_HAVE_MONEY;
        }

        if (name == GlobalCache.p_viewer.name)
        {
            return SetNameErrorCode.IS_ALREADY_TAKEN;
        }

        return canSetPlayerNameAndWhy(name, false);
    }

    /// <summary>
    /// Truncates to 15 characters first, then drops each disallowed character, so "ab;cd" becomes
    /// "abcd"; the result may fall below the 4-character minimum, even to empty, so it still needs
    /// canSetPlayerNameAndWhy.
    /// </summary>
    public static string normalizePlayerName(string name)
    {
        if (name.Length > 15)
        {
            name = name.Substring(0, 15);
        }

        string result = string.Empty;
        foreach (char ch in name)
        {
            if (isAllowedCharInName(ch))
            {
                result += ch.ToString();
            }
            else
            {
                result += string.Empty;
            }
        }

        return result;
    }

    /// <summary>
    /// Returns the first disallowed character, or 'x' when every character passes.
    /// </summary>
    public static char incorrectCharInName(string name)
    {
        foreach (char ch in name)
        {
            if (!isAllowedCharInName(ch))
            {
                return ch;
            }
        }

        return 'x';
    }

    /// <summary>
    /// Allows ASCII letters and digits plus the punctuation in the list below; everything else,
    /// including spaces, accented letters and ';', is rejected.
    /// </summary>
    static bool isAllowedCharInName(char ch)
    {
        switch (ch)
        {
            case ';':
                return false;
        }

        if (ch >= 'a' && ch <= 'z')
            return true;
        if (ch >= 'A' && ch <= 'Z')
            return true;
        if (ch >= '0' && ch <= '9')
            return true;

        List<char> chs = new List<char>(".*:-_|!?%=+");

        if (chs.Exists(x => x == ch)) 
        {
            return true;
        }

        return false;
    }

    public static bool timeInfoRequest()
    {
        Dbg.log("MainModel.timeInfoRequest()", true);

        return ServerMain.timeInfoRequest();
    }

    public static bool moneyInfoRequest()
    {
        return ServerMain.moneyInfoRequest();
    }

    /// <summary>
    /// A request for the viewer's own uid is answered locally by raising onAnotherPersonInfo with
    /// the cached viewer, so no server request is made and true is returned.
    /// </summary>
    public static bool getAnotherPersonInfo(BigUid uid)
    {
        if (GlobalCache.p_viewer.uid.uid == uid.uid)
        {
            onAnotherPersonInfo(GlobalCache.p_viewer);
            return true;
        }

        return ServerMain.getAnotherPersonInfo(uid);
    }

    public static bool getAnotherPersonInfo(ulong uid)
    {
        // Wraps a bare id as a BigUid with 0 as its second argument.
        return getAnotherPersonInfo(new BigUid(uid, 0));
    }

    /// <summary>
    /// Sends the text as one UTF-8 datagram to the logs address and port from ServerConst.
    /// </summary>
    public static bool sendLog(string log)
    {
        byte[] sendBytes = Encoding.UTF8.GetBytes(log);
        try
        {
            if (udpClient == null)
            {
                udpClient = new UdpClient(ServerConst.logsIP(), ServerConst.logsPort());
            }

            udpClient.Send(sendBytes, sendBytes.Length);
        }
        catch (Exception e)
        {
            Dbg.logFormatJustClient("ERROR: MainModel.sendLog() Exception: {0}", e);
            try
            {
                if (udpClient != null)
                {
                    udpClient.Close();
                }
            }
            catch (Exception) { }
            finally
            {
                udpClient = null;
            }
        }

        return true;
    }
}
