/*
 * Exposes the container node where a goddess wheel button is placed.
 */
namespace ZALVETIA.Common.UI.UserInterface.FortunesOdyssey.MainPage
{
    public interface IGoddessWheelButtonHolder
    {
        #region Properties

        Monosyne.Scene.V3.ContainerNode GoddessWheelButtonHolder { get; }

        #endregion
    }
}
