/*
 * Exposes the container node that holds the star converter coins display.
 */
namespace ZALVETIA.Common.UI.UserInterface.FortunesOdyssey.StarConverter
{
    public interface IStarConverterCoinsHolder
    {
        #region Properties

        Monosyne.Scene.V3.ContainerNode CoinsHolder { get; }

        #endregion
    }
}
