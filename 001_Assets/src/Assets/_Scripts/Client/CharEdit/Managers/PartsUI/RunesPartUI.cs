using UnityEngine;
using System.Collections.Generic;

// The runes tab of the hero: the rune slots of the hero's next color level, the button that raises the
// color level when all the runes are in and the button that inserts all the runes that can be.
public class RunesPartUI : MonoBehaviour
{
    List<RuneTouchUI>                        runes = new List<RuneTouchUI>();

    ButtonScript                             btn_color_up;
    ButtonScript                             btn_insert_all_runes;

    UnitHero                                 unit_hero;

    bool                                     was_awaked = false;

    RunesPartTutorial                        runes_part_tutorial;

    void Awake()
    {
        if (was_awaked)
            return;

        GetComponentsInChildren<RuneTouchUI>(true, runes);

        btn_color_up = transform.Find("ButtonColorUp").GetComponent<ButtonScript>();
        btn_insert_all_runes = transform.Find("ButtonInsertAllRunes").GetComponent<ButtonScript>();

        btn_color_up.action_click += onColorUp;
        btn_insert_all_runes.action_click += onInsertAllRunes;

        was_awaked = true;
    }

    public void setUnitHero(UnitHero unit_hero)
    {
        if (!was_awaked)
            Awake();

        this.unit_hero = unit_hero;

        drawRunes();

        UIEventManager.heroInfoSetUnitRunes();
    }

    void drawRunes()
    {
        for (int i = 0; i < runes.Count; i++)
        {
            runes[i].init(unit_hero, UnitsModel.getRuneItemIdByIdx(unit_hero, i), (byte)i);
        }

        btn_color_up.setInteractive(canColorLevelBeUp);
        btn_insert_all_runes.setInteractive(canInsertAllRunes);
    }

    void onColorUp()
    {
        if (UnitsModel.colorLevelUp(unit_hero))
            drawRunes();
    }

    void onInsertAllRunes()
    {
        if (UnitsModel.insertAllAvailableRunes(unit_hero))
            drawRunes();
    }

    //GET
    public bool canColorLevelBeUp
    {
        get
        {
            return UnitsModel.canColorLevelBeUp(unit_hero);
        }
    }

    public bool canInsertAllRunes
    {
        get
        {
            return UnitsModel.canRunesInsetCount(unit_hero) > 0;
        }
    }

    public ButtonScript getBtnColorUp
    {
        get
        {
            return btn_color_up;
        }
    }

    public ButtonScript getBtnInsertAllRunes
    {
        get
        {
            return btn_insert_all_runes;
        }
    }

    public List<RuneTouchUI> getRunes
    {
        get
        {
            return runes;
        }
    }

    //TUTORIAL
    public RunesPartTutorial tutorial()
    {
        if (runes_part_tutorial == null)
            runes_part_tutorial = gameObject.AddComponent<RunesPartTutorial>();

        return runes_part_tutorial;
    }

    public void removeTutorial()
    {
        if (runes_part_tutorial == null)
            return;

        runes_part_tutorial.enabled = false;

        Destroy(runes_part_tutorial);

        runes_part_tutorial = null;
    }
}
