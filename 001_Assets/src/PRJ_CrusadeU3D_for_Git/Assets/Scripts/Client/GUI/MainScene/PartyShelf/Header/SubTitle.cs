/*
 * Builds and lays out a row of toggle tabs across a sliced sprite, pairing each tab with an empty
 * content object under a "Content" sibling. initTabs creates the tabs, wires them to the
 * tk2dUIToggleButtonGroup on this object, then calls resizeTabs to size and place them evenly.
 * onChange shows the selected content, copies the tab caption to an optional title and forwards
 * the index by SendMessage. destroyTabs removes the objects in both lists so initTabs can rebuild
 * them. tab_present and content_present share indexes, one entry per tab.
 */
using UnityEngine;
using System.Collections.Generic;

public class SubTitle : MonoBehaviour {
    private tk2dUIToggleButtonGroup subtitle_toggle_group;
    private tk2dSlicedSprite spr_subtitle_group;
    public GameObject sendMessageTarget = null;

    /// <summary>
    /// Serialized but hidden in the inspector; initTabs and resizeTabs write it.
    /// </summary>
    [HideInInspector]
    [SerializeField]
    public int tab_count = 2;
    [HideInInspector]
    [SerializeField]
    public float tab_size_width = 160f;
    [HideInInspector]
    [SerializeField]
    public float tab_offset = 10f;

    public GameObject tab_prefab = null;
    public GameObject dlg_content = null;
    public tk2dTextMesh txt_content_title = null;

    private Vector2 subtitle_size;

    public List<GameObject> tab_present;
    private List<tk2dTextMesh> tab_name;
    public List<GameObject> content_present;
    /// <summary>
    /// When false, onChange leaves the active state of the content objects alone.
    /// </summary>
    public bool deactivate_content = true;

    /// <summary>
    /// The target receives "onChange" with the selected index through SendMessage.
    /// </summary>
    public void addOnChangeListener(GameObject go) {
        this.sendMessageTarget = go;
    }

    private void Awake() {
        findInAwake();
    }

    /// <summary>
    /// Also called from initTabs, so setup works before Awake has run. When the sprite is already
    /// set, its size is cached here, though resizeTabs reads it again.
    /// </summary>
    private void findInAwake() {
        if (!spr_subtitle_group) {
            spr_subtitle_group = this.gameObject.GetComponent<tk2dSlicedSprite>();
        } else {
            subtitle_size = spr_subtitle_group.dimensions;
        }
        if (!subtitle_toggle_group) {
            subtitle_toggle_group = this.gameObject.GetComponent<tk2dUIToggleButtonGroup>();
        }
        if (!dlg_content) {
            dlg_content = transform.parent.Find("Content").gameObject;
        }
    }

    /// <summary>
    /// The text meshes are collected once from each tab's TabUI; names needs at least one entry per
    /// tab, matched by index.
    /// </summary>
    public void renameTabs(List<string> names) {
        if (tab_name == null) {
            tab_name = new List<tk2dTextMesh>();
            for (int i = 0; i < tab_present.Count; i++) {
                TabUI tab_ui = tab_present[i].GetComponent<TabUI>();
                tab_name.Add(tab_ui.txt_value);
            }
        }
        for (int i = 0; i < tab_name.Count; i++) {
            tab_name[i].text = names[i];
        }
    }

    /// <summary>
    /// Needs content_present and tab_present to hold an entry at SelectedIndex.
    /// </summary>
    public void onChange(tk2dUIToggleButtonGroup bg) {
        if (deactivate_content) {
            for (int i = 0; i < content_present.Count; i++) {
                content_present[i].SetActive(false);
            }
            content_present[bg.SelectedIndex].SetActive(true);
        }
        if (txt_content_title) {
            txt_content_title.text = tab_present[bg.SelectedIndex].GetComponent<tk2dUIToggleControl>().descriptionTextMesh.text;
        }
        if (sendMessageTarget != null) {
            sendMessageTarget.SendMessage("onChange", bg.SelectedIndex);
        }
    }

    public void initTabs(int _tab_count) {
        findInAwake();
        tab_count = _tab_count;
        // The lists are replaced, not cleared, so call destroyTabs first to remove earlier tab
        // objects.
        tab_present = new List<GameObject>(tab_count);
        content_present = new List<GameObject>(tab_count);
        var toggleBtn = new tk2dUIToggleButton[tab_count];
        for (int i = 0; i < tab_count; i++) {
            GameObject tab_go = GameObject.Instantiate(tab_prefab) as GameObject;
            tab_go.transform.SetParent(transform, false);
            // For example, a prefab named "Tab" gives "Tab0" and "Tab1".
            tab_go.name = string.Format(tab_prefab.name + "{0}", i);
           
            tk2dTextMesh tk_tm = tab_go.GetComponentInChildren<tk2dTextMesh>();
            // Placeholder caption until renameTabs sets the real names.
            tk_tm.text = string.Format("Tab_{0}", i);
            tk2dUIToggleButton toggle_but = tab_go.GetComponent<tk2dUIToggleButton>();
            tk2dUIToggleControl toggle_cont = tab_go.GetComponent<tk2dUIToggleControl>();
            // Toggles report to the group, which owns the selection; ToggleBtns is set after the
            // loop with every tab.
            toggle_cont.SendMessageTarget = subtitle_toggle_group.gameObject;
            toggle_cont.SendMessageOnToggleMethodName = "ButtonToggle";
            toggle_cont.IsInToggleGroup = true;
            toggleBtn[i] = toggle_but;

            GameObject dlg_content_go = new GameObject(string.Format("Content_{0}", i));
            dlg_content_go.transform.SetParent(dlg_content.transform, false);

            tab_present.Add(tab_go);
            content_present.Add(dlg_content_go);
        }
        subtitle_toggle_group.ToggleBtns = toggleBtn;

        resizeTabs();
    }

    public void resizeTabs() {
        if (!spr_subtitle_group) {
            spr_subtitle_group = this.gameObject.GetComponent<tk2dSlicedSprite>();
        }
        subtitle_size = spr_subtitle_group.dimensions;

        // Splits the width into equal tabs with tab_offset gaps at both ends and between them:
        // width 500, offset 10 and 2 tabs give (500 - 30) / 2 = 235.
        tab_size_width = (subtitle_size.x - (tab_offset * (tab_count + 1))) / tab_count;
        int selected_i = 0;
        // Outside play mode the group is not touched, so the layout can run from the editor.
        if (Application.isPlaying) {
            selected_i = subtitle_toggle_group.SelectedIndex;
            // Set to -1 and restored below, so the restore is a real change of index after the
            // tabs are resized.
            subtitle_toggle_group.SelectedIndex = -1;
        }
        for (int i = 0; i < tab_present.Count; i++) {
            GameObject tab_go = tab_present[i];
            InsideAnchor inside = tab_go.GetComponent<InsideAnchor>();
            tk2dSlicedSprite ss = tab_go.GetComponentInChildren<tk2dSlicedSprite>();
            tk2dUILayout layout = tab_go.GetComponent<tk2dUILayout>();
            BoxCollider col = tab_go.GetComponent<BoxCollider>();

            ss.dimensions = new Vector2(tab_size_width, subtitle_size.y);
            inside.parent_spr = spr_subtitle_group;
            // Continuing the example, the tabs start at x 10 and 255.
            inside.xyz_offset.x = tab_offset + ((tab_size_width + tab_offset) * i);

            // Layout bounds and collider match the sprite, which extends right and down from its
            // anchor, hence the centre at half width and negative half height.
            layout.bMin = new Vector2(ss.dimensions.x, 0);
            layout.bMax = new Vector2(0, -ss.dimensions.y);
            col.size = new Vector3(ss.dimensions.x, ss.dimensions.y, col.size.z);
            col.center = new Vector3(ss.dimensions.x/2, ss.dimensions.y / -2, col.size.z);
        }
        if (Application.isPlaying) {
            subtitle_toggle_group.SelectedIndex = selected_i;
        }
    }

    /// <summary>
    /// DestroyImmediate also works outside play mode.
    /// </summary>
    public void destroyTabs() {
        for (int i = 0; i < content_present.Count; i++) {
            DestroyImmediate(content_present[i]);
        }
        for (int i = 0; i < tab_present.Count; i++) {
            DestroyImmediate(tab_present[i]);
        }
        tab_present.Clear();
        content_present.Clear();
    }
}
