/*
 * Switches the slot between its regular and respin modes by wrapping a Slot253SlotSwitcher built
 * in Initialize. Each mode is tied to the reel engines listed for it in the switch engine config.
 * It is also tied to a scene node, slot_0 for regular and slot_1 for respin, driven by show and
 * hide events. Each switch first blanks the respin reels when entering respin mode and sets the
 * spin-stop footer state, then delegates. Initialize must therefore run before Switch, SwitchAsync
 * or CurrentMode.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using TelmeRia.Core;
using TelmeRia.Minigame.Service.Components;
using TelmeRia.Shared.Extensions;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.Scene;
using Monosyne.Scene.V3;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot269.SlotSwitcher
{
    internal class Slot269SlotSwitcherComponent : SlotComponent, ISlotSwitcher
    {
        private const int EmptyIconId = 13;

        public int CurrentMode => _slotSwitcher.CurrentMode;

        private readonly ISpinStopFooter _footer;
        private readonly ISlotSwitchEngineConfig _config;
        private readonly IMultiReelEngine _engineProvider;
        private readonly ISlotSceneProvider _slotSceneProvider;

        /// <summary>
        /// Null until Initialize runs.
        /// </summary>
        private ISlotSwitcher _slotSwitcher;
        private IReadOnlyList<ReelEngine> _regularEngines;
        private IReadOnlyList<ReelEngine> _respinEngines;

        public Slot269SlotSwitcherComponent(
            ISlotSceneProvider slotSceneProvider,
            IMultiReelEngine engineProvider,
            ISpinStopFooter footer,
            ISlotSwitchEngineConfig config)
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
            var engines = _engineProvider.ReelEngines;

            // Engine lists are resolved once here into fixed lists. Later changes to the engine
            // provider's list are not picked up.
            _regularEngines = _config.GetModeEngineIndexes(_config.RegularSlotMode)
                .Select(e => engines[e])
                .ToList();
            _respinEngines = _config.GetModeEngineIndexes(_config.RespinSlotMode)
                .Select(e => engines[e])
                .ToList();

            var regular = _slotSceneProvider.SlotScene.FindById<AbstractNode>("slot_0");
            var respin = _slotSceneProvider.SlotScene.FindById<AbstractNode>("slot_1");
            
            var switcher = new Slot253.SlotSwitcher.Slot253SlotSwitcher(
                new List<SlotActivationInfo>
                {
                    new SlotActivationInfo(_config.RegularSlotMode,
                        _regularEngines,
                        regular.GetArray(), "show", "hide"),
                    new SlotActivationInfo(
                        _config.RespinSlotMode,
                        _respinEngines,
                        respin.GetArray(), "show", "hide")
                });

            switcher.Initialize();

            return switcher;
        }

        public void Switch(int mode)
        {
            // Icons are reset and the footer changed before the wrapped switcher runs, so the
            // respin reels are already blank when they are shown.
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
            // Only entering respin mode resets icons. Switching to regular mode leaves the reels
            // as they are.
            if (mode != _config.RespinSlotMode)
            {
                return;
            }

            foreach (var reelEngine in _respinEngines)
            {
                // Row 0 of every reel in every respin engine is set to EmptyIconId.
                for (var i = 0; i < reelEngine.ReelConfig.ReelCount; ++i)
                {
                    reelEngine.SetIconId(i, 0, EmptyIconId);
                }
            }
        }

        private void SwitchFooterState(int mode)
        {
            // Without a footer or its SlotFooter there is nothing to update, and the mode switch
            // still proceeds.
            if (_footer?.SlotFooter == null)
            {
                return;
            }

            // Regular mode puts the footer in idle spin. Every other mode, including respin, puts
            // it in busy stop.
            if (mode == _config.RegularSlotMode)
            {
                _footer.ToIdleSpin();
            }
            else
            {
                _footer.ToBusyStop();
            }
        }
    }
}
