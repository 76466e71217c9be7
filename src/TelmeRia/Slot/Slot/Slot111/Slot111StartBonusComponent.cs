using TelmeRia.Slot.Components;

namespace TelmeRia.Slot.Slot.Slot111
{
    /// <summary>
    /// Slot111's bonus: the progressive bonus, after which ProgressiveBonusFinished sets the meter of
    /// Slot111ProgressiveComponent to the state of the next game.
    /// </summary>
    internal class Slot111StartBonusComponent : ProgressiveStartBonusComponent
    {
    }
}
