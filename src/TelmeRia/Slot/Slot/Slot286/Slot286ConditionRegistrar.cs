/*
 * Registers named conditions with a condition provider: a plain free-spins check, three free-spin
 * checks each tied to a mode id, a progression check wrapped with the response provider, and two
 * jackpot conditions. The three mode checks come from one helper that puts an IsFreeSpins test and
 * an IsFreeSpinModeId test into a composite built with false as its first argument.
 */
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot286
{
    public class Slot286ConditionRegistrar : IConditionRegistrar
    {
        /// <summary>
        /// These are the mode ids compared against a response's free-spin mode. Each id backs
        /// exactly one mode key registered below.
        /// </summary>
        private const int FreeSpin3X5Mode = 1;
        private const int FreeSpin6X5Mode = 2;
        private const int FreeSpin3X5ProgressionMode = 3;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        
        public Slot286ConditionRegistrar(IResponseProvider<SpinResponse> responseProvider)
        {
            _responseProvider = responseProvider;
        }
        
        /// <summary>
        /// The helper creates a new pair of tests on each call, so the three mode conditions share
        /// no condition instances.
        /// </summary>
        private IResponseCondition<SpinResponse> CreateCondition(int freeSpinMode)
        {
            var isFreeSpinsCondition = new IsFreeSpins<SpinResponse>();
            var isFreeSpinsModeCondition = new IsFreeSpinModeId<SpinResponse>(freeSpinMode);
            
            return new CompositeResponseCondition<SpinResponse>(
                false, 
                isFreeSpinsCondition,
                isFreeSpinsModeCondition);
        }
        
        public void RegisterConditions(IConditionProvider conditionProvider)
        {
            var freeSpinsCondition = new IsFreeSpins<SpinResponse>();
            conditionProvider.RegisterCondition("IsFreeSpins", freeSpinsCondition);
            conditionProvider.RegisterCondition(Slot286ConditionConstants.FreeSpins3x5, CreateCondition(FreeSpin3X5Mode));
            conditionProvider.RegisterCondition(Slot286ConditionConstants.FreeSpins6x5, CreateCondition(FreeSpin6X5Mode));
            conditionProvider.RegisterCondition(Slot286ConditionConstants.FreeSpins3x5Progression, CreateCondition(FreeSpin3X5ProgressionMode));
            
            // This condition pairs the progression mode id with a lambda instead of IsFreeSpins.
            // The lambda checks only that the current response has at least one FreeSpins entry
            // and ignores the previous response.
            conditionProvider.RegisterCondition(Slot286ConditionConstants.IsFreeSpins3x5Progression, new CompositeResponseCondition<SpinResponse>(
                    false,
                    new IsFreeSpinModeId<SpinResponse>(FreeSpin3X5ProgressionMode),
                    new ResponseFuncCondition<SpinResponse>((current, previous) => current.FreeSpins.Count > 0))
                .WrapWithProvider(_responseProvider));

            // The result is true only when a previous response exists and the state has at least
            // one checkpoint with currentProgress at zero. A null checkpoints list makes the
            // null-conditional compare false.
            conditionProvider.RegisterCondition("JackpotWin", new FuncCondition<ProgressiveState>(state =>
            {
                if (_responseProvider.Previous != null)
                {
                    if (state.checkpoints?.Count > 0)
                    {
                        return state.currentProgress == 0;
                    }
                }
                return false;
            }));
            conditionProvider.RegisterCondition("JackpotUpdate", new ValueCondition<SpinResponse, int>(true));
        }
    }
}
