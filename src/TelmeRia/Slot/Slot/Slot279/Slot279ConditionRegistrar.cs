/*
 * Registers one response condition, "ReplaceFreeSpinsWilds", which holds when the spin response
 * contains the configured random-wild icon and the spin is either a free spin or the end of free
 * spins.
 */
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot278.Configuration;
using TelmeRia.Slot.Slot.Slot279.FreeSpinsLogic;
using Monosyne.Utils;

namespace TelmeRia.Slot.Slot.Slot279
{
    public class Slot279ConditionRegistrar : IConditionRegistrar
    {
        private readonly Slot279FreeSpinsConfig _config;

        public Slot279ConditionRegistrar(
            IResponseProvider<SpinResponse> responseProvider,
            Slot279FreeSpinsConfig config)
        {
            _config = config;
        }

        public void RegisterConditions(IConditionProvider conditionProvider)
        {
            var isFreeSpin = new IsFreeSpins<SpinResponse>();
            var isFreeSpinsEnd = new IsFreeSpinsEnd<SpinResponse>();

            // Both parts must hold, so a base-game spin that shows random wilds still evaluates
            // false.
            var replaceFreeSpinWilds = (new ResponseFuncCondition<SpinResponse>((c, p) => c.FindIcons(_config.RandomWildIconId).Count > 0)
                .And(isFreeSpin.Or(isFreeSpinsEnd)))
                .ToResponseCondition();

            conditionProvider.RegisterCondition("ReplaceFreeSpinsWilds", replaceFreeSpinWilds);
        }
    }
}
