/*
 * Scatter popup contract: a scene component, a settable Finished callback taking GameSelected, and
 * Initialize.
 */
using TelmeRia.Slot.ScatterGameSelector;
using Monosyne.Components;
using System;

namespace TelmeRia.Shared.Slot.ScatterGameSelector.Popup.Abstract
{
    public interface IScatterPopup
    {
        GameComponent Scene { get; }
        Action<GameSelected> Finished { get; set; }
        bool IsShowFromCenter { get; }

        void Initialize();
    }
}
