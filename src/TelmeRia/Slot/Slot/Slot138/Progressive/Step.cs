/*
 * Progress steps with explicit values four apart, from Fairy 3 to Horseshoe 15.
 */
namespace TelmeRia.Slot.Slot.Slot138.Progressive
{
    internal enum Step
    {
        Fairy = 3,
        Hat = 7,
        SmokingPipe = 11,
        Horseshoe = 15,
    }
}
