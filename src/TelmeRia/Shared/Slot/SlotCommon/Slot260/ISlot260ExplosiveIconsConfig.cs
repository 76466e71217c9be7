/*
 * Gives a special exploding icon id and three integer delta times for animation timing.
 */
namespace TelmeRia.Shared.Slot.SlotCommon.Slot260
{
    public interface ISlot260ExplosiveIconsConfig
    {
        int SpecialExplodingId { get; }
        int DeltaTimeWildAnim { get; }
        int DeltaTimeBetweenDevilAndWildAnim { get; }
        int DeltaTimeBetweenReelAnticipation { get; }
    }
}
