/*
 * Server section of settings: shows the current server name and offers buttons to choose a server
 * and, for developers or testers only, a testing mode. Button captions follow the language event,
 * while the server name line is rebuilt on each enable.
 */
using UnityEngine;


public class SettingServerUI : MonoBehaviour {

    ButtonScript bs_select_mode;
    ButtonScript bs_select_server;
    tk2dTextMesh tm_server_name;

    void Awake()
    {
        bs_select_mode = transform.Find("SelectMode").GetComponent<ButtonScript>();
        bs_select_server = transform.Find("SelectServer").GetComponent<ButtonScript>();
        bs_select_mode.action_click += onClickSelectMode;
        bs_select_server.action_click += onClickSelectServer;

        tm_server_name = transform.Find("ServerName").GetComponent<tk2dTextMesh>();

        SkyViewEventManager.onChangeLanguage += onChangeLanguage;
        onChangeLanguage();
    }

    void OnEnable()
    {
        // The mode button is visible only when MyTesting reports a developer or tester.
        bs_select_mode.gameObject.SetActive(MyTesting.amIDev() || MyTesting.amITester());
        // Writes a label and the current server's name into one text mesh, with the name in
        // yellow.
        tk2dTextMeshExpands.textWith2Colors(tm_server_name, SettingsS.DLG_CHOOSE_SERVER_S_NAME, TextGradient.YELLOW, ServerConnector.currentServerInfo.server_name);
    }

    void OnDestroy()
    {
        SkyViewEventManager.onChangeLanguage -= onChangeLanguage;
    }

    void onChangeLanguage()
    {
        bs_select_mode.setName(SettingsS.DLG_SETTING_BTN_CHOOSE_MODE);
        bs_select_server.setName(SettingsS.DLG_CHOOSE_SERVER_BTN_NAME);
    }

    void onClickSelectMode()
    {
        Managers.dlgManager().addDlgChooseTestingMode();
    }

    void onClickSelectServer()
    {
        // Selecting a server only starts ServerChooser.getServerInfos; nothing here waits for its
        // result.
        ServerChooser.getServerInfos();
    }
}
