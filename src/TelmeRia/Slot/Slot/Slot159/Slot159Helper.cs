using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot159
{
    internal static class Slot159Helper
    {
        /// <summary>
        /// A progressive state carries its checkpoints in a spin answer only when its jackpot pays
        /// (as Slot113's and Slot134's footers and the jackpot components read them), so a state with
        /// checkpoints is an activated jackpot.
        /// </summary>
        public static bool IsJackpotActivated(ProgressiveState state)
        {
            return state.checkpoints != null;
        }
    }
}
