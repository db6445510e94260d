/*
 * Holds a green send-logs button that starts hidden; setButtonVisible keeps the button and this
 * object's BoxCollider in opposite states, so the collider is active exactly while the button is
 * hidden. Every enable resets the click counter and hides the button again.
 */
using UnityEngine;

public class BtnSendAllLogsUI : MonoBehaviour {

    ButtonScript btn_send_logs;
    BoxCollider empty_collider;

    const int EMPTY_COLLIDER_CLICKS_TO_SHOW_BTN = 10;
    int empty_collider_clicks;

    void Awake()
    {
        btn_send_logs = transform.Find("ButtonBase02Green").GetComponent<ButtonScript>();
        empty_collider = GetComponent<BoxCollider>();

        btn_send_logs.action_click += onButtonSendAllLogs;

        setButtonVisible(false);
        // The label is a fixed string and is not updated on language change.
        btn_send_logs.setName("send log");
    }

    void OnEnable()
    {
        empty_collider_clicks = 0;
        setButtonVisible(false);
    }

    void OnDown()
    {
    }

    void onButtonSendAllLogs()
    {
        Dbg.log("BtnSendAllLogsUI.onButtonSendAllLogs()");
        setButtonVisible(false);
        Dbg.logErr("BtnSendAllLogsUI.onButtonSendAllLogs()  requires uncomment next line!");
    }

    void setButtonVisible(bool visible)
    {
        btn_send_logs.gameObject.SetActive(visible);
        empty_collider.enabled = !visible;
    }
}
