/*
 * Walking wild settings: icon ids for each direction and for collision, plus a move-to-collide
 * delay.
 */
namespace TelmeRia.Shared.Slot.SlotCommon.Slot268
{
    public interface ISlot268WalkingWildConfig
    {
        int RightToLeftIconId { get; }
        int LeftToRightIconId { get; }
        int CollideIconId { get; }
        int MoveToCollideDelay { get; }
    }
}
