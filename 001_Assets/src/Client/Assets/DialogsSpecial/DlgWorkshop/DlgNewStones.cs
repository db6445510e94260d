/*
 * Shows a dialog announcing new stones, with or without one stone's icon, whose OK button closes
 * every dialog and moves to the workshop scene. Awake looks up the child objects and hooks the
 * button. One of the init overloads then picks the layout, spreading the two text lines apart when
 * the icon is shown and drawing them closer when it is hidden. The texts come from the language
 * strings in onChangeLanguage.
 */
using UnityEngine;

public class DlgNewStones : DlgBase
{

    private StoneItemUI         stone_item_ui;
    private GameObject          go_stone_content;
    private tk2dTextMesh        tm_upper;
    private tk2dTextMesh        tm_down;

    /// <summary>
    /// Vertical text positions: x and z are the upper and lower lines with the icon shown, y and w
    /// the same lines without it.
    /// </summary>
    private Vector4 pos_text = new Vector4(110f, 50f, -95f, -25f);

    //==============

    protected override void Awake()
    {
        stone_item_ui = GetComponentInChildren<StoneItemUI>();  
        go_stone_content = transform.Find("ContentDlg/StoneContent").gameObject;
        tm_upper = transform.Find("ContentDlg/UpperTextMesh").GetComponent<tk2dTextMesh>();
        tm_down = transform.Find("ContentDlg/DownTextMesh").GetComponent<tk2dTextMesh>();

        btn_ok.action_click += onGoToWorkShop;

        base.Awake();
    }

    public void init()
    {
        go_stone_content.SetActive(false);      
        tm_upper.transform.localPosition = new Vector3(0f, pos_text.y, 0f);
        tm_down.transform.localPosition = new Vector3(0f, pos_text.w, 0f);
    }

    public void init(StoneType stone_type)
    {
        if (stone_type == StoneType.STONE_TYPE_UNKNOWN) {
            init();
            return;
        }
        go_stone_content.SetActive(true);
        stone_item_ui.selectIcon(stone_type);
        tm_upper.transform.localPosition = new Vector3(0f, pos_text.x, 0f);
        tm_down.transform.localPosition = new Vector3(0f, pos_text.z, 0f);
    }

    private void onGoToWorkShop()
    {
        Managers.dlgManager().CloseAllDlg();
        Managers.scnManager().setViewScene(SceneLocationId.LOC_WORKSHOP, SceneLocationId.LOC_MAINMENU);
    }

    protected override void onChangeLanguage()
    {
        setTitle(DialogsS.DLG_NEW_STONES_TITLE);
        btn_ok.setName(DialogsS.DLG_NEW_STONES_BTN_GO_TO_WORK_SHOP);
        tm_upper.text = DialogsS.DLG_NEW_STONES_UPPER_TEXT;
        tm_down.text = DialogsS.DLG_NEW_STONES_DOWN_TEXT;
    }
}
