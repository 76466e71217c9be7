/*
 * End-of-free-spins popup with a root component, an opened event, spin count and win setters, win
 * or lose states, and back handling.
 */
using System;
using Monosyne.Components;

namespace ZALVETIA.Common.UI.UserInterface.Popups.FreeSpins.End
{
    public interface IEndFreeSpinsPopup
    {
        GameComponent RootAsGameComponent { get; }

        event Action OnOpened;

        void SetFreeSpinCount(int count);
        void SetWinAmount(double amount);
        void ShowWinState();
        void ShowLoseState();
        bool OnNavigateBack();
    }
}
