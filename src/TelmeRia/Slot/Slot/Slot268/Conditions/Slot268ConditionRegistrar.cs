/*
 * Registers the named spin-response conditions that the game's state machine can query. The respin
 * conditions are wrapped with the response provider so they read its responses. The composite
 * conditions reuse those same wrapped instances, so every respin-based check sees the same
 * provider state. GoodFortune is a plain function comparing the previous and current responses.
 */
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using Monosyne;
using Monosyne.Ext;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot268.Conditions
{
    public class Slot268ConditionRegistrar : IConditionRegistrar
    {
        private readonly IResponseProvider<SpinResponse> _responseProvider;

        public Slot268ConditionRegistrar(IResponseProvider<SpinResponse> responseProvider)
        {
            _responseProvider = responseProvider;
        }

        public void RegisterConditions(IConditionProvider conditionProvider)
        {
            var isReSpinsStart = new IsReSpinsStart<SpinResponse>().WrapWithProvider(_responseProvider);
            var isReSpins = new IsReSpins<SpinResponse>().WrapWithProvider(_responseProvider);
            var isReSpinsEnd = new IsReSpinsEnd<SpinResponse>().WrapWithProvider(_responseProvider);
            var isReSpinsStartOrEndOrReSpins = new ResponseFuncCondition<SpinResponse>((c, p) => isReSpinsEnd.IsSatisfied() || isReSpinsStart.IsSatisfied() || isReSpins.IsSatisfied()).WrapWithProvider(_responseProvider);
            // True only when the current response carries dynamic icons and a respin phase is
            // starting, running or ending. For example, dynamic icons outside any respin phase
            // give false.
            var isAnyJackpot = new ResponseFuncCondition<SpinResponse>((c, p) => !_responseProvider.Current.GetDynamicIcons().IsNullOrEmpty() && isReSpinsStartOrEndOrReSpins.IsSatisfied());

            conditionProvider.RegisterCondition("IsFreeSpinsEnd", new IsFreeSpinsEnd<SpinResponse>());
            conditionProvider.RegisterCondition("IsReSpinsStart", isReSpinsStart);
            conditionProvider.RegisterCondition("IsReSpins", isReSpins);
            conditionProvider.RegisterCondition("IsReSpinsEnd", isReSpinsEnd);
            conditionProvider.RegisterCondition("IsReSpinsStartOrEndOrReSpins", isReSpinsStartOrEndOrReSpins);
            conditionProvider.RegisterCondition("IsAnyJackpot", isAnyJackpot);
            conditionProvider.RegisterCondition("GoodFortune", new FuncCondition(IsGoodFortune));
        }

        /// <summary>
        /// Returns false whenever the previous spin already had free spins or respins, so it can
        /// only fire on the spin that leaves the base game. In that case it is true if the current
        /// spin awards free spins, awards respins, or is a big or mega win.
        /// </summary>
        private bool IsGoodFortune()
        {
            if (_responseProvider.Previous.FreeSpins.Count != 0
                || _responseProvider.Previous.ReSpinCount != 0)
            {
                return false;
            }

            if (_responseProvider.Current.FreeSpins.Count > 0)
            {
                return true;
            }

            if (_responseProvider.Current.ReSpinCount > 0)
            {
                return true;
            }

            if (_responseProvider.Current.WinType.IsBigWinOrMegaWin())
            {
                return true;
            }

            return false;
        }
    }
}
