/*
 * Feature panel settings whose initializers give defaults of 2, 3 and 5.
 */
namespace TelmeRia.Slot.Slot.Slot205
{
    public class Slot205FeaturePanelConfig
    {
        public int BigBugIndex { get; set; } = 2;
        public int DisplayedPrizesCount { get; set; } = 3;
        public int HolderPoolSize { get; set; } = 5;
    }
}
