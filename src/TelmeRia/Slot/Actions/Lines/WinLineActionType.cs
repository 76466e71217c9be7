/*
 * Win line action kinds with implicit values, so reordering the members changes their integer
 * values.
 */
namespace TelmeRia.Slot.Actions.Lines
{
    public enum WinLineActionType
    {
        Regular,
        FreeSpin,
        Scatter,
        ReSpin,
        AutoSpin,
        AutoSpinWinLines,
        AutospinNoSound,
        FreeSpinLine,
        Full,
        Generic,
        GivePrizePage,
        MultipleLines,
        NoWinLine,
        PlayAllLinesSimultaneously,
        RegularWinLines,
        ScatterWinLines,
    }
}
