/*
 * Contract for a collectibles dropdown menu: four click events to subscribe to, calls to show or
 * hide the dropdown and disable the recent-chests button, and Dispose.
 */
using System;

namespace ZALVETIA.Common.Model.Collectibles.Menu
{
    public interface ICollectiblesMenuUiControl : IDisposable
    {
        event Action HowToPlayButtonClicked;
        event Action PrologueButtonClicked;
        event Action TheStoryButtonClicked;
        event Action RecentChestButtonClicked;

        void DropdownMenu_Appear();
        void DropdownMenu_Disappear();
        void RecentChestsBtn_Disable();
    }
}
