/*
 * Registers one condition, "RandomSoundPlay", which holds when a spin's win amount is strictly
 * greater than the bet manager's TotalFeatureValue.
 */
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;

namespace TelmeRia.Slot.Slot.Slot218.Conditions
{
    internal class Slot218ConditionRegistrar : IConditionRegistrar
    {
        private readonly IBetManagerProvider _betManagerProvider;

        public Slot218ConditionRegistrar(IBetManagerProvider betManagerProvider)
        {
            _betManagerProvider = betManagerProvider;
        }
        
        public void RegisterConditions(IConditionProvider provider)
        {
            FuncCondition<SpinResponse> winIsGreaterThenBet = new FuncCondition<SpinResponse>(
                r => _betManagerProvider.BetManager.TotalFeatureValue < r.WinAmount);
            provider.RegisterCondition("RandomSoundPlay", winIsGreaterThenBet);
        }
    }
}
