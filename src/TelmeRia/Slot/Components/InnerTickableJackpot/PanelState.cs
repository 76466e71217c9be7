/*
 * The two display states of a jackpot panel: shown or dimmed.
 */
namespace TelmeRia.Slot.Components.InnerTickableJackpot
{
   internal enum PanelState
   {
      Show,
      Dimmed
   }
}
