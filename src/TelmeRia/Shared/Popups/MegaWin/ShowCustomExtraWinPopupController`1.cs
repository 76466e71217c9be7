using Monosyne;
using Slots.Common.StagesBase;
using ZALVETIA.Common.UI.UserInterface.Popups;

namespace TelmeRia.Shared.Popups.MegaWin
{
    /// <summary>
    /// Shows a machine's own extra win popup (CustomBigWinPopup, CustomMegaWinPopup); the popup
    /// differs from the common one only by its scene, so it is shown the same way.
    /// </summary>
    public class ShowCustomExtraWinPopupController<TPopup> : ShowExtraWinPopupController<TPopup> where TPopup : PopupV3Layout<Unit>
    {
        public ShowCustomExtraWinPopupController(SlotUiControlFactory slotUiControlFactory, IStageHolder stageHolder)
            : base(slotUiControlFactory, stageHolder)
        {
        }
    }
}
