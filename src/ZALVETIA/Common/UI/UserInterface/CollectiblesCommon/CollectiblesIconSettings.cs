using ZALVETIA.Common.UserInterface.GameIconFactory;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon
{
    /// <summary>
    /// The album whose badge the game icons carry: the one the collectibles scenes are written for (their
    /// paths name LantavexJourney, the value of the Centaur overlay).
    /// </summary>
    public class CollectiblesIconSettings : ICollectiblesIconSettings
    {
        public IconOverlay IconOverlay => IconOverlay.Centaur;
    }
}
