/*
 * Wraps a Slot253SlotSwitcher for the game's regular and respin modes. Initialize maps each mode's
 * configured engine indexes to reel engines, pairs them with the slot_0 or slot_1 scene root and
 * the "show"/"hide" states, and builds the inner switcher. Each switch does three steps in order:
 * it blanks the respin reels when entering respin mode, then sets the footer, and only then passes
 * the switch to the inner switcher.
 */
using TelmeRia.Core;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.Scene;
using Monosyne.Scene.V3;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot253.SlotSwitcher;

internal class Slot253SlotSwitcherComponent : SlotComponent, ISlotSwitcher
{
    public int CurrentMode
    {
        // Only valid after Initialize, because the inner switcher is created there.
        get { return _slotSwitcher.CurrentMode; }
    }

    private readonly Slot253Config _config;
    private readonly ISpinStopFooter _footer;
    private readonly IMultiReelEngine _engineProvider;
    private readonly ISlotSceneProvider _slotSceneProvider;
    private ISlotSwitcher _slotSwitcher;

    private IReadOnlyList<ReelEngine> _regularEngines;
    private IReadOnlyList<ReelEngine> _respinEngines;

    public Slot253SlotSwitcherComponent(ISlotSceneProvider slotSceneProvider,
        IMultiReelEngine engineProvider, ISpinStopFooter footer, Slot253Config config)
    {
        _slotSceneProvider = slotSceneProvider;
        _engineProvider = engineProvider;
        _footer = footer;
        _config = config;
    }
    
    public override void Initialize()
    {
        base.Initialize();
        _slotSwitcher = CreateSlotSwitcher();
    }

    private ISlotSwitcher CreateSlotSwitcher()
    {
        var config = _config.SwitcherConfig;
        var engines = _engineProvider.ReelEngines;
        
        // Each configured index selects an engine from the multi-engine's list. The resulting
        // lists are kept so ResetIcons can reach the respin engines later.
        _regularEngines = config.GetModeEngineIndexes(config.RegularSlotMode).Select(e => engines[e]).ToList();
        _respinEngines = config.GetModeEngineIndexes(config.RespinSlotMode).Select(e => engines[e]).ToList();

        var baseRoot = _slotSceneProvider.SlotScene.FindById<AbstractNode>("slot_0");
        var respinRoot = _slotSceneProvider.SlotScene.FindById<AbstractNode>("slot_1");

        var modeInfos = new List<SlotActivationInfo>()
        {
            new SlotActivationInfo(config.RegularSlotMode, _regularEngines,
                baseRoot.GetArray(), "show", "hide"),
            new SlotActivationInfo(config.RespinSlotMode, _respinEngines,
                respinRoot.GetArray(), "show", "hide")
        };

        var switcher = new Slot253SlotSwitcher(modeInfos);

        // Builds the inner switcher's activation controllers before the switcher is returned for
        // use.
        switcher.Initialize();
        
        return switcher;
    }
    
    public void Switch(int mode)
    {
        ResetIcons(mode);
        SwitchFooterState(mode);
        _slotSwitcher.Switch(mode);
    }

    public Task SwitchAsync(int mode, CancellationToken token)
    {
        ResetIcons(mode);
        SwitchFooterState(mode);
        return _slotSwitcher.SwitchAsync(mode, token);
    }
    
    private void ResetIcons(int mode)
    {
        // Icons are reset only when switching to respin mode. Each reel of every respin engine
        // gets EmptyIconId at row 0.
        if (mode != _config.SwitcherConfig.RespinSlotMode) return;
        foreach (var reelEngine in _respinEngines)
        {
            for (int i = 0; i < reelEngine.ReelConfig.ReelCount; i++)
            {
                reelEngine.SetIconId(i, 0, _config.EmptyIconId);
            }
        }
    }
    
    private void SwitchFooterState(int mode)
    {
        // If there is no footer or no footer scene, the footer is left untouched.
        if (_footer?.SlotFooter == null) return;
        // Regular mode returns the footer to idle spin. Any other mode, including respin, puts it
        // into busy stop.
        if (mode == _config.SwitcherConfig.RegularSlotMode)
        {
            _footer.ToIdleSpin();
        }
        else
        {
            _footer.ToBusyStop();
        }
    }
}
