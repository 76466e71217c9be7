/*
 * Flags that tell whether a progress outcome is a bonus, a minigame or coins.
 */
namespace TelmeRia.Slot.Components.ProgressPanel
{
    internal class ProgressResult
    {
        public bool IsBonus;
        public bool IsMinigame;
        public bool IsCoins;
        public ProgressResult() { }
    }
}
