/*
 * Holds an in-memory offset that viewerId combines with LocalSave.originalViewerId through
 * CommonFuncs.ulongPlusInt. init must run first: it loads the saved offset once and subscribes to
 * new-id events. The step methods change only the in-memory value until applyNow or
 * applyWithoutReconnect write it to LocalSave.
 */
using UnityEngine;

public class ChangeViewerId
{
    private static bool is_init = false;
    private static int shift_viewer_id = 0;

    public static void init()
    {
        // The guard stops the handler from being added a second time, which would make
        // onNewViewerId run twice per event.
        if (is_init)
        {
            return;
        }

        shift_viewer_id = LocalSave.shiftViewerId;
        ClientEventManagerMain.onNewViewerId += onNewViewerId;
    
        is_init = true;
    }

    private static void onNewViewerId(ulong new_uid)
    {
        Dbg.logFormat("onNewViewerId( new_uid {0} )    LocalSave.originalViewerId {1}", new_uid, LocalSave.originalViewerId);

        // A different id replaces the saved original and zeroes the saved offset; the same id
        // leaves both unchanged.
        if (LocalSave.originalViewerId != new_uid)
        {
            resetLocalSaveViewerId(new_uid);
        }
    }

    public static ulong viewerId
    {
        get
        {
            return CommonFuncs.ulongPlusInt(LocalSave.originalViewerId, shift_viewer_id);
        }
    }

    public static void plusPlusViewerId()
    {
        shift_viewer_id++;
    }

    public static void minusMinusViewerId()
    {
        shift_viewer_id--;
    }

    public static void applyNow()
    {
        LocalSave.shiftViewerId = shift_viewer_id;
        GlobalCache.viewer_id = new BigUid(LocalSave.viewerId, 0);
        NetworkErrorProcessor.doFullReconnect();
    }

    public static void applyWithoutReconnect()
    {
        LocalSave.shiftViewerId = shift_viewer_id;
    }

    private static void resetLocalSaveViewerId(ulong original_viewer_id)
    {
        Dbg.logFormat("resetLocalSaveViewerId( {0} )", original_viewer_id);

        LocalSave.originalViewerId = original_viewer_id;
        LocalSave.shiftViewerId = 0;
        LocalSave.forceSave();
    }
}
