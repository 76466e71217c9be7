/*
 * Creates an in-game bonus processor from minigame start parameters; as in the processor, the item
 * type must be a class.
 */
using Slots.Common.Machines;

namespace TelmeRia.Slot.Components.InGameBonus
{
   public interface IInGameProcessorFactory<in TProcessItem, TProcessItemResult> where TProcessItem : class
   {
      IInGameBonusProcessor<TProcessItem, TProcessItemResult> Create(MinigameStartParams startParams);
   }
}
