/*
 * A two-state tab button: `selected` is stored as which of two child objects is active, and a
 * `tk2dUIItem` click is forwarded through `onActionClick` with the button itself as the argument.
 */
using System;
using UnityEngine;

public class StateButton : MonoBehaviour
{
    public GameObject selected_state;
    public GameObject unselected_state;
    public SignIconUI sign_icon;

    /// <summary>
    /// The empty default handler lets `onClick` invoke the event without a null check.
    /// </summary>
    public event Action<StateButton> onActionClick = (StateButton a) => { };

    public bool selected
    {
        get
        {
            return selected_state.activeSelf;
        }
        set
        {
            selected_state.SetActive(value);
            unselected_state.SetActive(!value);
        }
    }

    public void setSignState(bool enable)
    {
        if (sign_icon)
            sign_icon.initSignIcon(enable);
    }

    void Awake()
    {
        tk2dUIItem item = GetComponent<tk2dUIItem>();
        item.OnClick += onClick;
    }

    void onClick()
    {
        onActionClick(this);
    }
}
