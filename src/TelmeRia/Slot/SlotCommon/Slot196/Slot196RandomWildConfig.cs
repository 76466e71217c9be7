/*
 * Random wild settings: two icon ids plus a substitute removal delay and a delay before icons are
 * replaced.
 */
namespace TelmeRia.Slot.SlotCommon.Slot196
{
    public class Slot196RandomWildConfig
    {
        public int RandomWildIconId { get; set; } = 15;
        
        /// <summary>
        /// Defaults to 15, the same id as RandomWildIconId.
        /// </summary>
        public int ReplaceToIconId { get; set; } = 15;
        
        public int SubstituteRemoveDelay { get; set; } = 100;
        
        public int DelayBeforeReplaceIcons { get; set; } = 10;
    }
}
