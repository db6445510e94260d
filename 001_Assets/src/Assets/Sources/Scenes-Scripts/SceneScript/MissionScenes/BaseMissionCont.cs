/*
 * Base for a mission scene's UI controller. Awake finds the exit button and the map-name text,
 * subscribes to language changes and refreshes once straight away. The exit target and the return
 * location are left to virtual methods that subclasses override.
 */
using UnityEngine;

public abstract class BaseMissionContUI : MonoBehaviour 
{
    protected ButtonScenePassingUI bs_exit;
    protected tk2dTextMesh tm_map_name;
    protected SceneBase scene_base;
    private ButtonScript btn_base;

    protected virtual void Awake()
    {
        scene_base = GetComponent<SceneBase>();
        bs_exit = GetComponentInChildren<ButtonScenePassingUI>();
        tm_map_name = transform.Find("MapName/TextName").GetComponent<tk2dTextMesh>();
        SkyViewEventManager.onChangeLanguage += onChangeLanguage;
        // This virtual call reaches a subclass override before the subclass's own Awake body
        // continues, so overrides must work with only these fields set.
        onChangeLanguage();
    }

    protected virtual void OnDestroy()
    {
        SkyViewEventManager.onChangeLanguage -= onChangeLanguage;
    }

    protected virtual void onChangeLanguage()
    {
        setBsExit();
    }

    protected virtual void setBsExit()
    {
        bs_exit.initBtn(BaseS.MAIN_MENU, IconBtnsName.BACK);
    }

    protected virtual void setReturnLocation()
    {
        scene_base.custom_return_location = SceneLocationId.LOC_MAINMENU;
    }

    /// <summary>
    /// Caches the ButtonScript from the exit button on first read.
    /// </summary>
    public ButtonScript getButtonScript
    {
        get
        {
            if (null == btn_base)
            {
                btn_base = bs_exit.GetComponent<ButtonScript>();
            }

            return btn_base;
        }
    }
}
