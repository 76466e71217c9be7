/*
 * Declares a Slot290 indicator button listener: a Pressed event plus start and stop listening
 * calls.
 */
using System;

namespace TelmeRia.Slot.Slot.Slot290.FeatureBet;

public interface ISlot290FeatureBetIndicatorButtonListener
{
    event Action Pressed;

    void ListenButton();

    void StopListenButton();
}
