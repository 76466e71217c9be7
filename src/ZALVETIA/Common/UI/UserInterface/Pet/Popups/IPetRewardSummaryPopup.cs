/*
 * Bool-result pet reward summary popup that takes a pet level and a background image.
 */
using Monosyne;
using Slots.Common.Models;
using Slots.Common.StagesBase;

namespace ZALVETIA.Common.UI.UserInterface.Pet.Popups
{
    public interface IPetRewardSummaryPopup : IPopupV3<bool>
    {
        void SetPetLevel(int petLevel);
        void SetBackground(WebImageNode background);
    }
}
