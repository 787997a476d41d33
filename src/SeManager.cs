/*
 * Plays the serialized hit clip through the same object's AudioSource.
 */
using UnityEngine;

public class SeManager : SingletonMonoBehaviour<SeManager> {
  [SerializeField]
  AudioClip hitClip;

  public void PlayHitSound() {
    GetComponent<AudioSource>().PlayOneShot(hitClip);
  }
}
