/// <summary>
/// Lists STOP and four directions; STOP is first, so it is the default zero value.
/// </summary>
public enum MOVE
{
    STOP,
    DOWN,
    UP,
    LEFT,
    RIGHT
}
