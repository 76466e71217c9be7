/*
 * Narrows an inherited good-fortune trigger. The free-spins start path is turned off. The
 * win-amount and big/mega-win paths keep their base checks, but they are blocked while the
 * "IsFreeSpins" condition holds for the current and previous responses.
 */
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot147;

namespace TelmeRia.Slot.Slot.Slot277.GoodFortune
{
    internal class Slot277GoodFortuneComponent : Slot147GoodFortuneComponent
    {
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IResponseCondition<SpinResponse> _freeSpinsCondition;

        public Slot277GoodFortuneComponent(
            IResponseProvider<SpinResponse> responseProvider, 
            IConditionProvider conditionProvider,
            int probability, 
            int minimalWinMultiplier) : base(probability, minimalWinMultiplier)
        {
            _responseProvider = responseProvider;
            // The condition is looked up by name once, at construction, and reused for every
            // check.
            _freeSpinsCondition = conditionProvider.GetCondition<IResponseCondition<SpinResponse>>("IsFreeSpins");
        }

        /// <summary>
        /// Always false, so entering free spins never starts this feature through this path.
        /// </summary>
        protected override bool IsStartByFreeSpins(SpinResponse current, SpinResponse previous)
        {
            return false;
        }

        protected override bool IsStartByWinAmount(SpinResponse current)
        {
            // The base rule is evaluated first, and && short-circuits, so the free-spins condition
            // is checked only when the base rule passes.
            return base.IsStartByWinAmount(current) && !IsFreeSpins();
        }

        protected override bool IsStartByBigMegaWin(SpinResponse current)
        {
            return base.IsStartByBigMegaWin(current) && !IsFreeSpins();
        }

        private bool IsFreeSpins()
        {
            // Reads Current and Previous at call time, so the result follows whichever responses
            // the provider holds at that moment.
            return _freeSpinsCondition.IsSatisfied(_responseProvider.Current, _responseProvider.Previous);
        }
    }
}
