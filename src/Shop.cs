/// <summary>
/// A window type that adds nothing to GameWindowInterface.
/// </summary>
public class Shop : GameWindowInterface
{
}
