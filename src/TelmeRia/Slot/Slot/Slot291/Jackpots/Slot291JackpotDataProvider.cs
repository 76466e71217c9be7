/*
 * Supplies this slot's five jackpot tiers and passes the condition and spin-response providers
 * through to the base provider. GetItems lazily yields Grand, Major, Minor, Fortune and Flash,
 * paired with indices 0 through 4 and wrapped by base-class helpers. Because it is an iterator,
 * every enumeration builds new item providers.
 */
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Components.Jackpot;
using TelmeRia.Slot.Slot.Slot221.Jackpot;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot291.Jackpots
{
    public class Slot291JackpotDataProvider : Slot221JackpotDataProvider
    {
        public Slot291JackpotDataProvider(IConditionProvider conditionProvider,
            IResponseProvider<SpinResponse> responseProvider) : base(conditionProvider, responseProvider)
        {
        }

        protected override IEnumerable<IJackpotItemDataProvider> GetItems()
        {
            yield return CreateItemDataProvider(CreateItem(0, NamedJackpot.Grand));
            yield return CreateItemDataProvider(CreateItem(1, NamedJackpot.Major));
            yield return CreateItemDataProvider(CreateItem(2, NamedJackpot.Minor));
            yield return CreateItemDataProvider(CreateItem(3, NamedJackpot.Fortune));
            yield return CreateItemDataProvider(CreateItem(4, NamedJackpot.Flash));
        }
    }
}
