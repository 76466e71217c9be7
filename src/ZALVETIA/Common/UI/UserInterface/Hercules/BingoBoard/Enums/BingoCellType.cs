/*
 * Declares the bingo board enums: cell alignments that carry string values through the Value
 * attribute, cell types, and top panel modes.
 */
namespace ZALVETIA.Common.UI.UserInterface.Hercules.BingoBoard.Enums
{
    public enum BingoCellHorizontalAlignment
    {
        [Monosyne.Ext.Value("left")]
        Left,

        [Monosyne.Ext.Value("center")]
        Center,

        [Monosyne.Ext.Value("right")]
        Right
    }

    public enum BingoCellType
    {
        DummyCell,
        CellToDaub,
        DaubedCell
    }

    public enum BingoCellVerticalAlignment
    {
        /// <summary>
        /// Vertical values are capitalized, unlike the lowercase horizontal ones.
        /// </summary>
        [Monosyne.Ext.Value("Up")]
        Up,

        [Monosyne.Ext.Value("Down")]
        Down
    }

    public enum BingoTopPanelMode
    {
        Common,
        LastTileLeft,
        BoardFinished
    }
}
