/*
 * Swaps two ints in place with three XORs; passing one variable for both refs leaves it zero.
 */
namespace TelmeRia.Shared.Slot.Components.DominoFeature
{
    internal static class DominoHelper
    {
        public static void SwitchDominoSides(ref int top, ref int bottom)
        {
            top = top ^ bottom;
            bottom = bottom ^ top;
            top = top ^ bottom;
        }
    }
}
