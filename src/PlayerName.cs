/// <summary>
/// Two player identities, whose underlying integer values are 0 and 1.
/// </summary>
public enum PlayerName {PLAYER1, PLAYER2}
