namespace ZALVETIA.Common.UserInterface.Lobby.FeatureButtonItems
{
    /// <summary>
    /// The model of a feature button in the lobby. The lobby's feature button item names it (as an alias) and
    /// no part reads a member of it, so it has none.
    /// </summary>
    public class FeatureButtonModel
    {
    }
}
