/*
 * Holds the default tuning for the auto-played prize minigame: nine items on the field, six of
 * them taken from the front of the prize list, and the delays the controller waits between its
 * steps.
 */
using Monosyne;
using Monosyne.Scene.V3;
using Slots.Common.Utils;
using ReelsEngine.V2ToV3Migration;
using Monosyne.Ext;

namespace TelmeRia.Slot.Slot.Slot197.Minigame
{
    public class Slot197AutoPlayGameConfig : IAutoPlayGameConfig
    {
        public int ItemCount { get; set; } = 9;
        public int FixedItemCount { get; set; } = 6;
        public int DelayBetweenLast { get; set; } = 200;
        public int DelayBeforeStart { get; set; } = 500;
        public int DelayBeforeHide { get; set; } = 2000;
        public int DelayBeforeWin { get; set; } = 2000;
        public int MinHideDelay { get; set; } = 300;
        public int MaxHideDelay { get; set; } = 1000;
    }
}
