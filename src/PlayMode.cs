/// <summary>
/// Two ways to play: a versus match or a timed attack.
/// </summary>
public enum PlayMode {VS, TIME_ATTACK}
