/*
 * Keeps the value of each sticky chip by field position and turns response data into calls on the
 * sticky UI control. Initialize must run first: it sets up the UI and subscribes to reel stops,
 * and each stop shows fireworks that landed on that reel. PrepareFlyIcons creates firework UI, and
 * ShowStickyIcons adds chips that are new in the current response. ShowExplosionsAsync removes
 * fireworks one by one and multiplies the stored values of chips around them. GetWinAction builds
 * the closing win animation and counter update. UnstickIcons clears the UI and the stored values,
 * and Dispose drops the reel-stop handler.
 */
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot253.Sticky;
using TelmeRia.Slot.Slot.Slot269.Chips;
using TelmeRia.Slot.Slot.Slot269.Config;
using TelmeRia.Slot.Slot.Slot269.FeatureBet;
using TelmeRia.Slot.Slot.Slot269.Respin;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot269.Sticky;

using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

internal class Slot269StickyIconsController : IStickyIconsController, ISlot269FireworksController
{
    private readonly IGameFieldModifier _modifier;
    private readonly Slot269BetManager _betManager;
    private readonly IMultiReelEngine _reelEngines;
    private readonly ISlot269ChipsConfig _chipsConfig;
    private readonly IChipsValuesProvider _valuesProvider;
    private readonly ISlot269StickyUiControl _stickyControl;
    private readonly IFireworkPositionsCalculator _calculator;
    private readonly Slot269RespinWinStorageController _winController;
    private readonly IResponseProvider<SpinResponse> _responseProvider;
    /// <summary>
    /// Position to the chip value last stored; entries are only added when absent, changed only by
    /// firework multipliers, and emptied by UnstickIcons, so this is also the set of chips a
    /// firework can boost.
    /// </summary>
    private readonly IDictionary<int, long> _storedIcons = new Dictionary<int, long>();

    public Slot269StickyIconsController(ISlot269StickyUiControl stickyControl, IResponseProvider<SpinResponse> responseProvider, IGameFieldModifier modifier, IChipsValuesProvider valuesProvider, IMultiReelEngine reelEngines, Slot269RespinWinStorageController winController, IFireworkPositionsCalculator calculator, Slot269BetManager betManager, ISlot269ChipsConfig chipsConfig)
    {
        _modifier = modifier;
        _calculator = calculator;
        _betManager = betManager;
        _reelEngines = reelEngines;
        _chipsConfig = chipsConfig;
        _stickyControl = stickyControl;
        _winController = winController;
        _valuesProvider = valuesProvider;
        _responseProvider = responseProvider;
    }

    public void Initialize()
    {
        _stickyControl.Initialize();
        // Each call adds one handler, and Dispose removes one, so Initialize and Dispose are
        // expected to pair.
        _reelEngines.ReelStopped += ReelEnginesOnReelStopped;
    }

    public void PrepareFlyIcons()
    {
        // Firework UI is created for every firework on the current field before the force-finish
        // check, so ShowFirework on reel stops can find it.
        _stickyControl.PrepareStickyIcons(GetFireworksPositions());

        // The round ended (current 0 respins, previous more than 0) without a sticky list in the
        // current response, so every position not already sticky is filled without animation.
        if (_responseProvider.Current.ReSpinCount == 0 && _responseProvider.Previous.ReSpinCount > 0 &&
            _responseProvider.Current.StickyIndexes.IsNullOrEmpty())
        {
            PrepareIconsForForceFinish();
        }
    }

    private void PrepareIconsForForceFinish()
    {
        // The count of green chip ids serves as the number of positions; e.g. 15 ids with previous
        // sticky {0, 3} gives 1, 2, 4 … 14.
        var toUpdate = Enumerable.Range(0, _chipsConfig.GreenChipsIds.Count)
            .Except(_responseProvider.Previous.StickyIndexes).ToList();

        SetStickyIcons(_responseProvider.Current, toUpdate);
    }

    private void ReelEnginesOnReelStopped(EngineInfo engine, int reel)
    {
        // Only fireworks on the reel that just stopped; FireworkIcons maps the icon id to its
        // level, which is passed as the firework's target.
        var icons = _responseProvider.Current.FindIcons(_chipsConfig.FireworkIcons.Keys
            .ToArray()).Where(x => x.Reel == reel).ToList();

        foreach (var icon in icons)
        {
            var target = _chipsConfig.FireworkIcons[icon.DrawableIndex];
            var position = _calculator.GetPosition(icon.Reel, icon.Line);

            _stickyControl.ShowFirework(position, target);
        }
    }

    public void ShowStickyIcons()
    {
        SetStickyIconsAnimated(_responseProvider.Current, _responseProvider.Previous);
    }

    public void RestoreStickyIcons()
    {
        SetStickyIcons(_responseProvider.Current, _responseProvider.Current.StickyIndexes);
    }

    public void UnstickIcons()
    {
        _stickyControl.ResetAll();
        _storedIcons.Clear();
    }

    /// <summary>
    /// Sets chips without animation; the feature-bet flag goes into the UI's premium argument (red
    /// or green chip), and membership in the dynamic-icon list goes into its updated argument.
    /// </summary>
    private void SetStickyIcons(SpinResponse response, IList<int> positions)
    {
        var updated = GetUpdatedChips();

        foreach (var position in positions)
        {
            var premium = updated.Contains(position);
            var iconId = response.GetIconByPosition(position);
            var value = _valuesProvider.GetTotalValue(position);
            var jackpot = _chipsConfig.GreenJackpotsIds.Contains(iconId) || _chipsConfig.RedJackpotsIds.Contains(iconId)
                ? GetJackpotIdByPosition(position)
                : -1;

            _stickyControl.SetStickyIcon(position, value, false, _betManager.IsDefaultFeatureBet, jackpot, premium);

            // An existing entry is kept, so a value already raised by a firework is not
            // overwritten here, even though the UI shows the freshly read total.
            if (!_storedIcons.ContainsKey(position))
            {
                _storedIcons.Add(position, value);
            }
        }
    }

    private void SetStickyIconsAnimated(SpinResponse current, SpinResponse previous)
    {
        // Only positions new to the current sticky list, deduplicated by Except; e.g. current {1,
        // 4, 7} and previous {1} gives {4, 7}.
        var toUpdate = current.StickyIndexes.Except(previous.StickyIndexes).ToList();
        var chipsTotalValues = _valuesProvider.GetChipValues();

        foreach (var position in toUpdate)
        {
            var iconId = current.GetIconByPosition(position);

            // Fireworks never get a chip, so they never enter _storedIcons and cannot be boosted.
            if (_chipsConfig.FireworkIcons.Keys.Contains(iconId))
            {
                continue; // skip fireworks
            }

            // The value from the GetChipValues snapshot wins; the provider's total is the fallback
            // when that position has no entry.
            var value = chipsTotalValues.ContainsKey(position)
                ? chipsTotalValues[position]
                : _valuesProvider.GetTotalValue(position);

            var jackpot = _chipsConfig.GreenJackpotsIds.Contains(iconId) || _chipsConfig.RedJackpotsIds.Contains(iconId)
                ? GetJackpotIdByPosition(position)
                : -1;

            _stickyControl.SetStickyIcon(position, value, false, _betManager.IsDefaultFeatureBet, jackpot, false);

            if (!_storedIcons.ContainsKey(position))
            {
                _storedIcons.Add(position, value);
            }
        }

        // The count includes skipped fireworks, so the landing sound plays once even when only
        // fireworks were new.
        if (toUpdate.Count > 0)
        {
            _stickyControl.PlayLandingSound();
        }
    }

    /// <summary>
    /// Returns the jackpot index relative to the first id of its list, green checked first; e.g.
    /// green ids [50, 51, 52] and icon 52 give 2, and a non-jackpot gives -1.
    /// </summary>
    private int GetJackpotIdByPosition(int position)
    {
        var iconId = _responseProvider.Current.GetIconByPosition(position);
        var isJackpot = _chipsConfig.GreenJackpotsIds.Contains(iconId) ||
                        _chipsConfig.RedJackpotsIds.Contains(iconId);

        if (!isJackpot)
        {
            return -1;
        }

        var offset = _chipsConfig.GreenJackpotsIds.Contains(iconId)
            ? _chipsConfig.GreenJackpotsIds.First()
            : _chipsConfig.RedJackpotsIds.First();

        return iconId - offset;
    }

    /// <summary>
    /// Fireworks are handled one after another: the icon is removed from the field, its explosion
    /// is awaited, and then neighbours are boosted only when the level is above 0. Level 0 explodes
    /// but changes no value.
    /// </summary>
    public async Task ShowExplosionsAsync(CancellationToken token)
    {
        var icons = _responseProvider.Current.FindIcons(_chipsConfig.FireworkIcons.Keys.ToArray());

        foreach (var icon in icons)
        {
            var level = _chipsConfig.FireworkIcons[icon.DrawableIndex];
            var position = _calculator.GetPosition(icon.Reel, icon.Line);

            _modifier.RemoveIcon(icon.Reel, icon.Line);

            await _stickyControl.ExplodeAsync(position, level);

            if (level > 0)
            {
                UpdateChipValues(position, level);
            }
        }
    }

    private void UpdateChipValues(int center, int multiplier)
    {
        // Jackpot icons are mapped through the same calculator as the affected positions, so the
        // two can be compared directly.
        var affectedPositions = _calculator.GetAffectedPositions(center);
        var jackpotIds = _chipsConfig.GreenJackpotsIds.Union(_chipsConfig.RedJackpotsIds).ToList();
        var jackpotPositions = _responseProvider.Current.FindIcons(jackpotIds)
            .Select(x => _calculator.GetPosition(x.Reel, x.Line)).ToList();

        foreach (var position in affectedPositions)
        {
            if (!_storedIcons.ContainsKey(position) || jackpotPositions.Contains(position))
            {
                continue;
            }

            // The multiplier is level + 1, so level 2 turns a stored 100 into 300; positions
            // without a stored value and jackpot positions are left untouched.
            var value = _storedIcons[position] * (multiplier + 1);

            _stickyControl.UpdateStickyIcon(position, value, _betManager.IsDefaultFeatureBet);
            _storedIcons[position] = value;
        }

        // The sound depends only on the affected area, so it plays even when every affected
        // position was skipped.
        if (!affectedPositions.IsNullOrEmpty())
        {
            _stickyControl.PlayUpdateSound();
        }
    }

    public AbstractIntervalAction GetWinAction()
    {
        var toUpdate = _responseProvider.Current.StickyIndexes;

        // With no sticky list, every position counts toward the win, matching the force-finish
        // fill.
        if (toUpdate.IsNullOrEmpty())
        {
            toUpdate = Enumerable.Range(0, _chipsConfig.GreenChipsIds.Count).ToList();
        }

        var updatedChips = GetUpdatedChips();

        // The counter restarts from the previous response's free-spins amount before this chip
        // total is added.
        _winController.ResetWin((long)_responseProvider.Previous.FreeSpinsAmount);

        long amount = 0;
        var jackpotIds = _chipsConfig.GreenJackpotsIds.Union(_chipsConfig.RedJackpotsIds).ToList();
        var actions = new List<AbstractIntervalAction>();

        // Sorted ascending so the chip actions are built in position order.
        toUpdate.Sort();

        foreach (var position in toUpdate)
        {
            var premium = updatedChips.Contains(position);
            var isJackpot = jackpotIds.Contains(_responseProvider.Current.GetIconByPosition(position));
            var jackpot = isJackpot ? GetJackpotIdByPosition(position) : -1;

            actions.Add(_stickyControl.GetWinAction(position, _betManager.IsDefaultFeatureBet, jackpot, premium));

            // jackpot adding already is counted in win controller
            if (!isJackpot)
            {
                // E.g. chips worth 100 and 200 plus one jackpot give an amount of 300.
                amount += _valuesProvider.GetTotalValue(position);
            }
        }

        actions.Add(_stickyControl.GetWinSound(_betManager.IsDefaultFeatureBet));

        var sequence = _winController.GetUpdateAction(amount);

        // All chip animations and the win sound run together, and only then does the win counter
        // update.
        return new SequenceInterval(
            new ParallelInterval(actions),
            sequence
        );
    }

    private IList<int> GetUpdatedChips()
    {
        // Positions of dynamic icons with an id above 0; these are the chips marked as updated.
        return _responseProvider.Current.GetDynamicIcons().Where(x => x.id > 0).Select(x => x.position).ToList();
    }

    private IList<int> GetFireworksPositions()
    {
        var icons = _responseProvider.Current.FindIcons(_chipsConfig.FireworkIcons.Keys.ToArray());

        return icons.Select(x => _calculator.GetPosition(x.Reel, x.Line)).ToList();
    }

    public void Dispose()
    {
        _reelEngines.ReelStopped -= ReelEnginesOnReelStopped;
    }
}
