/// <summary>
/// Two named vertical sides, top and bottom, as enum values.
/// </summary>
public enum Gravity {TOP, BOTTOM}
