/*
 * Is one pooled tap splash: startAnimate activates the object and schedules it to deactivate after
 * 0.5 seconds. An item is free while inactive, which lets ShowTapUI reuse it. Stopping deactivates
 * it at once and cancels the pending hide.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TapItemUI : MonoBehaviour
{
  /// <summary>
  /// Keeps the IEnumerator so that exact coroutine can be passed to StopCoroutine.
  /// </summary>
  IEnumerator coroutine_hide_splash;

  public void setEnable(bool is_enable)
  {
    if (!is_enable)
    {
      splashSetActive(false);
      stopCoroutineHideSplash();
    }
  }

  void splashSetActive(bool active) 
  { 
    gameObject.SetActive(active); 
  }
  
  void stopCoroutineHideSplash()
  {
    if (coroutine_hide_splash != null)
      StopCoroutine(coroutine_hide_splash);

    coroutine_hide_splash = null;    
  }

  void startCoroutineHideSplash()
  {
    stopCoroutineHideSplash();
    coroutine_hide_splash = hideSplash();
    StartCoroutine(coroutine_hide_splash);
  }

  IEnumerator hideSplash()
  {
    yield return new WaitForSeconds(0.5f);
    splashSetActive(false);
  }


  public void startAnimate()
  {    
    // Deactivating first makes a reused, still-visible splash go through activation again.
    // Restarting the hide gives it a full 0.5 seconds.
    splashSetActive(false);
    splashSetActive(true);
    startCoroutineHideSplash();    
  }

  public void stopAnimate()
  {  
    splashSetActive(false);   
    stopCoroutineHideSplash();
  }

  public bool isFree
  {
    get { return !gameObject.activeInHierarchy; }
  }

}
