/*
 * Slot component that builds a Slot242SlotSwitcher when it is initialized, and forwards mode
 * queries and switch requests to it. The switcher is built from the machine environment's reel
 * engines, the respin counter panel, the slot scene and the config. Initialize must run before
 * CurrentMode, Switch, SwitchAsync or GetSwitchAction is used, because until then the switcher
 * field is null.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.SlotCommon.Slot242;
using Monosyne.Actions.Interval;
using Monosyne.Scene.Common.Interfaces;

namespace TelmeRia.Slot.Slot.Slot242.SlotSwitcher
{
    internal class Slot242SlotSwitcherComponent : SlotComponent, IActionSlotSwitcher
    {
        private readonly Slot242Config _slotConfig;
        private readonly ISlot137RespinCounterPanel _counterPanel;
        private readonly ISlotSceneProvider _slotSceneProvider;
        private IActionSlotSwitcher _slotSwitcher;
        /// <summary>
        /// Throws NullReferenceException before Initialize has run.
        /// </summary>
        public int CurrentMode => _slotSwitcher.CurrentMode;

        public Slot242SlotSwitcherComponent(Slot242Config slotConfig, ISlot137RespinCounterPanel counterPanel,
            ISlotSceneProvider slotSceneProvider)
        {
            _slotConfig = slotConfig;
            _counterPanel = counterPanel;
            _slotSceneProvider = slotSceneProvider;
        }

        public override void Initialize()
        {
            base.Initialize();
            // The cast throws InvalidCastException if the environment is not a
            // MultiEngineMachineEnvironment.
            var env = (MultiEngineMachineEnvironment) MachineEnvironment;
            _slotSwitcher = CreateSlotSwitcher(env.MultiReelEngines.ReelEngines);
        }

        private IActionSlotSwitcher CreateSlotSwitcher(System.Collections.ObjectModel.ReadOnlyCollection<Core.ReelEngine> reelEngines)
        {
            // RegularEngineIndex is passed as both the animation engine index and the regular
            // engine index, and the respin config serves as the switch config.
            var slotSwitcher = new Slot242SlotSwitcher(reelEngines, _counterPanel,
                _slotSceneProvider.SlotScene, _slotConfig.Regular.RegularEngineIndex,
                _slotConfig.Regular.RegularEngineIndex, _slotConfig.Respins);
            // The switcher is initialized before it is stored, so forwarded calls never reach an
            // uninitialized switcher.
            slotSwitcher.Initialize();
            return slotSwitcher;
        }

        public void Switch(int mode)
        {
            _slotSwitcher.Switch(mode);
        }

        public Task SwitchAsync(int mode, CancellationToken token)
        {
            return _slotSwitcher.SwitchAsync(mode, token);
        }

        public AbstractIntervalAction GetSwitchAction(int mode)
        {
            return _slotSwitcher.GetSwitchAction(mode);
        }
    }
}
