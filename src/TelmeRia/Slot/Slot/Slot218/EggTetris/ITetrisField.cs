/*
 * Grid of tetris cells indexed by column and then line, with counts for both and a shift of lines
 * downward.
 */
namespace TelmeRia.Slot.Slot.Slot218.EggTetris {
    interface ITetrisField {
        int ColumnsCount { get; }
        int LinesCount { get; }
        ITetrisCell this[int column, int line] { get; }
        void ShiftLinesDown(int linesCount);
    }
}
