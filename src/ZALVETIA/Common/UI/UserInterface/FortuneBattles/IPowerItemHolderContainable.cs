/*
 * Exposes the container node that holds a power item walkthrough.
 */
namespace ZALVETIA.Common.UI.UserInterface.FortuneBattles
{
    public interface IPowerItemHolderContainable
    {
        #region Properties

        Monosyne.Scene.V3.ContainerNode PowerItemWalkthroughHolder { get; }

        #endregion
    }
}
