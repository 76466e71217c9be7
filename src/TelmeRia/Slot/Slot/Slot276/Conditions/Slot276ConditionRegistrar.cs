/*
 * Builds this slot's named spin-response conditions and registers them with a condition provider.
 * Other code can then query game states such as progressive icons on the reels, regular versus
 * free-spin mode, which character feature is current or next, and free-spin start, retrigger and
 * end. The constructor only stores configs, per-character name conventions, the response provider
 * and the badge and feature managers. RegisterConditions then registers the progressive group
 * first and the feature group second. Small checks on one feature id or free-spin id are built
 * once and reused in several composites, so one child can back many registered keys.
 */
using System.Linq;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot276.Characters;
using TelmeRia.Slot.Slot.Slot276.StateMachine;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.SlotCommon.Slot276;
using Monosyne.Ext;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot276.Conditions;

public class Slot276ConditionRegistrar : IConditionRegistrar
{
    /// <summary>
    /// Wrapped around most conditions before registration; a few lambdas also read Current from it
    /// directly instead of using their current-response argument.
    /// </summary>
    private readonly IResponseProvider<SpinResponse> _responseProvider;
    private readonly Slot276BadgeDataProvider _badgeDataProvider;
    private readonly GameFeatureManager _featureManager;
    /// <summary>
    /// Only the keys of FeatureIdByIconId are read here; they decide whether a reel icon counts as
    /// progressive.
    /// </summary>
    private readonly ISlot276FlyingConfig _flyingConfig;
    /// <summary>
    /// Three fields share the ISlot276FeatureConfig type and are told apart only by constructor
    /// position. Each supplies the FeatureId for one character's feature mode.
    /// </summary>
    private readonly ISlot276FeatureConfig _draculaConfig;
    private readonly ISlot276FeatureConfig _frankConfig;
    private readonly ISlot276FeatureConfig _wolfManConfig;
    private readonly Slot276CleoConfig _cleoConfig;
    private readonly Slot276HunterConfig _hunterConfig;
    /// <summary>
    /// Holds a second, separate id per character (DraculaId, FrankId and so on) used for free-spin
    /// mode. Most character conditions test both this id and the feature config's FeatureId.
    /// </summary>
    private readonly ISlot276FsCharactersConfig _freeSpinsConfig;
    /// <summary>
    /// Five fields share one interface. IsCharacter and IsBeginCharacter on each give the
    /// registration keys for that character's active and begin conditions.
    /// </summary>
    private readonly ISlot276CharacterNameConvention _draculaNameConvention;
    private readonly ISlot276CharacterNameConvention _frankNameConvention;
    private readonly ISlot276CharacterNameConvention _wolfManNameConvention;
    private readonly ISlot276CharacterNameConvention _cleoNameConvention;
    private readonly ISlot276CharacterNameConvention _hunterNameConvention;

    /// <summary>
    /// Parameters of the same interface type are matched to fields by position only, so swapping
    /// draculaConfig, frankConfig and wolfManConfig, or any of the name conventions, still compiles
    /// but routes conditions to the wrong character. Note that cleoConfig sits between frankConfig
    /// and wolfManConfig here.
    /// </summary>
    public Slot276ConditionRegistrar(ISlot276FlyingConfig flyingConfig,
                                     ISlot276FeatureConfig draculaConfig,
                                     ISlot276FeatureConfig frankConfig,
                                     Slot276CleoConfig cleoConfig,
                                     ISlot276FeatureConfig wolfManConfig,
                                     Slot276HunterConfig hunterConfig,
                                     ISlot276FsCharactersConfig freeSpinsConfig,
                                     ISlot276CharacterNameConvention draculaNameConvention,
                                     ISlot276CharacterNameConvention frankNameConvention,
                                     ISlot276CharacterNameConvention wolfManNameConvention,
                                     ISlot276CharacterNameConvention cleoNameConvention,
                                     ISlot276CharacterNameConvention hunterNameConvention,
                                     IResponseProvider<SpinResponse> responseProvider,
                                     Slot276BadgeDataProvider badgeDataProvider,
                                     GameFeatureManager featureManager)
    {
        _flyingConfig = flyingConfig;
        _responseProvider = responseProvider;
        _badgeDataProvider = badgeDataProvider;
        _featureManager = featureManager;
        _draculaConfig = draculaConfig;
        _frankConfig = frankConfig;
        _cleoConfig = cleoConfig;
        _wolfManConfig = wolfManConfig;
        _hunterConfig = hunterConfig;
        _freeSpinsConfig = freeSpinsConfig;
        _draculaNameConvention = draculaNameConvention;
        _frankNameConvention = frankNameConvention;
        _wolfManNameConvention = wolfManNameConvention;
        _cleoNameConvention = cleoNameConvention;
        _hunterNameConvention = hunterNameConvention;
    }

    public void RegisterConditions(IConditionProvider conditionProvider)
    {
        RegisterProgressiveConditions(conditionProvider);
        RegisterFeaturesConditions(conditionProvider);
    }

    /// <summary>
    /// Registers the conditions that depend on progressive icons and on which bets already have
    /// progress.
    /// </summary>
    private void RegisterProgressiveConditions(IConditionProvider conditionProvider)
    {
        // Holds when any icon in any reel column is a key of FeatureIdByIconId. It reads only the
        // current response and is registered without wrapping.
        var progressiveIconsCondition = new ResponseFuncCondition<SpinResponse>((c, _) => 
            c.ViewReels.Any(icons => icons.Any(icon => _flyingConfig.FeatureIdByIconId.Keys.ToList().Contains(icon))));
        conditionProvider.RegisterCondition("IsProgressiveEnabled", progressiveIconsCondition);
        
        // Holds when the ids returned by GetProgressFeature on the current response include the
        // bet id that GameFeatureManager currently reports.
        var alreadyPlayedBetCondition = new ResponseFuncCondition<SpinResponse>(
            (c, _) => c.GetProgressFeature().Select(i => i.id).Contains(_featureManager.BetId));
        
        conditionProvider.RegisterCondition("IsAlreadyPlayedBet", 
            alreadyPlayedBetCondition.WrapWithProvider(_responseProvider));
    }

    /// <summary>
    /// Builds per-character checks from two id sources, FeatureId from each character config and
    /// the matching id from the free-spins config. It combines them into active, begin and last
    /// conditions, then into free-spin and badge composites. Later composites reuse earlier
    /// objects, so renaming or rebuilding one variable can affect several keys.
    /// </summary>
    private void RegisterFeaturesConditions(IConditionProvider conditionProvider)
    {
        // Holds only when freeSpinModeId equals -1. It also serves as a child of the trigger and
        // regular-or-start composites below.
        var isRegularSpinMode = new ResponseFuncCondition<SpinResponse>((c, _) => c.freeSpinModeId == -1);
        conditionProvider.RegisterCondition("IsRegularSpinMode", isRegularSpinMode.WrapWithProvider(_responseProvider));
        
        // One feature-mode check per character, each holding when the response's free-spin mode id
        // equals that character's FeatureId.
        var isFsDraculaActive = new IsFreeSpinModeId<SpinResponse>(_draculaConfig.FeatureId);
        var isFsFrankActive = new IsFreeSpinModeId<SpinResponse>(_frankConfig.FeatureId);
        var isFsWolfManActive = new IsFreeSpinModeId<SpinResponse>(_wolfManConfig.FeatureId);
        var isFsCleoActive = new IsFreeSpinModeId<SpinResponse>(_cleoConfig.FeatureId);
        var isFsHunterActive = new IsFreeSpinModeId<SpinResponse>(_hunterConfig.FeatureId);
        
        // One next-feature check per character on FeatureId. They feed IsTriggerFeatureSpin
        // through isAnyFeatureNext.
        var isDracula = new Slot276IsFeatureNext<SpinResponse>(_draculaConfig.FeatureId);
        var isFrank = new Slot276IsFeatureNext<SpinResponse>(_frankConfig.FeatureId);
        var isWolfMan = new Slot276IsFeatureNext<SpinResponse>(_wolfManConfig.FeatureId);
        var isCleo = new Slot276IsFeatureNext<SpinResponse>(_cleoConfig.FeatureId);
        var isHunter = new Slot276IsFeatureNext<SpinResponse>(_hunterConfig.FeatureId);
        
        // Groups the five feature-mode checks with the true flag. This is the same flag used for
        // the badge "or" group below.
        var isFeatureSpin = new CompositeResponseCondition<SpinResponse>(true, isFsDraculaActive, isFsFrankActive, 
                                                 isFsWolfManActive, isFsCleoActive, isFsHunterActive);
        conditionProvider.RegisterCondition("IsFeatureSpin", isFeatureSpin);
        
        var isAnyFeatureNext = new CompositeResponseCondition<SpinResponse>(true, isDracula, isFrank, isWolfMan, isCleo, isHunter);
        // Pairs regular mode with any character feature being next, under the false flag used
        // elsewhere here for paired requirements.
        var isTriggerFeatureSpin = new CompositeResponseCondition<SpinResponse>(false, isRegularSpinMode, isAnyFeatureNext);
        conditionProvider.RegisterCondition("IsTriggerFeatureSpin", isTriggerFeatureSpin);
        
        // The Dracula active condition mixes the feature-mode id and the free-spin id. The begin
        // condition does the same with the next-feature checks. The remaining characters repeat
        // this pattern.
        var isFsDracula = new IsFreeSpinModeId<SpinResponse>(_freeSpinsConfig.DraculaId);
        var isDraculaActive = new CompositeResponseCondition<SpinResponse>(true, isFsDraculaActive, isFsDracula);
        conditionProvider.RegisterCondition(_draculaNameConvention.IsCharacter, isDraculaActive);
        
        var isDraculaNext = new Slot276IsFeatureNext<SpinResponse>(_draculaConfig.FeatureId);
        var isDraculaAsNext = new Slot276IsFeatureNext<SpinResponse>(_freeSpinsConfig.DraculaId);
        var isDraculaEnabled = new CompositeResponseCondition<SpinResponse>(true, isDraculaNext, isDraculaAsNext);
        conditionProvider.RegisterCondition(_draculaNameConvention.IsBeginCharacter, isDraculaEnabled.WrapWithProvider(_responseProvider));
        
        // Holds when GetDynamicIcons on the current response returns null or an empty collection.
        var hasNoDynamicIcons = new ResponseFuncCondition<SpinResponse>(
            (current, _) => current.GetDynamicIcons().IsNullOrEmpty());
        
        conditionProvider.RegisterCondition("IsNoDraculaItemsOnReels", hasNoDynamicIcons.WrapWithProvider(_responseProvider));
        
        // Feature mode is Dracula's and Dracula's FeatureId is not the next feature. IsLastDracula
        // also accepts Dracula's free-spin mode through the OR in the lambda below.
        var isLastFeatureDracula = new CompositeResponseCondition<SpinResponse>(false, isFsDraculaActive, isDraculaNext.GetInverted());
        var draculaIsLastCondition = new ResponseFuncCondition<SpinResponse>(
            (current, previous) => isFsDracula.IsSatisfied(current, previous) || isLastFeatureDracula.IsSatisfied(current, previous));
        
        conditionProvider.RegisterCondition("IsLastDracula", 
            draculaIsLastCondition.WrapWithProvider(_responseProvider));
        
        var isFsFrank = new IsFreeSpinModeId<SpinResponse>(_freeSpinsConfig.FrankId);
        var isFrankActive = new CompositeResponseCondition<SpinResponse>(true, isFsFrankActive, isFsFrank);
        conditionProvider.RegisterCondition(_frankNameConvention.IsCharacter, isFrankActive);
        
        var isFrankNext = new Slot276IsFeatureNext<SpinResponse>(_frankConfig.FeatureId);
        var isFsFrankNext = new Slot276IsFeatureNext<SpinResponse>(_freeSpinsConfig.FrankId);
        var isFrankEnabled = new CompositeResponseCondition<SpinResponse>(true, isFrankNext, isFsFrankNext);
        conditionProvider.RegisterCondition(_frankNameConvention.IsBeginCharacter, isFrankEnabled.WrapWithProvider(_responseProvider));
        
        // Frank's begin condition, restricted to responses whose free-spin mode id is not Frank's
        // FeatureId, so it excludes spins already inside Frank's feature.
        var isFirstActualSpinFrank = new CompositeResponseCondition<SpinResponse>(false, isFrankEnabled, 
                                            new ResponseFuncCondition<SpinResponse>((c, _) => c.freeSpinModeId != _frankConfig.FeatureId));
        conditionProvider.RegisterCondition("IsBeginFirstSpinFrank", isFirstActualSpinFrank.WrapWithProvider(_responseProvider));
        
        // Reads FreeSpins.Count from the provider's Current response, not from c. Example: with
        // TotalFeatureSpinsAmount 5 and 4 free spins left, (5 - 4) % 5 = 1, which holds. With 5
        // left, the result is 0. If the count exceeds the total, the negative remainder never
        // equals 1. Frank's free-spin mode id also satisfies it.
        var isFirstFrankResponseCondition = new ResponseFuncCondition<SpinResponse>((c, p) =>
            ((_frankConfig.TotalFeatureSpinsAmount - _responseProvider.Current.FreeSpins.Count) % _frankConfig.TotalFeatureSpinsAmount == 1 || isFsFrank.IsSatisfied(c, p)));
        
        var isFirstActualSpinFrankResponseCondition = isFirstFrankResponseCondition.WrapWithProvider(_responseProvider);
        conditionProvider.RegisterCondition("IsFirstSpinFrank", isFirstActualSpinFrankResponseCondition);
        
        var isLastFeatureFrank = new CompositeResponseCondition<SpinResponse>(false, isFsFrankActive, isFrankNext.GetInverted());
        var isFrankLastCondition = new ResponseFuncCondition<SpinResponse>(
            (current, previous) => isFsFrank.IsSatisfied(current, previous) || isLastFeatureFrank.IsSatisfied(current, previous)
            );
        
        conditionProvider.RegisterCondition("IsLastFrank", 
            isFrankLastCondition.WrapWithProvider(_responseProvider));
        
        var isFsWolfMan = new IsFreeSpinModeId<SpinResponse>(_freeSpinsConfig.WolfManId);
        var isWolfManActive = new CompositeResponseCondition<SpinResponse>(true, isFsWolfManActive, isFsWolfMan);
        conditionProvider.RegisterCondition(_wolfManNameConvention.IsCharacter, isWolfManActive);
        
        var isWolfManNext = new Slot276IsFeatureNext<SpinResponse>(_wolfManConfig.FeatureId);
        var isFsWolfManNext = new Slot276IsFeatureNext<SpinResponse>(_freeSpinsConfig.WolfManId);
        var isWolfEnabled = new CompositeResponseCondition<SpinResponse>(true, isWolfManNext, isFsWolfManNext);
        conditionProvider.RegisterCondition(_wolfManNameConvention.IsBeginCharacter, isWolfEnabled.WrapWithProvider(_responseProvider));
        
        // Holds when the current response has at least one win line, regardless of which character
        // mode is active.
        var isWolfManWinCondition = new ResponseFuncCondition<SpinResponse>((c, _) => c.WinLines.Count > 0);
        conditionProvider.RegisterCondition("IsWolfManWin", isWolfManWinCondition.WrapWithProvider(_responseProvider));
        
        var isLastFeatureWolfMan = new CompositeResponseCondition<SpinResponse>(false, isFsWolfManActive, isWolfManNext.GetInverted());
        var isWolfManLastCondition = new ResponseFuncCondition<SpinResponse>(
            (current, previous) => isFsWolfMan.IsSatisfied(current, previous) || isLastFeatureWolfMan.IsSatisfied(current, previous)
            );
        
        conditionProvider.RegisterCondition("IsLastWolfMan", 
            isWolfManLastCondition.WrapWithProvider(_responseProvider));
        
        var isFsCleo = new IsFreeSpinModeId<SpinResponse>(_freeSpinsConfig.CleoId);
        var isCleoActive = new CompositeResponseCondition<SpinResponse>(true, isFsCleo, isFsCleoActive);
        conditionProvider.RegisterCondition(_cleoNameConvention.IsCharacter, isCleoActive);
        
        var isCleoNext = new Slot276IsFeatureNext<SpinResponse>(_cleoConfig.FeatureId);
        var isFsCleoNext = new Slot276IsFeatureNext<SpinResponse>(_freeSpinsConfig.CleoId);
        var isAnyCleoNext = new CompositeResponseCondition<SpinResponse>(true, isCleoNext, isFsCleoNext);
        // Wraps the Cleo OR composite in a lambda before wrapping with the provider. The result
        // equals isAnyCleoNext evaluated on the same pair of responses.
        var isAnyCleoNextResponseCondition = new ResponseFuncCondition<SpinResponse>((c, p) => isAnyCleoNext.IsSatisfied(c, p));
        conditionProvider.RegisterCondition(_cleoNameConvention.IsBeginCharacter, 
            isAnyCleoNextResponseCondition.WrapWithProvider(_responseProvider));
        
        var isLastFeatureCleo = new CompositeResponseCondition<SpinResponse>(false, isFsCleoActive, isCleoNext.GetInverted());
        var isCleoLastCondition = new ResponseFuncCondition<SpinResponse>(
            (current, previous) => isFsCleo.IsSatisfied(current, previous) || isLastFeatureCleo.IsSatisfied(current, previous)
            );
        
        conditionProvider.RegisterCondition("IsLastCleo", 
            isCleoLastCondition.WrapWithProvider(_responseProvider));
        
        // Hunter's free-spin mode is registered on its own as IsHunterFreeSpins, in addition to
        // the combined active condition. No other character gets this.
        var isFsHunter = new IsFreeSpinModeId<SpinResponse>(_freeSpinsConfig.HunterId);
        var isHunterActive = new CompositeResponseCondition<SpinResponse>(true, isFsHunterActive, isFsHunter);
        conditionProvider.RegisterCondition("IsHunterFreeSpins", isFsHunter);
        conditionProvider.RegisterCondition(_hunterNameConvention.IsCharacter, isHunterActive);
        
        var isHunterNext = new Slot276IsFeatureNext<SpinResponse>(_hunterConfig.FeatureId);
        var isFsHunterNext = new Slot276IsFeatureNext<SpinResponse>(_freeSpinsConfig.HunterId);
        var isHunterEnabled = new CompositeResponseCondition<SpinResponse>(true, isHunterNext, isFsHunterNext);
        conditionProvider.RegisterCondition(_hunterNameConvention.IsBeginCharacter, isHunterEnabled.WrapWithProvider(_responseProvider));
        
        // Holds when the response is in any character's free-spin mode, using the free-spins
        // config ids rather than the feature ids.
        var isFreeSpinNow = new CompositeResponseCondition<SpinResponse>(true, isFsDracula, isFsFrank, 
                                                     isFsWolfMan, isFsCleo, isFsHunter);
        
        conditionProvider.RegisterCondition("IsFreeSpinsNow", isFreeSpinNow.WrapWithProvider(_responseProvider));
        
        // && binds tighter than ||. The first branch reads the previous response p: not in
        // Hunter's feature mode, and its next feature id is Hunter's FeatureId. When
        // GetFreeSpinFeaturesNextFeature returns null, ?. yields null and the comparison is false.
        // Any free-spin mode in the current response also satisfies the condition.
        var isFirstActualSpinHunter = new ResponseFuncCondition<SpinResponse>(
            (c, p) => p.freeSpinModeId != _hunterConfig.FeatureId && p.GetFreeSpinFeaturesNextFeature()?.NextFeatureId == _hunterConfig.FeatureId || 
                      isFreeSpinNow.IsSatisfied(c, p));
        conditionProvider.RegisterCondition("IsFirstHunterOrFreeSpins", isFirstActualSpinHunter.WrapWithProvider(_responseProvider));
        
        // Holds when Hunter's scatter icon appears anywhere in the current view reels.
        var isHunterWinCondition = new ResponseFuncCondition<SpinResponse>(
            (c, _) => c.ViewReels.Any(icons => icons.Any(icon => icon == _hunterConfig.HunterScatterId)));
        
        conditionProvider.RegisterCondition("IsHunterWin", isHunterWinCondition.WrapWithProvider(_responseProvider));
        
        var isLastFeatureHunter = new CompositeResponseCondition<SpinResponse>(false, isFsHunterActive, isHunterNext.GetInverted());
        var isHunterLastCondition = new ResponseFuncCondition<SpinResponse>(
            (current, previous) => isFsHunter.IsSatisfied(current, previous) || isLastFeatureHunter.IsSatisfied(current, previous)
            );
        
        conditionProvider.RegisterCondition("IsLastHunter", 
            isHunterLastCondition.WrapWithProvider(_responseProvider));
        
        // Uses only free-spins config ids, reusing isDraculaAsNext for Dracula and new
        // next-feature checks for the other four characters.
        var isAnyFeatureNextCondition = new CompositeResponseCondition<SpinResponse>(true, isDraculaAsNext, 
                                                new Slot276IsFeatureNext<SpinResponse>(_freeSpinsConfig.FrankId), new Slot276IsFeatureNext<SpinResponse>(_freeSpinsConfig.WolfManId),
                                                new Slot276IsFeatureNext<SpinResponse>(_freeSpinsConfig.CleoId), new Slot276IsFeatureNext<SpinResponse>(_freeSpinsConfig.HunterId));
        
        conditionProvider.RegisterCondition("IsAnyFreeSpinsNext", isAnyFeatureNextCondition.WrapWithProvider(_responseProvider));
        
        // Pairs the library's free-spins-end check with Hunter's free-spin mode id under the false
        // flag.
        var onFreeSpinEndCondition = new CompositeResponseCondition<SpinResponse>(false, new IsFreeSpinsEnd<SpinResponse>(), 
                                             new IsFreeSpinModeId<SpinResponse>(_freeSpinsConfig.HunterId));
        
        conditionProvider.RegisterCondition("IsEndFreeSpins", onFreeSpinEndCondition.WrapWithProvider(_responseProvider));
        
        // Dracula's free-spin id is next, and the response is not in any of the five free-spin
        // modes.
        var onFreeSpinStartCondition = new CompositeResponseCondition<SpinResponse>(false, isDraculaAsNext, 
                                            isFreeSpinNow.GetInverted());
        
        conditionProvider.RegisterCondition("IsFreeSpinsStart", onFreeSpinStartCondition.WrapWithProvider(_responseProvider));
        
        var totalFreeSpinConditions = new CompositeResponseCondition<SpinResponse>(true, onFreeSpinStartCondition, 
                                          isFreeSpinNow);
        
        conditionProvider.RegisterCondition("IsFreeSpinsStartOrFreeSpinsOrEnd", totalFreeSpinConditions.WrapWithProvider(_responseProvider));
        
        // Start-or-free-spins composite paired with the inverted end condition, so the end
        // responses matched by IsEndFreeSpins drop out of this key.
        var freeSpinStartOrFreeInProgress = new CompositeResponseCondition<SpinResponse>(false, totalFreeSpinConditions,
                                                onFreeSpinEndCondition.GetInverted());
        conditionProvider.RegisterCondition("IsFreeSpinsStartOrFreeSpins", freeSpinStartOrFreeInProgress.WrapWithProvider(_responseProvider));
        
        // Combines the free-spin mode check with the IsScatter flag of the provider's Current
        // response rather than the c argument.
        var freeSpinRetriggerCondition = new ResponseFuncCondition<SpinResponse>(
            (c, p) => isFreeSpinNow.IsSatisfied(c, p) && _responseProvider.Current.IsScatter);
        
        conditionProvider.RegisterCondition("IsFreeSpinsReTrigger", freeSpinRetriggerCondition.WrapWithProvider(_responseProvider));
        
        // Any character's last-feature composite, meaning in that feature mode while its FeatureId
        // is not next. It is registered under IsFirstSpinMultipleFeature and reused below.
        var isAnyLastFeatureSpin = new CompositeResponseCondition<SpinResponse>(true, isLastFeatureDracula, isLastFeatureFrank, 
                                          isLastFeatureWolfMan, isLastFeatureCleo, isLastFeatureHunter);
        
        conditionProvider.RegisterCondition("IsFirstSpinMultipleFeature", isAnyLastFeatureSpin.WrapWithProvider(_responseProvider));
        
        // In Hunter's free-spin mode, checks the free-spin badge amount; otherwise it checks the
        // feature badge amount. Holds when the chosen amount is above zero.
        var hasBadgeCondition = new ResponseFuncCondition<SpinResponse>((c, p) => 
            (isFsHunter.IsSatisfied(c, p) ? _badgeDataProvider.GetBadgeAmountOnFreeSpins() : _badgeDataProvider.GetBadgeAmountOnFeature()) > 0);
        
        // BadgeCondition requires this group to hold on the wrapped response, combined through And
        // with the badge amount check.
        var or = new CompositeResponseCondition<SpinResponse>(true, isFsHunter, isFeatureSpin, isTriggerFeatureSpin);
        conditionProvider.RegisterCondition("BadgeCondition", or.WrapWithProvider(_responseProvider)
            .And(hasBadgeCondition.WrapWithProvider(_responseProvider)));
        
        // Registered without wrapping, like IsFeatureSpin and IsAnyMultipleFeatureSpin.
        var isActualFeatureSpin = new CompositeResponseCondition<SpinResponse>(true, isAnyFeatureNext, onFreeSpinStartCondition);
        conditionProvider.RegisterCondition("IsFeatureSpinOrFreeSpinStart", isActualFeatureSpin);
        
        // Remaining spins are TotalFreeSpins minus the FreeSpins count. For example, with 10 in
        // total and 3 counted, 7 is positive and the condition holds. With 10 counted, it does
        // not.
        var isMultipleFeatureEnd = new ResponseFuncCondition<SpinResponse>(
            (c, _) => c.TotalFreeSpins - c.FreeSpins.Count > 0);
        
        conditionProvider.RegisterCondition("IsMultipleFeatureEnd", isMultipleFeatureEnd.WrapWithProvider(_responseProvider));
        
        var isAnyMultipleFeatureSpin = new CompositeResponseCondition<SpinResponse>(true, isAnyFeatureNext, isFeatureSpin);
        conditionProvider.RegisterCondition("IsAnyMultipleFeatureSpin", isAnyMultipleFeatureSpin);
        
        // Regular mode, a free-spin start, or any last-feature state satisfies the composite.
        var isRegularSpinModerOrFsStartOrFirstSpinMultipleFeature = new CompositeResponseCondition<SpinResponse>(true,
                                                   isRegularSpinMode, onFreeSpinStartCondition, isAnyLastFeatureSpin);
        conditionProvider.RegisterCondition("IsRegularSpinModerOrFsStartOrFirstSpinMultipleFeature",
            isRegularSpinModerOrFsStartOrFirstSpinMultipleFeature.WrapWithProvider(_responseProvider));
    }
}
