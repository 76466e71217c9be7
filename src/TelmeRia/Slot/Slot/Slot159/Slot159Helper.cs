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

        /// <summary>
        /// A long icon spans its reel: where the server's view (line by line) shows one in a row of a reel, every
        /// row of that reel takes it, so that the reels show it whole.
        /// </summary>
        public static void ChangeSpinResult(SpinResult spinResult)
        {
            var lines = spinResult.viewReels;
            for (var reel = 0; reel < lines[0].Count; reel++)
            {
                var line = lines.FindIndex(l => Slot159Constants.LongIcons.Contains(l[reel]));
                if (line < 0)
                    continue;
                var icon = lines[line][reel];
                foreach (var row in lines)
                    row[reel] = icon;
            }
        }
    }
}
