/*
 * Row in the list of players who beat the viewer in the offline arena. init shows the player's
 * name scaled to one line, their from_place value and the time passed since the battle ended;
 * tapping the row requests that player's profile. Labels are relocalized on language change until
 * the row is destroyed.
 */
using UnityEngine;

public class WonYouOneUI : MonoBehaviour
{
    tk2dTextMesh        tm_name;
    tk2dTextMesh        tm_name_val;
    tk2dTextMesh        tm_place;
    tk2dTextMesh        tm_place_val;
    tk2dTextMesh        tm_time;
    tk2dTextMesh        tm_time_val;

    WonYouOne           won_you_one;

    void Awake()
    {
        this.tm_name = this.transform.Find("NameCont/Name").GetComponent<tk2dTextMesh>();
        this.tm_name_val = this.transform.Find("NameCont/NameVal").GetComponent<tk2dTextMesh>();
        this.tm_place = this.transform.Find("PlaceCont/Place").GetComponent<tk2dTextMesh>();
        this.tm_place_val = this.transform.Find("PlaceCont/PlaceVal").GetComponent<tk2dTextMesh>();
        this.tm_time = this.transform.Find("TimeCont/Time").GetComponent<tk2dTextMesh>();
        this.tm_time_val = this.transform.Find("TimeCont/TimeVal").GetComponent<tk2dTextMesh>();

        this.GetComponent<tk2dUIItem>().OnClick += this.viewPersonInfo;

        SkyViewEventManager.onChangeLanguage += this.onChangeLanguage;
        this.onChangeLanguage();
    }

    void OnDestroy()
    {
        SkyViewEventManager.onChangeLanguage -= this.onChangeLanguage;
    }

    public void init(WonYouOne won_you_one)
    {
        this.won_you_one = won_you_one;
        tk2dTextMeshExpands.scaledOneLineText(this.tm_name_val, won_you_one.name);
        this.tm_place_val.text = won_you_one.from_place.ToString();
        // Elapsed time is MyTime.curTime minus battle_end_time, formatted as deciseconds; a
        // difference of 600 means 60 seconds. It is computed only here, so it doesn't advance
        // while the row stays open.
        this.tm_time_val.text = TimeStringFormatFactory.timeFromDeciseconds(MyTime.curTime - won_you_one.battle_end_time);
    }

    void viewPersonInfo()
    {
        // Taps before init do nothing.
        if (this.won_you_one == null)
            return;
        
        MainModel.getAnotherPersonInfo(this.won_you_one.uid.uid);
    }

    void onChangeLanguage()
    {
        this.tm_name.text = ArenaS.NAME;
        this.tm_place.text = ArenaS.PLACE;
        this.tm_time.text = ArenaS.PASS_TIME;
    }
}
