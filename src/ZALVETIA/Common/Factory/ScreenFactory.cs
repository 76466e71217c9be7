namespace ZALVETIA.Common.Factory
{
    /// <summary>
    /// Builds the app's popups and screens. It implements ZALVETIA.Common.UserInterface.Factory.IScreenFactory
    /// once that interface's popups compile; until then only the push controller names it.
    /// </summary>
    public class ScreenFactory
    {
    }
}
