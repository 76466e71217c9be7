/*
 * Picks the reel strips each regular-spin engine spins with, based on the current bet, and sets
 * free-spin strips when free spins start. On the first InitGame entry it builds one entry per
 * regular engine and denomination level; the first two levels get copies of the default strips
 * with some scatter icons replaced. Each BetChanged event then re-selects strips per engine.
 * Initialize must set the bet manager before InitGame is entered. The InitGame handler must run
 * before any BetChanged, because UpdateReels reads the list it builds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.SlotCommon.Slot134;
using TelmeRia.Slot.Events.BetEvents;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot141.Denomination;
using TelmeRia.Slot.Slot.Slot141.Reels;
using Slots.Common;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot141;

internal class Slot141GameConfigIconEnumeratorComponent : MultiEngineIconEnumeratorComponent
        , IListener<BetChanged>
{
    /// <summary>
    /// Exclusive upper bound for Random.Next in GetReelsWithReplacedIcons.
    /// </summary>
    private const int MaxLowIconIndex = 13;
    private readonly IReelsSubstituteHelper _helper;
    /// <summary>
    /// One entry per regular engine and denomination level. Stays null until InitGame is entered.
    /// </summary>
    private IList<DenominationReels>? _denominationReels;

    private GameFeatureManager? _betManager;

    public Slot141GameConfigIconEnumeratorComponent(IReelsSubstituteHelper helper)
    {
        _helper = helper;
    }
    public override void Subscribe()
    {
        base.Subscribe();

        MachineEnvironment.EventAggregator.AddListener(this);

        GameStateMachine.InitGame.ParamedEntering += InitGameOnParamedEntering;
        GameStateMachine.FreeSpin.ParamedEntering += FreeSpin_ParamedEntering;
    }

    public override void Initialize()
    {
        base.Initialize();
        _betManager = MachineEnvironment.BetManager;
    }

    public override void Unsubscribe()
    {
        MachineEnvironment.EventAggregator.RemoveListener(this);
        if (GameStateMachine != null)
        {
            GameStateMachine.InitGame.ParamedEntering -= InitGameOnParamedEntering;
            GameStateMachine.FreeSpin.ParamedEntering -= FreeSpin_ParamedEntering;
        }

        base.Unsubscribe();
    }

    public void Handle(BetChanged e)
    {
        UpdateReels(e.Count);
    }

    /// <summary>
    /// Random.Next excludes its upper bound. Engines 0 and 1 therefore get icons 7..12, and engines
    /// 2 and up get 24..29 (7 + 17 = 24, up to 24 + 6 exclusive).
    /// </summary>
    protected override Func<int, int>? GetIconsRandomFunc(int engineIndex)
    {
        var startIcon = 7;
        if (engineIndex >= 2)
        {
            startIcon += 17;
        }

        return (i) => Random.Next(startIcon, startIcon + 6);
    }

    private void InitGameOnParamedEntering(SpinResponse current, SpinResponse previous)
    {
        // Detaches first, so the denomination table is built only on the first InitGame entry.
        GameStateMachine.InitGame.ParamedEntering -= InitGameOnParamedEntering;

        var denominationFeature = CurrentResponse.GetDenominationFeature(); ;

        _denominationReels = new List<DenominationReels>();

        foreach (var engineIndex in Slot141Constants.RegularSpinEngines)
        {
            // Levels 0 and 1 get altered strips; every later level reuses the engine's default
            // strips, as GetRegularReels decides.
            for (var i = 0; i < denominationFeature.Count; i++)
            {
                var bet = _betManager!.GetBetValue(denominationFeature[i]);

                var item = new DenominationReels
                {
                    EngineIndex = engineIndex,
                    Bet = bet,
                    Reels = GetRegularReels(i, engineIndex)
                };
                _denominationReels!.Add(item);
            }
        }

        // Applies the current bet at once, so engines start on strips that match it.
        UpdateReels(_betManager!.FeatureValue);
    }

    private void FreeSpin_ParamedEntering(SpinResponse current, SpinResponse previous)
    {
        // Each engine's strips come from the helper, using the free spin mode, the current free
        // spin count and that engine's free-spin reels.
        for (var i = 0; i < _iconEnumerators.Count; i++)
        {
            var reels = _helper.GetFreeSpinsReels(current.freeSpinModeId, current.CurrentFreeSpins, _multiFreeSpinReels![i]);
            _iconEnumerators[i].SetSpinedReels(reels);
        }
    }

    protected override void OnStartGeneralFreeSpins(SpinResponse spinResponse)
    {
        // replacing parent behavour
    }

    private List<List<int>> GetRegularReels(int denominationIndex, int engineIndex)
    {
        switch (denominationIndex)
        {
            case 0:
                return GetWalkingWildReels(engineIndex);

            case 1:
                return GetWheelOfFortuneReels(engineIndex);

            default:
                return _multiRegularSpinReels![engineIndex];
        }
    }

    /// <summary>
    /// Lowest denomination level: both the auto-spin and the respin scatters are replaced with low
    /// icons.
    /// </summary>
    private List<List<int>> GetWalkingWildReels(int engineIndex)
    {
        return GetReelsWithReplacedIcons(_multiRegularSpinReels![engineIndex],
            new[] {Slot141Constants.AutoSpinScatterIndex, Slot141Constants.RespinScatterIndex}.ConvertToArray());
    }

    /// <summary>
    /// Second level: only the auto-spin scatter is replaced, so the respin scatter can still land.
    /// </summary>
    private List<List<int>> GetWheelOfFortuneReels(int engineIndex)
    {
        return GetReelsWithReplacedIcons(_multiRegularSpinReels![engineIndex], new[] {Slot141Constants.AutoSpinScatterIndex}.ConvertToArray());
    }

    private List<List<int>> GetReelsWithReplacedIcons(List<List<int>> defaultReels, IList<int> icons)
    {
        // Works on a deep copy, so the default strips in _multiRegularSpinReels stay unchanged for
        // other levels.
        var reels = Slot141Helper.CopyReels(defaultReels);
        foreach (var reel in reels)
        {
            for (var i = 0; i < reel.Count; i++)
            {
                if (icons.Contains(reel[i]))
                {
                    reel[i] = Random.Next(7, MaxLowIconIndex); // 7 to 12, Not 13
                }
            }
        }

        return reels;
    }

    private void UpdateReels(long bet)
    {
        foreach (var denominationReel in _denominationReels!)
        {
            // An entry is active once the bet reaches its threshold. For example, with thresholds
            // 100, 500 and 1000, a bet of 600 activates the first two.
            var isActive = bet >= denominationReel.Bet;
            if (denominationReel.IsActive != isActive)
            {
                denominationReel.IsActive = isActive;
            }
        }

        var enginesWithReels = _denominationReels!.GroupBy(item => item.EngineIndex);
        foreach (var checkedReel in enginesWithReels)
        {
            // Takes the last active entry in denomination order; in the example above, that is the
            // 500 level's strips. Each engine needs at least one active entry, because Last throws
            // otherwise.
            var reels = checkedReel.Last(item => item.IsActive).Reels;
            _iconEnumerators[checkedReel.Key].SetSpinedReels(reels);
        }
    }
}
