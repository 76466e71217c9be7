/*
 * Declares building a Slot286 jackpot counting line from a text sample and holder.
 */
using Monosyne.Scene.V3;
using Slots.Common.ShiftedCounter;

namespace TelmeRia.Slot.Slot.Slot286.Jackpot;

public interface ISlot286JackpotCounterProvider
{
    LineCells BuildCountingLine(BitmapTextNode sample, ContainerNode holder);
}
