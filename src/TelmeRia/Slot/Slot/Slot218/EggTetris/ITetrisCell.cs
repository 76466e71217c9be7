/*
 * Holds one int cell value and a separate empty marker value, with a check for emptiness and a way
 * to set the cell empty.
 */
namespace TelmeRia.Slot.Slot.Slot218.EggTetris {
    interface ITetrisCell {
        int EmptyCellValue { get; }
        int CellValue { get; set; }
        bool IsEmpty();
        void SetToEmpty();
    }
}
