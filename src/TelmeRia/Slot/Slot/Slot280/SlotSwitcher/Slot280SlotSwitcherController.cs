/*
 * Moves the slot between base game, free spins and re-spins modes. Each activation first stores
 * the mode in that phase's mode holder. It then switches the icon models to the mode and has the
 * shared switcher change the visible reel set. The switcher is built once, on first use, from
 * every slot configuration, so the scene and the configurator must be ready before the first
 * activation. The synchronous and async methods of each phase differ only in how they call the
 * switcher.
 */
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot280.SelectGame;
using TelmeRia.Slot.Slot.Slot280.SlotConfiguration;
using TelmeRia.Slot.Slot.Slot280.SlotConfiguration.Configurations;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes.ModeHolders;
using TelmeRia.Slot.Slot.Slot280.IconModel;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;

using Monosyne.Scene.V3;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using XLog;
using Extensions = Monosyne.Ext.NodeExtensions;

namespace TelmeRia.Slot.Slot.Slot280.SlotSwitcher
{
    internal class Slot280SlotSwitcherController : ISlot280SlotSwitcherController
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("Slot280SlotSwitcherController");

        private readonly Slot280SlotConfigurator _slotConfigurator;
        private readonly ISlotSceneProvider _sceneProvider;
        private readonly Slot280BaseGameModeHolder _baseGameModeHolder;
        private readonly Slot280FreeSpinsModeHolder _freeSpinsModeHolder;
        private readonly Slot280ReSpinsModeHolder _reSpinsModeHolder;
        private readonly Slot280IconModelStorage _iconModelStorage;

        /// <summary>
        /// This is lazy because building it looks up scene nodes and engines, which exist only
        /// after scene setup.
        /// </summary>
        private readonly Lazy<ISlotSwitcher> _switcher;

        public Slot280SlotSwitcherController(Slot280SlotConfigurator slotConfigurator, ISlotSceneProvider sceneProvider, Slot280BaseGameModeHolder baseGameModeHolder, Slot280FreeSpinsModeHolder freeSpinsModeHolder, Slot280ReSpinsModeHolder reSpinsModeHolder, Slot280IconModelStorage iconModelStorage)
        {
            _slotConfigurator = slotConfigurator;
            _sceneProvider = sceneProvider;
            _baseGameModeHolder = baseGameModeHolder;
            _freeSpinsModeHolder = freeSpinsModeHolder;
            _reSpinsModeHolder = reSpinsModeHolder;
            _iconModelStorage = iconModelStorage;

            _switcher = new Lazy<ISlotSwitcher>(CreateSwitcher);
        }

        /// <summary>
        /// Initialize is called here so the switcher never hands out an empty controller list.
        /// </summary>
        private ISlotSwitcher CreateSwitcher()
        {
            var switcher = new Slot280SlotSwitcher(_slotConfigurator.SlotConfigurations.Select(x => GetActivationInfo(x)).ToList());
            switcher.Initialize();

            return switcher;
        }

        private Slot280SlotActivationInfo GetActivationInfo(ISlot280SlotConfiguration configuration)
        {
            var switcherConfig = configuration.SwitcherConfig;
            // Each mode has exactly one holder node, found by the name in its switcher config.
            var slotHolder = _sceneProvider.SlotScene.FindById<AbstractNode>(switcherConfig.HolderName);
            var slotEngines = _slotConfigurator.GetEnginesByMode(configuration.Mode).ToList();

            // The mode enum is cast to int because the switcher compares plain integers, so the
            // values passed to Switch and SwitchAsync must use the same cast.
            return new Slot280SlotActivationInfo((int)configuration.Mode, slotEngines, new List<AbstractNode> { slotHolder }, switcherConfig.ActiveState, switcherConfig.InactiveState, switcherConfig.AnimActiveState, switcherConfig.AnimInactiveState);
        }

        public void ActivateBaseGame(Slot280GameMode mode)
        {
            Log.Info($"ActivateBaseGame({mode})");
            // The holder ignores modes that aren't in its mapping. A free spins mode passed here
            // leaves the base game holder as it was, while the icons and reels still switch.
            _baseGameModeHolder.CurrentMode = mode;
            _iconModelStorage.SwitchIconsToMode(mode);
            // This is the synchronous switch of the switcher base class, unlike the async methods
            // below, which await animations.
            _switcher.Value.Switch((int)mode);
        }

        public Task ActivateBaseGameAsync(Slot280GameMode mode, CancellationToken token)
        {
            Log.Info($"ActivateBaseGameAsync({mode})");
            _baseGameModeHolder.CurrentMode = mode;
            _iconModelStorage.SwitchIconsToMode(mode);
            return _switcher.Value.SwitchAsync((int)mode, token);
        }

        public void ActivateFreeSpins(Slot280GameMode mode)
        {
            Log.Info($"ActivateFreeSpins({mode})");
            _freeSpinsModeHolder.CurrentMode = mode;
            _iconModelStorage.SwitchIconsToMode(mode);
            _switcher.Value.Switch((int)mode);
        }

        public Task ActivateFreeSpinsAsync(Slot280GameMode mode, CancellationToken token)
        {
            Log.Info($"ActivateFreeSpinsAsync({mode})");
            _freeSpinsModeHolder.CurrentMode = mode;
            _iconModelStorage.SwitchIconsToMode(mode);

            return _switcher.Value.SwitchAsync((int)mode, token);
        }

        public void ActivateReSpins(Slot280GameMode mode)
        {
            Log.Info($"ActivateReSpins({mode})");
            _reSpinsModeHolder.CurrentMode = mode;
            _iconModelStorage.SwitchIconsToMode(mode);
            _switcher.Value.Switch((int)mode);
        }

        public Task ActivateReSpinsAsync(Slot280GameMode mode, CancellationToken token)
        {
            Log.Info($"ActivateReSpinsAsync({mode})");
            _reSpinsModeHolder.CurrentMode = mode;
            _iconModelStorage.SwitchIconsToMode(mode);
            return _switcher.Value.SwitchAsync((int)mode, token);
        }

        public async Task ActivateReSpinsAndKeepIconsAsync(Slot280GameMode mode, CancellationToken token)
        {
            Log.Info($"ActivateReSpinsAndKeepIconsAsync({mode})");
            _reSpinsModeHolder.CurrentMode = mode;
            // Icons for the new mode are set up without removing the current ones, so both sets
            // exist while the switch animates.
            _iconModelStorage.InitializeIconsForMode(mode);
            await _switcher.Value.SwitchAsync((int)mode, token);
            // The old icon sets are dropped only after the switch completes. If SwitchAsync
            // throws, they stay in place.
            _iconModelStorage.DeinitializeIconsExceptMode(mode);
        }
    }
}
