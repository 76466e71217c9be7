namespace ZALVETIA.Common.UI.UserInterface.ExternalBonusGame
{
    /// <summary>
    /// What an external bonus game screen closes with.
    /// </summary>
    public class ExternalBonusGameScreenResult
    {
    }
}
