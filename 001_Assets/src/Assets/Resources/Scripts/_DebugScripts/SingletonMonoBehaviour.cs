/*
 * Gives each subclass T one cached scene instance. On first access, Instance searches the scene
 * for a T, caches it, and logs an error if more than one exists, though it still returns the one
 * it found. Once any T receives OnApplicationQuit, Instance returns null from then on. OnDestroy
 * clears the cache only when the cached object is the one being destroyed.
 */
using UnityEngine;

public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour {

  static bool is_destroyed = false;
  static T instance = null;
  static object lock_obj = new object();
 
  public static T Instance {
    get {
      if (is_destroyed) {
        Dbg.logWarning("[Singleton] Instance \'{0}\' already destroyed on application quit. Won't create again - returning null.", typeof(T));
        return null;
      }

      lock (lock_obj) {
        if (instance == null) {
          instance = (T)FindObjectOfType(typeof(T));
          if (FindObjectsOfType(typeof(T)).Length > 1) {
            Dbg.logErr("[Singleton] Something went really wrong" +
            " - there should never be more than 1 singleton!" +
            " Reopening the scene might fix it.");
            return instance;
          }
        }

        return instance;
      }
    }
  }

  void OnApplicationQuit() {
    is_destroyed = true;
  }

  void OnDestroy() {
    if (instance == this) instance = null;
  }

}
