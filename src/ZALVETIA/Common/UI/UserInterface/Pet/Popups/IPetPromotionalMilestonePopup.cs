/*
 * Pet milestone popup returning a bool, showing remaining treat points, the pet name and a timer.
 */
using System;
using Monosyne;
using Slots.Common.StagesBase;

namespace ZALVETIA.Common.UI.UserInterface.Pet.Popups
{
    public interface IPetPromotionalMilestonePopup : IPopupV3<bool>
    {
        void SetRemainingTreatPoints(int value);
        void SetPetName(string name);
        void SetTimer(TimeSpan value);
    }
}
