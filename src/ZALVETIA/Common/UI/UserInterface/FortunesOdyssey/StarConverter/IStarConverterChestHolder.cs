/*
 * Exposes the container node that holds the current star converter chest.
 */
namespace ZALVETIA.Common.UI.UserInterface.FortunesOdyssey.StarConverter
{
    public interface IStarConverterChestHolder
    {
        #region Properties

        Monosyne.Scene.V3.ContainerNode CurrentChestHolder { get; }

        #endregion
    }
}
