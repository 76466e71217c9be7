/*
 * Views that hold power item cards: tutorial button visibility, per-card holder state and a
 * tooltip click event.
 */
using System;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.GroupPages
{
    public interface IPowerItemsCardContainable
    {
        event Action PowerItemTooltipClicked;

        void SetPowerItemsTutorialButtonVisibility(bool visible);

        void SetPowerCardHolderState(int cardNumber, bool isNew, bool isCollected);
    }
}
