/*
 * Declares switching a list of multiplier indicator nodes to the state with a given id.
 */
using System.Collections.Generic;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot283.MultiplierIndicator;

public interface ISlotMultiplierIndicatorStateSwitcher
{
    void SwitchIndicatorState(IList<AbstractNode> indicatorObjectList, int stateId);
}
