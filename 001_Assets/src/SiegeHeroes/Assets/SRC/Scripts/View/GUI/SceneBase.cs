/*
 * Wires a scene's close button to go back to the previous location, finding the button by child
 * name when it is not assigned. The binding happens in Awake and only while default_btn is true.
 * returnToCustomScene is a separate public entry point that uses the inspector-chosen location.
 */
using UnityEngine;

public class SceneBase : MonoBehaviour
{
	public GameObject			btn_close;
    private ButtonScript		btn_base;

	public bool default_btn = true;
	public SceneLocationId custom_return_location = SceneLocationId.LOC_MAINMAP;

	/// <summary>
	/// With default_btn off, no close button is looked up or bound.
	/// </summary>
	void Awake()
	{
		if (default_btn)
		{
			if (!btn_close)
			{ 
				// Only a direct child named ButtonClose is found.
				Transform close_transform = transform.Find("ButtonClose");
				if (close_transform)
				{
					btn_close = close_transform.gameObject;
				}
			}

			if (btn_close)
			{ 
				// The getter returns null when btn_close has no ButtonScript component, and in
				// that case this line throws.
				getButtonScript.action_click += returnToPrevScene;
			}
			else
			{
				Dbg.logErr("SceneBase.Awake(), no close_btn in scene");
			}
		}
	}

	private void returnToPrevScene()
	{
        // return to menu
        Managers.scnManager().returnToPrevLocation(false, SceneLocationId.LOC_MAINMENU);
	}

    public void returnToCustomScene()
	{
        Managers.scnManager().returnToPrevLocation(true, custom_return_location);
	}

    /// <summary>
    /// Fetches the ButtonScript once and caches it. A missing btn_close gives null.
    /// </summary>
    public ButtonScript getButtonScript
    {
        get 
        {
            if (btn_close == null)
            {
                return null;
            }
            if (btn_base == null)
            {
                btn_base = btn_close.GetComponent<ButtonScript>();
            }
            return btn_base;
        }
    }
}
