/*
 * Registers this slot's spin-state conditions by name with the condition provider. The free-spin
 * and respin checks are wrapped around the response provider, so each one reads whatever response
 * is current when it is evaluated, not when it is registered. The respin-related conditions get
 * their giant-respin stage value from config.
 */
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.SlotCommon.Slot252;
using TelmeRia.Shared.Managers;
using TelmeRia.Slot.Slot.Slot252.ResponseProvider.InitialReelsModifiers.Conditions;
using JetBrains.Annotations;

namespace TelmeRia.Slot.Slot.Slot252
{
    public class Slot252ConditionRegistrar : IConditionRegistrar
    {
        private readonly Slot252Config _config;
        private readonly IBetManagerProvider _betManagerProvider;
        private readonly IResponseProvider<SpinResponse> _responseProvider;

        public Slot252ConditionRegistrar([NotNull] Slot252Config config,
            [NotNull] IBetManagerProvider betManagerProvider,
            [NotNull] IResponseProvider<SpinResponse> responseProvider)
        {
            _config = config;
            _betManagerProvider = betManagerProvider;
            _responseProvider = responseProvider;
        }

        public void RegisterConditions(IConditionProvider provider)
        {
            var isFreeSpins = new IsFreeSpins<SpinResponse>().WrapWithProvider(_responseProvider);
            var isRespins = new IsReSpins<SpinResponse>().WrapWithProvider(_responseProvider);
            // Strict comparison: with a total feature value of 100, a win of 150 passes and a win
            // of exactly 100 does not.
            var isPlayRandomSound = new FuncCondition<SpinResponse>(_ => _betManagerProvider.BetManager.TotalFeatureValue < _.WinAmount);

            // True only when the current response is in neither free spins nor respins.
            provider.RegisterCondition("IsRegularSpins", new FuncCondition(() => isFreeSpins.IsSatisfied() == false && isRespins.IsSatisfied() == false));
            // Reads _responseProvider.Current at evaluation time. The sound check applies only
            // outside respins.
            provider.RegisterCondition("RandomSoundPlay", new FuncCondition<SpinResponse>(_ => isRespins.IsSatisfied() == false && isPlayRandomSound.IsSatisfied(_responseProvider.Current)));

            provider.RegisterCondition(Slot252ConditionConstants.RegularSpinsActive, new Slot252RegularSpinsCondition());
            provider.RegisterCondition(Slot252ConditionConstants.FreeSpinsActive, new Slot252FreeSpinsCondition());
            // Both respin conditions receive the same GiantRespinsGameStage, which they can use to
            // tell regular respins from giant respins.
            provider.RegisterCondition(Slot252ConditionConstants.ReSpinsActive, new Slot252ReSpinsCondition(_config.Respins.GiantRespinsGameStage));
            provider.RegisterCondition(Slot252ConditionConstants.GiantReSpinsActive, new Slot252GiantReSpinsCondition(_config.Respins.GiantRespinsGameStage));
        }
    }
}
