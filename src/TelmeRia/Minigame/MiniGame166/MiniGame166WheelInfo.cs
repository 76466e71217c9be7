/*
 * Adds an active flag, a progressive state provider, and stop and sector indexes to WheelInfo.
 */
namespace TelmeRia.Minigame.MiniGame166
{
    using Monosyne.Ext;

    internal class MiniGame166WheelInfo : WheelInfo
    {
        public bool IsActive { get; set; }
        public IProgressiveWheelStateProvider StateProvider { get; set; }
        public int StopIndex { get; set; }
        public int SectorIndex { get; set; }
    }
}
