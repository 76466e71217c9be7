/*
 * Start-of-free-spins popup with an opened event, a transform model, a spin count, and default or
 * additional-spins states.
 */
using System;
using Monosyne.Models;

namespace ZALVETIA.Common.UI.UserInterface.Popups.FreeSpins.Start
{
    public interface IStartFreeSpinsPopup
    {
        event Action OnOpened;

        TransformModel PopupTransformModel { get; }

        void SetFreeSpinsCount(int count);
        void ShowDefaultState();
        void ShowAdditionalFreeSpinsState();
    }
}
