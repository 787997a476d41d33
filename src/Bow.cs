/*
 * Marks a game object as a player's bow and says whose.
 */
using UnityEngine;

public class Bow : MonoBehaviour {
  public PlayerName playerName;
}
