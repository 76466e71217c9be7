/*
 * Keeps the visible slot and the active reel engines in step with respin mode and the game zone in
 * the current response. At game start it switches both from the restored response; after each
 * stopped spin it switches engines only when the next zone is above the active one; when a respin
 * icon starts landing it moves to the respin slot, and when respins end it moves back.
 * Slot199SlotSwitcher does the engine work and is built in Initialize from the environment's reel
 * engines and mappings, so Initialize has to run before any of these events.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.SlotCommon.Slot199;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common;
using RespinEvents = TelmeRia.Slot.Events.RespinEvents;
using IState = TelmeRia.Core.BaseGame.GameStateMachine.States.IState<TelmeRia.Core.ReelNetAPI.SpinResponse>;

namespace TelmeRia.Slot.Slot.Slot199.Components
{
    internal class Slot199SlotSwitcherComponent : ListenerSlotComponent, IListener<ReSpinIconStartLandingEvent>, 
        IListener<RespinEvents.End>
    {
        private readonly int _regularEngineIndex;
        
        private Slot199SlotSwitcher _slot199SlotSwitcher;
        private IList<Slot199ReelMapping> _reelsMappings;
        private IList<ReelEngine> _reelEngines;
        private ControlNode _regularSlot;
        private ControlNode _reSpinSlot;

        /// <summary>
        /// Both zone properties read the current response on every access, for the regular engine's
        /// index.
        /// </summary>
        private int ActiveGameZone => CurrentResponse.GetActiveGameZone(_regularEngineIndex);
        private int NextGameZone => CurrentResponse.GetNextGameZoneFeature(_regularEngineIndex);
        /// <summary>
        /// Any positive remaining respin count counts as respin mode.
        /// </summary>
        private bool IsReSpinsActive => CurrentResponse.ReSpinCount > 0;

        public Slot199SlotSwitcherComponent(Slot199Config baseConfig)
        {
            _regularEngineIndex = baseConfig.RegularEngineIndex;
        }

        public override void Initialize()
        {
            base.Initialize();
            
            // The cast throws if the environment is not a multi-engine one.
            var multiEngineMachineEnvironment = (MultiEngineMachineEnvironment) MachineEnvironment;
            ContainerNode slotScene = MachineEnvironment.SlotScene;
            _regularSlot = slotScene.FindById<ControlNode>("regular_slot");
            _reSpinSlot = slotScene.FindById<ControlNode>("respin_slot");
            
            // Cast throws if any mapping is not a Slot199ReelMapping.
            _reelsMappings = multiEngineMachineEnvironment.ReelMappings.Cast<Slot199ReelMapping>().ToList();
            _reelEngines = multiEngineMachineEnvironment.MultiReelEngines.ReelEngines;
            
            _slot199SlotSwitcher = new Slot199SlotSwitcher(_reelEngines, _reelsMappings);
        }

        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.InitGame.Entered += OnGameStarted;
            GameStateMachine.Stop.ParamedEntered += OnSpinCompleted;
        }

        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
            {
                GameStateMachine.InitGame.Entered -= OnGameStarted;
                GameStateMachine.Stop.ParamedEntered -= OnSpinCompleted;
            }
            
            base.Unsubscribe();
        }

        private void OnGameStarted()
        {
            // Unhooks itself, so only the first InitGame entry restores the layout.
            GameStateMachine.InitGame.Entered -= OnGameStarted;
            SwitchEngines(IsReSpinsActive, ActiveGameZone);
            SwitchSlot(IsReSpinsActive);
        }

        private void OnSpinCompleted(SpinResponse current, SpinResponse previous)
        {
            // With active zone 1 and next zone 2 the engines switch to zone 2; a next zone of 1 or
            // 0 keeps them as they are, and the visible slot is not changed here.
            if (NextGameZone > ActiveGameZone)
            {
                SwitchEngines(IsReSpinsActive, NextGameZone);
            }
        }

        private void SwitchEngines(bool isReSpinsActive, int activeGameZone)
        {
            _slot199SlotSwitcher.SwitchEngines(isReSpinsActive, activeGameZone);
        }

        public void Handle(ReSpinIconStartLandingEvent message)
        {
            SwitchSlotAndEngines(true);
        }

        public void Handle(RespinEvents.End message)
        {
            SwitchSlotAndEngines(false);
        }

        private void SwitchSlotAndEngines(bool isActive)
        {
            // Both directions take the next game zone, not the active one.
            SwitchEngines(isActive, NextGameZone);
            SwitchSlot(isActive);
        }
        
        private void SwitchSlot(bool isSlotActive)
        {
            // The outgoing slot is always hidden before the incoming one is shown.
            if (isSlotActive)
            {
                _regularSlot.PostStateMachineEvent("hide");
                _reSpinSlot.PostStateMachineEvent("show");
            }
            else
            {
                _reSpinSlot.PostStateMachineEvent("hide");
                _regularSlot.PostStateMachineEvent("show");
            }
        }
    }
}
