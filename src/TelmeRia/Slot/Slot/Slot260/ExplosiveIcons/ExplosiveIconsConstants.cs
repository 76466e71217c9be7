/*
 * String keys for explosive icon handling: counter, event and static, then revert and wild, and a
 * sounds key.
 */
namespace TelmeRia.Slot.Slot.Slot260.ExplosiveIcons
{
    internal static class ExplosiveIconsConstants
    {
        public const string Counter = "counter";
        public const string Event = "event";
        public const string Static = "static";
        
        public const string Revert = "revert";
        public const string Wild = "wild";
        
        public const string ExplosiveIconsSounds = "explosive_icons_sounds";
    }
}
