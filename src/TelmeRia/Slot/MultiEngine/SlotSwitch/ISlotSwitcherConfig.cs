/*
 * The mode numbers for regular play, free spins and respins.
 */
namespace TelmeRia.Slot.MultiEngine.SlotSwitch
{
   public interface ISlotSwitcherConfig
   {
      int RegularSlotMode { get; }

      int FreeSpinSlotMode { get; }

      int RespinSlotMode { get; }
   }
}
