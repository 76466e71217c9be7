/*
 * Owns the scene nodes for sticky chips and fireworks, each kept in a dictionary keyed by field
 * position and placed in the holder node of that position. Initialize must run before anything
 * else: it takes the stage cancellation token and finds the holders, the stubs and four sounds.
 * Chip and firework UI is created lazily through the factory, and a creation cancelled by the
 * stage token leaves no entry, so later calls treat that position as empty. A stub is switched on
 * when something is shown in its holder and off after an explosion or reset. ResetAll empties the
 * holders and the dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Slot.Scene;
using TelmeRia.Shared;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.StagesBase;
using CancellationToken = System.Threading.CancellationToken;

namespace TelmeRia.Slot.Slot.Slot269.Sticky;

internal class Slot269StickyIconsUiControl : ISlot269StickyUiControl, IDisposable
{
    /// <summary>
    /// _coinHolders[position] and _stubs[position] are read directly by position number, so a
    /// position must be below the count of nodes the scene yields for these patterns.
    /// </summary>
    private const string HolderPattern = "holder_{0}";
    private const string StubPattern = "stub_{0}";

    private readonly IStageHolder _stage;
    private readonly ISlotSceneProvider _scene;
    private readonly SlotUiControlFactory _factory;

    private ISoundPlayerWrapper _landingSound;
    private ISoundPlayerWrapper _greenWinSound;
    private ISoundPlayerWrapper _redWinSound;
    private ISoundPlayerWrapper _updateSound;
    private List<ContainerNode> _coinHolders;
    private IList<ControlNode> _stubs;
    /// <summary>
    /// Taken once in Initialize from the stage current at that time.
    /// </summary>
    private CancellationToken _sct;

    private readonly IDictionary<int, Slot269ChipUiControlBase> _redChips =
        new Dictionary<int, Slot269ChipUiControlBase>();

    private readonly IDictionary<int, Slot269ChipUiControlBase> _greenChips =
        new Dictionary<int, Slot269ChipUiControlBase>();

    private readonly IDictionary<int, Slot269FireworkUiControl> _fireworks = new Dictionary<int, Slot269FireworkUiControl>();

    public Slot269StickyIconsUiControl(ISlotSceneProvider scene, SlotUiControlFactory factory, IStageHolder stage)
    {
        _stage = stage;
        _scene = scene;
        _factory = factory;
    }

    public void Initialize()
    {
        _sct = _stage.CurrentStage.StageCancellationToken;
        _stubs = _scene.SlotScene.FindAllByPattern<ControlNode>(StubPattern);
        _coinHolders = _scene.SlotScene.FindAllByPattern<ContainerNode>(HolderPattern);
        _landingSound = _scene.SoundScene.FindById<AbstractNode>("icon_landing_20_sound").GetSound().ToSoundWrapper();
        _greenWinSound = _scene.SoundScene.FindById<AbstractNode>("scatter_win_green").GetSound().ToSoundWrapper();
        _redWinSound = _scene.SoundScene.FindById<AbstractNode>("scatter_win_red").GetSound().ToSoundWrapper();
        _updateSound = _scene.SoundScene.FindById<AbstractNode>("prize_update").GetSound().ToSoundWrapper();
    }

    /// <summary>
    /// Creates only when the position has no entry; a cancellation is swallowed and leaves the key
    /// absent, while other exceptions propagate to the caller.
    /// </summary>
    private async Task CreateChipAsync<T>(int position, IDictionary<int, Slot269ChipUiControlBase> container)
        where T : Slot269ChipUiControlBase
    {
        if (!container.ContainsKey(position))
        {
            try
            {
                var ui = await _factory.CreateAndInitializeAsync<T>(_coinHolders[position], _sct);
                container.Add(position, ui);
            }
            catch (OperationCanceledException)
            {
            }
        }
    }

    /// <summary>
    /// async void: the caller returns before the fireworks exist, and ShowFirework for a position
    /// still being created does nothing.
    /// </summary>
    public async void PrepareStickyIcons(IList<int> positions)
    {
        foreach (var position in positions)
        {
            await CreateFireworkAsync(position);
        }
    }

    /// <summary>
    /// async void as well; red or green is chosen by premium, and updated is only passed through to
    /// Show. The early returns skip switching the stub on, so a stub lights only when a chip was
    /// actually shown.
    /// </summary>
    public async void SetStickyIcon(int position, double value, bool animated, bool premium, int jackpot, bool updated)
    {
        if (_sct.IsCancellationRequested)
        {
            return;
        }

        if (premium)
        {
            await CreateChipAsync<Slot269RedChipUiControl>(position, _redChips);
            // A cancelled creation leaves the key absent, so the chip is only indexed once it
            // exists.
            if (!_redChips.ContainsKey(position))
            {
                return;
            }

            SetRedChipText(position, value);
            _redChips[position].Show(animated, jackpot, updated);
        }
        else
        {
            await CreateChipAsync<Slot269GreenChipUiControl>(position, _greenChips);
            if (!_greenChips.ContainsKey(position))
            {
                return;
            }

            SetGreenChipText(position, value);
            _greenChips[position].Show(animated, jackpot, updated);
        }

        _stubs[position].PostStateMachineEvent("on");
    }

    /// <summary>
    /// Creates nothing: the text and update animation apply only when a chip of that colour already
    /// exists at the position.
    /// </summary>
    public void UpdateStickyIcon(int position, double value, bool premium)
    {
        if (premium)
        {
            SetRedChipText(position, value);

            if (_redChips.ContainsKey(position))
            {
                _redChips[position].Update();
            }
        }
        else
        {
            SetGreenChipText(position, value);

            if (_greenChips.ContainsKey(position))
            {
                _greenChips[position].Update();
            }
        }
    }

    private async Task CreateFireworkAsync(int position)
    {
        if (!_fireworks.ContainsKey(position))
        {
            try
            {
                var ui = await _factory.CreateAndInitializeAsync<Slot269FireworkUiControl>(_coinHolders[position], _sct);
                _fireworks.Add(position, ui);
            }
            catch (OperationCanceledException)
            {
            }
        }
    }

    /// <summary>
    /// A missing firework, not yet created or cancelled, is ignored without switching the stub on.
    /// </summary>
    public void ShowFirework(int position, int level)
    {
        if (_fireworks.ContainsKey(position))
        {
            _fireworks[position].Show(level);
            _stubs[position].PostStateMachineEvent("on");
        }
    }

    public AbstractIntervalAction GetWinAction(int position, bool premium, int jackpotId, bool updated)
    {
        if (premium && _redChips.ContainsKey(position))
        {
            return _redChips[position].GetWinAction(jackpotId, updated);
        }

        if (!premium && _greenChips.ContainsKey(position))
        {
            return _greenChips[position].GetWinAction(jackpotId, updated);
        }

        // A zero-length action keeps the caller's parallel list complete when no chip of that
        // colour exists.
        return new EmptyIntervalAction(0);
    }

    public AbstractIntervalAction GetWinSound(bool premium)
    {
        return premium
            ? new FuncIntervalAction(() => { _redWinSound.Play(); }, true)
            : new FuncIntervalAction(() => { _greenWinSound.Play(); }, true);
    }

    public void UnstickIcon(int position, bool premium)
    {
        if (premium)
        {
            if (_redChips.ContainsKey(position))
            {
                _redChips[position].Hide();
            }
        }
        else
        {
            if (_greenChips.ContainsKey(position))
            {
                _greenChips[position].Hide();
            }
        }
    }

    /// <summary>
    /// The firework entry stays in the dictionary after hiding, until ResetAll clears it.
    /// </summary>
    public async Task ExplodeAsync(int position, int level)
    {
        if (_sct.IsCancellationRequested || !_fireworks.ContainsKey(position))
        {
            return;
        }

        await _fireworks[position].WinAsync(level);
        _fireworks[position].Hide();
        _stubs[position].PostStateMachineEvent("off");
    }

    private void SetGreenChipText(int position, double value)
    {
        if (_greenChips.ContainsKey(position) && _greenChips[position] != null)
        {
            _greenChips[position].SetCoinValue(value);
        }
    }

    private void SetRedChipText(int position, double value)
    {
        if (_redChips.ContainsKey(position) && _redChips[position] != null)
        {
            _redChips[position].SetCoinValue(value);
        }
    }

    public void PlayLandingSound()
    {
        _landingSound.Play();
    }

    public void PlayUpdateSound()
    {
        _updateSound.Play();
    }

    /// <summary>
    /// Does nothing before Initialize, when the node lists are still null. Removing the holder
    /// children drops the chip and firework nodes, and clearing the dictionaries makes the next
    /// show create fresh UI.
    /// </summary>
    public void ResetAll()
    {
        if (_stubs == null || _coinHolders == null)
        {
            return;
        }

        foreach (var stub in _stubs)
        {
            stub.PostStateMachineEvent("off");
        }

        foreach (var holder in _coinHolders)
        {
            holder.RemoveAllChildren();
        }

        _fireworks.Clear();
        _greenChips.Clear();
        _redChips.Clear();
    }

    public void Dispose()
    {
        ResetAll();
    }
}
