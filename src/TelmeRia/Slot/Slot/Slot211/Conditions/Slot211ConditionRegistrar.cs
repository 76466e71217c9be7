/*
 * Registers two named conditions for this slot: one that holds outside free spins and bonus, and
 * one that compares a response's win with the current total bet value.
 */
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using static TelmeRia.Shared.Utils;

namespace TelmeRia.Slot.Slot.Slot211.Conditions
{
    class Slot211ConditionRegistrar : IConditionRegistrar
    {

        private readonly IBetManagerProvider _betManagerProvider;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        
        public Slot211ConditionRegistrar(IBetManagerProvider betManagerProvider, IResponseProvider<SpinResponse> responseProvider)
        {
            _betManagerProvider = betManagerProvider;
            _responseProvider = responseProvider;
        }

        public void RegisterConditions(IConditionProvider provider)
        {
            // Free spins count as active if either the current or the previous response still has
            // free spins, so the spin that uses the last free spin still counts. A null previous
            // response makes the lifted comparison false.
            var isInFreeSpins = new FuncCondition(() => _responseProvider.Current.FreeSpins.Count > 0 || _responseProvider.Previous?.FreeSpins.Count > 0);
            var isInBonus = new FuncCondition(() => _responseProvider.Current.IsBonus);
            // Regular spins are the inverse of the combined free-spins and bonus check.
            var isRegularSpins = new CompositeCondition(true, isInFreeSpins, isInBonus).GetInverted();
            
            provider.RegisterCondition("IsRegularSpins", isRegularSpins);
            
            // Example: with a total bet value of 100, a win of 150 passes and a win of exactly 100
            // does not.
            var randomSoundPlay = new FuncCondition<SpinResponse>(r => _betManagerProvider.BetManager.TotalFeatureValue < r.WinAmount);
            provider.RegisterCondition("RandomSoundPlay", randomSoundPlay);
        }
    }
}
