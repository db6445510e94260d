/*
 * Plays a splash wherever this UI item is pressed. Each press reuses the first inactive TapItemUI
 * from a list or instantiates one from a Resources prefab under TapContent, then places it at the
 * touch point. Nothing here removes items, so the list grows to the largest number of splashes
 * shown at once. setEnable(false) stops every splash.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShowTapUI : MonoBehaviour
{

  Transform tr_tap_content;
  GameObject splash_prefab;
  tk2dUIItem ui_item;

  List<TapItemUI> tap_items = new List<TapItemUI>();

  void Awake()
  {
    tr_tap_content = transform.Find("TapContent");
    splash_prefab = (GameObject)UnityEngine.Resources.Load("UIPrefabs/Loading/TapPrefab");

    ui_item = GetComponent<tk2dUIItem>();
    ui_item.OnDown += onDown;
  }


  public void setEnable(bool is_enable)
  {
    if (!is_enable)
      stopAllAnimate();
  }


  void stopAllAnimate()
  {
    foreach (var v in tap_items)
      v.stopAnimate();
  }

  /// <summary>
  /// An item counts as free while its object is inactive; a new one is made only when none is free.
  /// </summary>
  TapItemUI getFreeTapItem()
  {
    TapItemUI ret = null;

    foreach (var v in tap_items)
    {
      if (v.isFree)
      {
        ret = v;
        break;
      }
    }

    if (ret == null)
    {
      ret = Instantiate(splash_prefab, tr_tap_content).GetComponent<TapItemUI>();
      tap_items.Add(ret);
    }

    return ret;
  }

  void onDown()
  {
    TapItemUI tap_item = getFreeTapItem();

    // Converts the touch position into local coordinates under TapContent.
    tap_item.transform.localPosition = CommonFuncsView.touchToScreen(ui_item.Touch.position);
    tap_item.startAnimate();
  }


}
