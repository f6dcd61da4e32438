/// <summary>
/// Members carry explicit values 1 and 2, so the default value 0 names no member.
/// </summary>
public enum GameType
{
    HOME = 1,
    GIANT = 2
}
