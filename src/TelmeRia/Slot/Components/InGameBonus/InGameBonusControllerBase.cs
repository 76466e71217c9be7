/*
 * Abstract base for bonus controllers: subclasses turn minigame start parameters into an
 * asynchronous result of the generic type.
 */
using System.Threading.Tasks;
using Slots.Common.Machines;

namespace TelmeRia.Slot.Components.InGameBonus
{
    public abstract class InGameBonusControllerBase<TProcessItemResult>
    {
        public abstract Task<TProcessItemResult> ProcessBonusAsync(MinigameStartParams startParams);

        protected InGameBonusControllerBase()
        {
          
        }
    }
}
