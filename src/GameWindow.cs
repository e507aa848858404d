/// <summary>
/// Names the windows a screen can show; None is first, so it is the default value.
/// </summary>
public enum GameWindow
{
    None,
    Shop,
    DailyBonus,
    LevelSelect,
    Setting,
    Help
}
