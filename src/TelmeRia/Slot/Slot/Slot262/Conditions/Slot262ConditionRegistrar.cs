/*
 * Registers the named conditions Slot262 uses: OnStartCondition, IsRegularSpins and
 * RandomSoundPlay. Each is a lambda over the injected providers, so it reads the responses and bet
 * at the moment it is evaluated, not at registration.
 */
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Slot.Slot.Slot262.ReelMultiplier;

namespace TelmeRia.Slot.Slot.Slot262.Conditions;

internal class Slot262ConditionRegistrar : IConditionRegistrar
{
    // feature bet
    private readonly IBetManagerProvider _betManagerProvider;

    // is regular spins
    private readonly IResponseProvider<SpinResponse> _responseProvider;
    private readonly IStartGameResponseProvider _startGameResponseProvider;
    private readonly ISlot262ReelMultiplierMonitor _reelMultiplierMonitor;

    public Slot262ConditionRegistrar(IBetManagerProvider betManagerProvider, IResponseProvider<SpinResponse> responseProvider,
        IStartGameResponseProvider startGameResponseProvider,
        ISlot262ReelMultiplierMonitor reelMultiplierMonitor)
    {
        _betManagerProvider = betManagerProvider;
        _responseProvider = responseProvider;
        _startGameResponseProvider = startGameResponseProvider;
        _reelMultiplierMonitor = reelMultiplierMonitor;
    }

    public void RegisterConditions(IConditionProvider provider)
    {
        // Reads the start-game response, so it reflects the state the session was started or
        // restored with.
        var isFreeSpins = new FuncCondition(() => _startGameResponseProvider.Response.SpinResponse.FreeSpins.Count > 0);
        var isReSpins = new FuncCondition(() => _startGameResponseProvider.Response.SpinResponse.ReSpinCount > 0);
        // Both checks are combined through CompositeCondition with true as its first argument, the
        // same mode used below for the three feature checks.
        provider.RegisterCondition("OnStartCondition", new CompositeCondition(true, isFreeSpins, isReSpins));

        // When Previous is null, the lifted comparison Previous?.FreeSpins.Count > 0 is false, so
        // only the current response decides.
        var isCurrentOrPrevFsPresent = new FuncCondition(() => _responseProvider.Current.FreeSpins.Count > 0
            || _responseProvider.Previous?.FreeSpins.Count > 0);
        var isCurrentOrPrevReSpinsPresent = new FuncCondition(() => _responseProvider.Current.ReSpinCount > 0
            || _responseProvider.Previous?.ReSpinCount > 0);
        // This composite takes false as its first argument and pairs the multiplier monitor with a
        // check that a previous response exists.
        var isReelMultiplierIconsPresent = new CompositeCondition(false,
            [new FuncCondition(() => _reelMultiplierMonitor.IsMultiplierIconsExist),
                new FuncCondition(() => _responseProvider.Previous is not null)]);
        var isCurrentOrPrevSpecFeature = new CompositeCondition(true, [isCurrentOrPrevFsPresent, isCurrentOrPrevReSpinsPresent, isReelMultiplierIconsPresent
        ]);

        // Regular spins are the inverse of the combined feature check: true only when that
        // composite is not satisfied.
        var isPlainSpins = isCurrentOrPrevSpecFeature.GetInverted();
        provider.RegisterCondition("IsRegularSpins", isPlainSpins);

        // Example: a total feature bet of 10 and a win of 25 satisfy it; a win of 10 does not,
        // because the comparison is strict.
        var isCurrentFBetMoreThenWin = new FuncCondition<SpinResponse>(r => _betManagerProvider.BetManager.TotalFeatureValue < r.WinAmount);
        // The lambda does not read its r argument and always checks the current response; it is
        // satisfied only when neither the current nor the previous response has respins.
        provider.RegisterCondition("RandomSoundPlay", new FuncCondition<SpinResponse>(r =>
            !isCurrentOrPrevReSpinsPresent.IsSatisfied() && isCurrentFBetMoreThenWin.IsSatisfied(_responseProvider.Current)));
    }
}
