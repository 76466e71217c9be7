/*
 * A single field cell holding an icon value, with int.MinValue as the empty marker; new cells
 * start empty.
 */
namespace TelmeRia.Slot.Slot.Slot218.EggTetris
{
    internal class EggTetrisCell : ITetrisCell
    {
        public int EmptyCellValue
        {
            // An icon value equal to int.MinValue would therefore read as empty.
            get { return int.MinValue; }
        }
        
        public int CellValue { get; set; }

        public EggTetrisCell()
        {
            CellValue = EmptyCellValue;
        }

        public bool IsEmpty()
        {
            return CellValue == EmptyCellValue;
        }

        public void SetToEmpty()
        {
            CellValue = EmptyCellValue;
        }
    }
}
