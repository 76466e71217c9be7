/*
 * Returns a color for a line index.
 */
namespace TelmeRia.Slot.Common.LineModel
{
    public interface IColoredLineModel
    {
        Monosyne.Color GetColor(int index);
    }
}
