/*
 * Anim engine control: availability flag, view reels setup, toggling activity, and turning an
 * action factory into an interval action.
 */
using System;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot272.AnimEngine
{
    public interface ISlot272AnimEngineController
    {
        bool IsAvailable { get; }
        
        void SetViewReels();

        void SetAnimEngineActive(bool enable);

        AbstractIntervalAction GetEngineLazyAction(Func<AbstractIntervalAction> action);
    }
}
