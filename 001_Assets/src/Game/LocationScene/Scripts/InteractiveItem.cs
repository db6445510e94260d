/*
 * Picks a click reaction from the battle location when the object wakes. On green locations it
 * plays a bird sound. On dungeon locations it plays a sound and flips the active state of the
 * object's children. Clicks come through Unity's OnMouseDown, which needs a collider on the
 * object.
 */
using UnityEngine;

public class LocationInteractiveItem : MonoBehaviour
{
    private SoundUIId item_sound_id;
    private bool is_set_active_obj = false;

    private void Awake()
    {
        setInteractiveItem();
    }

    //Тестовый код для проигрывания анимаций и звуков по клику на объект
    private void OnMouseDown()
    {
        interactiveItemDown();
    }

    private void setInteractiveItem()
    {
        // The location is read once in Awake; later location changes do not update the reaction.
        switch(Managers.locationRootUI().battleLocationId)
        {
            case BattleLocationId.GREEN_LOCATION1:
            case BattleLocationId.GREEN_LOCATION2:
            {
                item_sound_id = SoundUIId.BIRDS_001;
                break;
            }
            case BattleLocationId.DUNGEON_LOCATION1:
            case BattleLocationId.DUNGEON_LOCATION2:
            {
                item_sound_id = SoundUIId.DROP_HERO;
                is_set_active_obj = true;
                break;
            }
            default:
                // Other locations keep the field defaults, so no reaction is set.
                return;
        }
    }

    private void interactiveItemDown()
    {
        if(item_sound_id != SoundUIId.NO_SOUND)
        {
            playSound();
        }
        if(is_set_active_obj)
        {
            setActive();
        }
    }

    private void playSound()
    {
        Managers.audioManager().playUI(item_sound_id);
    }

    private void setActive()
    {
        // Passing true includes inactive children, and the array also holds this object's own
        // transform.
        Transform[] obj = gameObject.GetComponentsInChildren<Transform>(true);
        foreach(Transform go in obj)
        {
            // Each entry is flipped, so shown parts hide and hidden parts show on every click.
            go.gameObject.SetActive(!go.gameObject.activeSelf);   
        }
        // The loop also deactivates the object itself, so it is turned back on to keep receiving
        // clicks.
        gameObject.SetActive(true);
    }
}
