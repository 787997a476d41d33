using UnityEngine;

public class GameManager : MonoBehaviour {
  // Indexed by PlayerName: PLAYER1 is 0, PLAYER2 is 1.
  public int[] scores = new int[2];

  public void getTarget(int player, string spriteName) {
    scores[player]++;
    Debug.Log((PlayerName)player + " hit " + spriteName + ", score " + scores[player]);
  }
}
