/*
 * Pairs a wheel sector index with a possibly fractional cell count.
 */
namespace TelmeRia.Slot.Wheel.CustomConfig {
    public class WheelCellSectorItemInfo {
        public int  SectorIndex { get; set; }
        public float CellCount { get; set; }
    }
}
