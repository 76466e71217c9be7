/*
 * Start-slot popup initialized with an animation name and a closability flag, with an opened event
 * and back handling.
 */
using System;
using Monosyne.Components;
using Monosyne.Models;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Popups.StartSlot
{
    public interface IStartSlotPopup
    {
        event Action OnOpened;

        TransformModel PopupTransformModel { get; }

        void Init(string animName, bool isPossibleClose);
        bool OnNavigateBack();
    }
}
