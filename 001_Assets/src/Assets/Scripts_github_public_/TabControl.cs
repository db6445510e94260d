/*
 * Treats the `StateButton` children of this object as tabs. It collects them lazily and subscribes
 * to their clicks, reporting a clicked tab by its index, while `setSelectedTab` and
 * `setTabHaveNewContent` drive their selection and sign icons. Indices follow the order of
 * `GetComponentsInChildren(true)`, which includes inactive buttons.
 */
using System;
using UnityEngine;


public class TabControl : MonoBehaviour
{
    public event Action<int> onTabButtonClicked = (int a) => { };

    StateButton[] tab_buttons;

    public int curTab
    {
        get
        {
            for (int i = 0; i < tab_buttons.Length; i++)
            {
                if (tab_buttons[i].selected)
                {
                    return i;
                }
            }

            // With no button selected this returns `Length` (for example 3 with three tabs), not
            // -1.
            return tab_buttons.Length;
        }
    }

    void Awake()
    {
        init();
    }

    void tabButtonClickHandler(StateButton state_button)
    {
        init();

        int button_idx = Array.IndexOf(tab_buttons, state_button);

        // Selection is not changed here; a listener has to call `setSelectedTab`.
        onTabButtonClicked(button_idx);
    }

    public void setSelectedTab(int tab_idx)
    {
        init();
        for (int i = 0; i < tab_buttons.Length; i++)
        {
            tab_buttons[i].selected = i == tab_idx;
        }
    }

    public void setTabHaveNewContent(int tab_idx, bool enable)
    {
        init();
        if (tab_idx >= tab_buttons.Length)
        {
            Dbg.logErr("TabControl.setTabHaveNewContent( tab_idx {0}, enable {1} )   tab_idx >= tab_buttons.Length", tab_idx, enable);
            return;
        }
        tab_buttons[tab_idx].setSignState(enable);
    }

    private void init()
    {
        // Runs once; every entry point calls it because another script may reach this one before
        // its `Awake`.
        if (tab_buttons != null)
            return;

        tab_buttons = GetComponentsInChildren<StateButton>(true);

        foreach (var tb in tab_buttons)
        {
            tb.onActionClick += tabButtonClickHandler;
        }
    }
}
