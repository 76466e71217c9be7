/*
 * Three game stages with implicit values: Village 0, Forest 1, Castle 2.
 */
namespace TelmeRia.Slot.Slot.Slot184
{
    public enum Slot184GameStages
    {
        Village,
        Forest,
        Castle
    }
}
