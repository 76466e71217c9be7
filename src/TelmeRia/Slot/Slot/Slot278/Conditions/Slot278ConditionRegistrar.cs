/*
 * Builds spin-response conditions and registers them under string names for lookup elsewhere.
 * Basic checks on free spins, respins, bonus, scatter, progress and mode ids are combined with
 * And, Or and GetInverted. Some are wrapped with the response provider, others are used bare or
 * passed through Reduce. Only the registered names are reachable from outside; the unregistered
 * intermediates exist just to compose them.
 */
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.ExternalBonusGame;
using TelmeRia.Shared.Conditions;
using TelmeRia.Slot.Slot.Slot268.Jackpot.Denomination;
using TelmeRia.Slot.Slot.Slot278.Configuration;

namespace TelmeRia.Slot.Slot.Slot278.Conditions
{
    public class Slot278ConditionRegistrar : IConditionRegistrar
    {
        private readonly ISlot278Config _config;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IDenominationController _denominationController;

        public Slot278ConditionRegistrar(
            ISlot278Config config,
            IResponseProvider<SpinResponse> responseProvider,
            IDenominationController denominationController)
        {
            _config = config;
            _responseProvider = responseProvider;
            _denominationController = denominationController;
        }

        public void RegisterConditions(IConditionProvider conditionProvider)
        {
            // The lambda reads the controller's flag on each evaluation rather than once at
            // registration, so later changes to denomination are picked up.
            var isDenominationEnabled = new FuncCondition(() => _denominationController.IsDenominationEnabled).WrapForResponse<SpinResponse>();

            var isFreeSpinsStart = new IsFreeSpinsStart<SpinResponse>();
            var isFreeSpins = new IsFreeSpins<SpinResponse>();
            var isFreeSpinsEnd = new IsFreeSpinsEnd<SpinResponse>();
            var isFreeSpinsEndWithProvider = isFreeSpinsEnd.WrapWithProvider(_responseProvider);

            var isReSpins = new IsReSpins<SpinResponse>();
            var isReSpinsStart = new IsReSpinsStart<SpinResponse>();
            var isReSpinsStartWithProvider = isReSpinsStart.WrapWithProvider(_responseProvider);
            var isReSpinsEnd = new IsReSpinsEnd<SpinResponse>();
            var isReSpinsEndWithProvider = isReSpinsEnd.WrapWithProvider(_responseProvider);

            var isExternalBonus = new IsExternalBonus<SpinResponse>();
            var isScatter = new IsScatter<SpinResponse>();
            var isScatterWithProvider = isScatter.WrapWithProvider(_responseProvider);

            // Tied to the global progress id from config, so only that progress value counts as
            // changed.
            var isProgressValueChanged = new IsProgressValueChanged<SpinResponse>(_config.ProgressConfig.GlobalProgressId);

            var isExternalBonusWithProvider = isExternalBonus.WrapWithProvider(_responseProvider);
            
            var isExtraWin = new IsExtraWin<SpinResponse>(ExtraWinHelper.IsBigWinOrMegaWin);
            // True when the response is an external bonus and is not an extra win as judged by
            // ExtraWinHelper.IsBigWinOrMegaWin; registered as IsBonusWithoutExtraWin.
            var isWinWithoutExtraWin =
                isExternalBonus.And(isExtraWin.GetInverted()).ToWrappedShortCondition<SpinResponse>(_responseProvider);

            var isFreeSpinsOrReSpinsStart = isFreeSpinsStart.Or(isReSpinsStart);
            var isFreeSpinsOrReSpinsEnd = isReSpinsEnd.Or(isFreeSpinsEnd);

            // True when free spins end without a scatter on the same response; this, not the plain
            // end check, is what gets registered as IsFreeSpinsEnd.
            var isReSpinsEndWithoutFreeSpins =
                isFreeSpinsEnd.And(isScatter.GetInverted()).ToWrappedShortCondition<SpinResponse>(_responseProvider);

            // Regular spins are those with neither an external bonus nor a scatter.
            var isRegularSpins = isExternalBonusWithProvider.Or(isScatterWithProvider).GetInverted();

            var isWildMultipliersActive = isFreeSpins.Or(isFreeSpinsEnd).ToWrappedShortCondition<SpinResponse>(_responseProvider);
            // True when the response is in none of free spins, respins or external bonus.
            var isShowStartPopup = isFreeSpins.Or(isReSpins).Or(isExternalBonus).GetInverted().Reduce<SpinResponse, SpinResponse, SpinResponse>(
                c => c,
                c => null);

            var isSuperFreeSpinModeId = new IsFreeSpinModeId<SpinResponse>(_config.SuperFreeSpinsModeId).WrapWithProvider(_responseProvider);
            // Respin mode id 1 serves both as the jackpot average-bet check and, once wrapped, as
            // the super-respin check.
            var isUseAverageBetForJackpots = new IsReSpinModeId<SpinResponse>(1);
            var isSuperReSpin = isUseAverageBetForJackpots.WrapWithProvider(_responseProvider);
            var isAnySuperFeature = isSuperFreeSpinModeId.Or(isSuperReSpin);

            var isProgressValueChangedWithDenomination = isProgressValueChanged.And(isDenominationEnabled);
            // Active while a super feature runs, but not on the response where its respins or free
            // spins end.
            var isAverageBetRecovery = isAnySuperFeature.And(isReSpinsEndWithProvider.Or(isFreeSpinsEndWithProvider).GetInverted());
            
            var isProgressChangeOnStart = isProgressValueChangedWithDenomination.And(isFreeSpinsOrReSpinsStart).ToWrappedShortCondition<SpinResponse>(_responseProvider);
            var isProgressChangeOnEnd = isProgressValueChangedWithDenomination.And(isFreeSpinsOrReSpinsEnd).ToWrappedShortCondition<SpinResponse>(_responseProvider);
            

            var isAnySuperFeatureStart = isAnySuperFeature.And(isFreeSpinsOrReSpinsStart.ToWrappedShortCondition<SpinResponse>(_responseProvider));
            // False on a response that starts or ends a super respin, true otherwise.
            var jackpotUpdate = isReSpinsStartWithProvider.And(isSuperReSpin).Or(isSuperReSpin.And(isReSpinsEndWithProvider)).GetInverted();

            // True outside respins when the win exceeds bet value times line count; e.g. a bet of
            // 2 on 20 lines needs a win above 40. The second Reduce selector supplies the
            // provider's previous response.
            var isRandomCustomSoundOnStop = isReSpins.Or(isReSpinsEnd).GetInverted()
                .AndFunc((c, p) => c.WinAmount > c.Bet.Value * c.LinesCount)
                .Reduce<SpinResponse, SpinResponse, SpinResponse>(
                    c => c,
                    c => _responseProvider.Previous);

            conditionProvider.RegisterCondition("IsRegularSpins", isRegularSpins);
            conditionProvider.RegisterCondition("IsFreeSpins", isFreeSpins.WrapWithProvider(_responseProvider));
            conditionProvider.RegisterCondition("IsFreeSpinsEnd", isReSpinsEndWithoutFreeSpins);
            conditionProvider.RegisterCondition("IsReSpins", isReSpins);
            // Registered with a fresh, unwrapped instance rather than the isReSpinsEnd built
            // above.
            conditionProvider.RegisterCondition("IsReSpinsEnd", new IsReSpinsEnd<SpinResponse>());

            conditionProvider.RegisterCondition("IsSuperFreeSpins", isSuperFreeSpinModeId);
            conditionProvider.RegisterCondition("IsWildMultipliersActive", isWildMultipliersActive);
            conditionProvider.RegisterCondition("ShowStartPopup", isShowStartPopup);
            conditionProvider.RegisterCondition("IsBonus", isExternalBonusWithProvider);
            conditionProvider.RegisterCondition("IsSuperReSpin", isSuperReSpin);
            conditionProvider.RegisterCondition("IsAverageBetRecovery", isAverageBetRecovery);
            conditionProvider.RegisterCondition("IsAnySuperFeature", isAnySuperFeature);
            conditionProvider.RegisterCondition("IsProgressUpdateOnFeatureStart", isProgressChangeOnStart);
            conditionProvider.RegisterCondition("IsProgressUpdateOnFeatureEnd", isProgressChangeOnEnd);
            conditionProvider.RegisterCondition("IsUseAverageBetForJackpots", isUseAverageBetForJackpots);
            conditionProvider.RegisterCondition("IsBonusWithoutExtraWin", isWinWithoutExtraWin);
            conditionProvider.RegisterCondition("IsAnySuperFeatureStart", isAnySuperFeatureStart);
            conditionProvider.RegisterCondition("JackpotUpdate", jackpotUpdate);

            conditionProvider.RegisterCondition("RandomSoundPlay", isRandomCustomSoundOnStop);
        }
    }
}
