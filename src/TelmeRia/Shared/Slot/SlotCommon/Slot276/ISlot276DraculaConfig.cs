/*
 * Dracula feature timing: two delays, a bat flight duration and an IdWildBatTurn value.
 */
namespace TelmeRia.Shared.Slot.SlotCommon.Slot276
{
    public interface ISlot276DraculaConfig
    {
        int DelayAfterDraculaTransform { get; }
        int DelayAfterShowMessage { get; }
        int FlightBatDuration { get; }
        int IdWildBatTurn { get; }
    }
}
