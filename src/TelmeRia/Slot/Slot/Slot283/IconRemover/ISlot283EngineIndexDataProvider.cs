/*
 * Declares a source of an engine index for the Slot283 icon remover.
 */
namespace TelmeRia.Slot.Slot.Slot283.IconRemover;

public interface ISlot283EngineIndexDataProvider
{
    int GetEngineIndex();
}
