/*
 * Sets Slot272 anticipation limits: an icon-count range built as (3, 3) and a reel-index range
 * built as (0, 4).
 */
using TelmeRia.Shared.Slot;
using TelmeRia.Shared.Slot.Anticipation.Calculator;

namespace TelmeRia.Slot.Slot.Slot272.Config.Anticipation;

public class Slot272AnticipationCalculatorConfig : AnticipationCalculatorConfig
{
    public Slot272AnticipationCalculatorConfig()
    {
        IconCountLimit = new Range(3, 3);
        ReelIndexLimit = new Range(0, 4);
    }
}
