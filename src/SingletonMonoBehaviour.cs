using UnityEngine;

public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour {
  static T instance;

  // The one T in the scene, found once and kept.
  public static T Instance {
    get {
      if (instance == null) {
        instance = FindObjectOfType<T>();
      }
      return instance;
    }
  }
}
