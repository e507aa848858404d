/// <summary>
/// One shared time scale value, starting at 1, read and set from anywhere.
/// </summary>
public static class TimeManager
{
    public static float scale = 1;
}
