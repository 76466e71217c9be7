/*
 * Registers named conditions that the Slot272 game flow evaluates against spin responses, covering
 * mega symbols, free spins, base game, recovery routes and a random sound. Most conditions use the
 * current and previous responses passed to them. IsRegularSpins and RandomSoundPlay instead read
 * both responses from the response provider. Allowed multipliers come lazily from the start-game
 * response's count feature, so that response must be available before the first multiplier check.
 */
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.FreeSpins;
using TelmeRia.Slot.Slot.Slot272.Config.MegaSymbol;
using System;
using System.Collections.Generic;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;

namespace TelmeRia.Slot.Slot.Slot272.Conditions;

internal class Slot272ConditionRegistrar : IConditionRegistrar
{
    private readonly ISlot272MegaSymbolConfig _megaSymbolConfig;
    private readonly IBetManagerProvider _betManagerProvider;
    private readonly IResponseProvider<SpinResponse> _responseProvider;
    /// <summary>
    /// Filled on first use rather than at construction. For example, points [2, 3, 5] let only
    /// those multipliers pass.
    /// </summary>
    private readonly Lazy<List<int>> _multipliers;

    public Slot272ConditionRegistrar(
        ISlot272MegaSymbolConfig megaSymbolConfig,
        IBetManagerProvider betManagerProvider,
        IResponseProvider<SpinResponse> responseProvider,
        IStartGameResponseProvider startGameResponseProvider)
    {
        _megaSymbolConfig = megaSymbolConfig;
        _betManagerProvider = betManagerProvider;
        _responseProvider = responseProvider;
        _multipliers = new Lazy<List<int>>(() =>
        {
            var countFeature = startGameResponseProvider.Response.SpinResponse.GetCountFeature();

            return countFeature.points;
        });
    }

    public void RegisterConditions(IConditionProvider provider)
    {
        var isMegaSymbolFeature = new ResponseFuncCondition<SpinResponse>((c, p) => IsMegaSymbolActive(c));
        provider.RegisterCondition("IsMegaSymbol", isMegaSymbolFeature);

        var isMultiplier = new ResponseFuncCondition<SpinResponse>((c, p) => IsMegaSymbolMultiplierActive(c));
        provider.RegisterCondition("IsMegaSymbolMultiplier", isMultiplier);

        var fsDetector = new FreeSpinsActivityEngineDetector();
        var isFreeSpinFeature =
            new ResponseFuncCondition<SpinResponse>((c, p) => fsDetector.IsActive(null, c, p) || c.IsBonus);

        provider.RegisterCondition("IsFreeSpinFeature", isFreeSpinFeature);

        var isBaseGame = new CompositeResponseCondition<SpinResponse>(
            false, isMegaSymbolFeature.GetInverted(), isFreeSpinFeature.GetInverted()
        );

        provider.RegisterCondition("IsBaseGame", isBaseGame);

        // && binds tighter than ||, so this is IsBonus, or (free spins remain and the free-spins
        // round is not at its beginning).
        var isInitToFreeSpinsRecovery = new ResponseFuncCondition<SpinResponse>((current, previous) =>
            current.IsBonus || current.FreeSpins.Count > 0 && !current.FreeSpins.IsBegin
        );

        provider.RegisterCondition("IsInitToFreeSpinsRecovery", isInitToFreeSpinsRecovery);

        var isBonusRecoveryToFreeSpins = new ResponseFuncCondition<SpinResponse>((current, previous) =>
            !current.IsBonus && current.FreeSpins.Count > 0
        );

        provider.RegisterCondition("IsBonusRecoveryToFreeSpins", isBonusRecoveryToFreeSpins);

        // Together with the previous condition, this splits non-bonus responses on whether free
        // spins remain. A Count of 0 routes to ending free spins, and a Count of 3 routes back
        // into free spins.
        var isBonusRecoveryToEndFreeSpins = new ResponseFuncCondition<SpinResponse>((current, previous) =>
            !current.IsBonus && current.FreeSpins.Count == 0
        );

        provider.RegisterCondition("IsBonusRecoveryToEndFreeSpins", isBonusRecoveryToEndFreeSpins);

        var isRegularSpins = new FuncCondition(() => isBaseGame.IsSatisfied(_responseProvider.Current, _responseProvider.Previous));

        provider.RegisterCondition("IsRegularSpins", isRegularSpins);

        // True when the spin won more than the bet manager's total feature value. For example,
        // with a total of 10, a win of 25 passes and a win of 10 does not.
        Func<SpinResponse, bool> condition = r => _betManagerProvider.BetManager.TotalFeatureValue < r.WinAmount;
             
        var isPlayRandomSound = new FuncCondition<SpinResponse>(condition);

        // The argument r is ignored, and both parts read the provider's current response. The
        // sound condition therefore holds only outside a free-spin feature, on a win above the
        // total.
        provider.RegisterCondition(
            "RandomSoundPlay",
            new FuncCondition<SpinResponse>(
                r => !isFreeSpinFeature.IsSatisfied(_responseProvider.Current, _responseProvider.Previous) &&
                     isPlayRandomSound.IsSatisfied(_responseProvider.Current)
            )
        );
    }

    private bool IsMegaSymbolActive(SpinResponse response)
    {
        return
            response.GameStage == _megaSymbolConfig.MegaSymbolGameStage &&
            response.GetSpreadIconsFeature().Count > 0;
    }

    private bool IsMegaSymbolMultiplierActive(SpinResponse response)
    {
        // The cast truncates, so 2.7 becomes 2. A multiplier of 1 or less never counts, even if it
        // appears in points.
        var multiplier = (int) response.RandomEventMultiplier;
        
        return multiplier > 1 && _multipliers.Value.Contains(multiplier);
    }
}
