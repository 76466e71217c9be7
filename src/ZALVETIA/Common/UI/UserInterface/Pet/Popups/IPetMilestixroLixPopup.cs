/*
 * Pet popup that raises Collect, sets the pet name, shows bubbles and exposes holders for rewards,
 * coin animation and pet level.
 */
using Monosyne;

using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;

using Slots.Common.StagesBase;
using System;

namespace ZALVETIA.Common.UI.UserInterface.Pet.Popups
{
    public interface IPetMilestixroLixPopup : IPopupV3<Unit>
    {
        event Action Collect;

        void SetPetName(string value);
        void ShowBubble();
        void ShowCheckInboxBubble();

        LinearLayoutGroupNode RewardsHolder { get; }

        ControlNode CoinsAnimationHolder { get; }

        ContainerNode PetLevelHolder { get; }
    }
}
