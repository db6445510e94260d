/*
 * Guides the player to a top-panel button with a helper finger. A request made while the panel is
 * inactive is kept and replayed on OnEnable. Buttons inside the fast menu need it open first. The
 * finger goes to the fast-menu button, and that button's click handler calls helperClickBtn again;
 * on that pass the menu is active and the finger moves to the target. Person, crystal and gold
 * buttons sit on the panel itself and are pointed at directly.
 */
using UnityEngine;
using System;

public class UpPanelTutorial : TutorialBase
{
  Action wait_for_enable = null;

  protected override void OnEnable()
  {
    base.OnEnable();

    // The stored request runs once and is cleared, so later enables do not repeat it.
    if (wait_for_enable != null)
    {
      wait_for_enable();
      wait_for_enable = null;
    }
  }

  public void helperClickBtn(FastMenuBtn up_panel_btn, Action callback, FingerId finger_id)
  {
    if (!gameObject.activeSelf)
    {
      wait_for_enable = () => 
      { 
        helperClickBtn(up_panel_btn, callback, finger_id);
      };

      return;

    }

    // During the scripted tutorial the camera is locked and the help road skipped while the finger
    // is shown.
    if (Managers.tutorialManager().playTutorial)
    {
      Managers.mainCameraManager().setBlockMove(true, true);
      Managers.helpManager().skipRoad();
    }

    // Stored for the private overload, which passes it to addHelperFinger.
    this.finger_id = finger_id;

    bool need_exp_fast_menu = true;
    ButtonScript btn_base = null;

    // The first three cases are on the panel itself; the rest are reached through the fast menu.
    switch (up_panel_btn)
    {
      case FastMenuBtn.BTN_PERSON:
      {
        need_exp_fast_menu = false;
        btn_base = Managers.upPanel().btn_add_person;
        break;
      }

      case FastMenuBtn.BTN_BANK_CRYSTAL:
      {
        need_exp_fast_menu = false;
        btn_base = Managers.upPanel().btn_add_crystal;
        break;
      }

      case FastMenuBtn.BTN_BANK_GOLD:
      {
        need_exp_fast_menu = false;
        btn_base = Managers.upPanel().btn_add_gold;
        break;
      }

      case FastMenuBtn.BTN_BRIGADE:
      {
        btn_base = Managers.upPanel().fastMenuBtn.fastMenu.brigade_pass_btn.buttonScript;
        break;
      }      

      case FastMenuBtn.BTN_RUNES:
      {
        btn_base = Managers.upPanel().fastMenuBtn.fastMenu.runes_pass_btn.buttonScript;
        break;
      }

      case FastMenuBtn.BTN_TASKS:
      {
        btn_base = Managers.upPanel().fastMenuBtn.fastMenu.tasks_pass_btn.buttonScript;
        break;
      }

      case FastMenuBtn.BTN_QUESTS:
      {
        btn_base = Managers.upPanel().fastMenuBtn.fastMenu.quests_pass_btn.buttonScript;
        break;
      }

      case FastMenuBtn.BTN_SETTING:
      {
        btn_base = Managers.upPanel().fastMenuBtn.fastMenu.settings_pass_btn.buttonScript;
        break;
      }        
    }


    // With the menu closed, a finger on the fast-menu button waits for its click, which re-enters
    // this method with the same arguments.
    if (need_exp_fast_menu && !Managers.upPanel().fastMenuBtn.isActive)
    {
      deleteHelperFinger(FingerId.NO_FINGER_ID);
      Managers.upPanel().fastMenuBtn.action_click_destroy = () =>
      {
        helperClickBtn(up_panel_btn, callback, finger_id);
      };

      addHelperFinger(string.Empty, Managers.upPanel().fastMenuBtn.btnPos, null, TutorialPanel.SIZE_BTN_FAST_MENU, true, "UPMenu", true);

    }
    else
      helperClickBtn(btn_base, callback);
  }

  /// <summary>
  /// Replaces any current finger. The caller's callback becomes the button's click action, so it
  /// runs when the player presses the pointed-at button.
  /// </summary>
  void helperClickBtn(ButtonScript btn_base, Action callback)
  {
    deleteHelperFinger(FingerId.NO_FINGER_ID);

    btn_base.action_click_destroy = callback;
    addHelperFinger(string.Empty, btn_base, finger_id, "UPMenu");
  }

}
