namespace ZALVETIA.Common.UI.UserInterface.ExternalBonusGame
{
    /// <summary>
    /// The screen of an external bonus game (Bonus261, Bonus277, Bonus281, Bonus283).
    /// </summary>
    public interface IExternalBonusGameScreen
    {
    }
}
