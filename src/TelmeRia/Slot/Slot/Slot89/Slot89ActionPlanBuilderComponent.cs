using TelmeRia.Slot.Slot.Slot77;

namespace TelmeRia.Slot.Slot.Slot89
{
    /// <summary>
    /// Slot89's action plan builder: Slot77's Jekylls Jackpot builder with its fast-cash line
    /// animation, as Slot89 takes Slot77's fast-cash, icon model and draw order components.
    /// </summary>
    internal class Slot89ActionPlanBuilderComponent : JekyllsJackpotActionPlanBuilderComponent
    {
    }
}
