/*
 * Declares an indicator with a toggleable button, spin count setters and a getter for the
 * mini-game tooltip container.
 */
namespace ZALVETIA.Common.UI.UserInterface.FourKingdoms
{
    public interface IGryphixIndicator
    {
        #region Public functions

        void SetButtonState(bool isEnabled);

        void SetSpinCount(int count);

        void SetEmptySpinCount();

        Monosyne.Scene.V3.ContainerNode GetMiniGameTooltipHolder();

        #endregion
    }
}
