/*
 * Carries the regular and super free-spins types that the scatter popups read when they are
 * initialized.
 */
using TelmeRia.Shared.Slot.SlotCommon.Slot277.FreeSpins;
using TelmeRia.Shared.Slot.SlotCommon.Slot277.SuperFreeSpins;

namespace TelmeRia.Slot.Slot.Slot277.ScatterGame
{
  public class Slot277ScatterGamePopupDto
  {
    public Slot277FreeSpinsType FreeSpinType { get; set; }
    public Slot277SuperFreeSpinsType SuperFreeSpinType { get; set; }
  }
}
