/*
 * Exposes the container node that holds the star converter progress bar.
 */
namespace ZALVETIA.Common.UI.UserInterface.FortunesOdyssey.StarConverter
{
    public interface IStarConverterProgressBarHolder
    {
        #region Properties

        Monosyne.Scene.V3.ContainerNode ProgressBarHolder { get; }

        #endregion
    }
}
