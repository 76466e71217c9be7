/*
 * Puts a cheat area over the reels and turns its swipe into a spin press. ProcessEnvironment
 * creates the area, attaches it under the icons-holder placeholder when that exists, and publishes
 * it on the environment. It also caches the reels game and slot state that OnCheat checks. As a
 * CheatEvent listener it stores the latest cheat on the area. Unsubscribe detaches the listener
 * and swipe handler, and Dispose disposes the area.
 */
using TelmeRia.Core.BaseGame;
using TelmeRia.Slot.CheatArea;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Slot.Events;
using Monosyne;
using Monosyne.Components;
using Slots.Common;
using TelmeRia.Slot.SlotCommon.Slot49;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using FooterEvents = TelmeRia.Slot.Events.FooterEvents;

namespace TelmeRia.Slot.EnvironmentComponents
{
    internal class ReelsTouchAreaComponent : EnvironmentComponent, IListener<CheatEvent>
    {
        /// <summary>
        /// Name of the scene node searched for as the area's parent. Subclasses may override it.
        /// </summary>
        protected virtual string CheatAreaPlaceholderTemplate => MachineEnvironment.SlotParams.ResourceConvention.IconsHolderName;

        private AbstractCheatArea _cheatArea;
        private BaseReelsGame _reelsGame;
        private SlotStateProvider _slotState;

        public override void ProcessEnvironment()
        {
            _cheatArea = CreateCheatArea(MachineEnvironment);
            // If no placeholder is found the area is not attached to the scene, but it is still
            // stored and wired.
            var placeholder = MachineEnvironment.SlotScene.BfSearch<GameComponent>(CheatAreaPlaceholderTemplate);
            if (placeholder != null)
                placeholder.AddChild((GameComponent)_cheatArea);

            MachineEnvironment.CheatArea = _cheatArea;

            _cheatArea.Swipe += OnCheat;

            _reelsGame = MachineEnvironment.ReelsGame;
            _slotState = MachineEnvironment.SlotState;
        }

        /// <summary>
        /// The area is one symbol wide by the slot height, and it receives the reel count and event
        /// aggregator.
        /// </summary>
        protected virtual AbstractCheatArea CreateCheatArea(Shared.Slot.EnvironmentComponents.MachineEnvironment environment)
        {
            var reelConfig = MachineEnvironment.ReelConfig;
            return new CheatArea.CheatArea(MachineEnvironment.Game, new Size((int)(reelConfig.SymbolSize.X), (int)(reelConfig.SlotSize.Y)), reelConfig.ReelCount, MachineEnvironment.EventAggregator);
        }

        protected virtual void OnCheat()
        {
            // Swipes are ignored during autospins.
            if (_slotState.IsAutospins) return;
            // Both the reels logic and the game state machine are checked, so a spin press goes
            // out when either of them is idle. If both report idle, only one press is sent.
            if (_reelsGame.GameLogic != null && ReelsStates.ActiveStateIs(_reelsGame.GameLogic, ReelsStates.Idle))
            {
                MachineEnvironment.EventAggregator.SendMessageAsync<FooterEvents.SpinPressed>();
            }
            else if (GameStateMachine != null && GameStateMachine.ActiveStateIs(ReelsStates.Idle))
            {
                MachineEnvironment.EventAggregator.SendMessageAsync<FooterEvents.SpinPressed>();
            }
        }

        public override void Subscribe()
        {
            MachineEnvironment.EventAggregator.AddListener(this);
        }

        public override void Unsubscribe()
        {
            MachineEnvironment.EventAggregator.RemoveListener(this);

            // The null check covers Unsubscribe running without a prior ProcessEnvironment.
            if (_cheatArea != null)
            {
                _cheatArea.Swipe -= OnCheat;
            }
        }

        public override void Dispose()
        {
            ((GameComponent)_cheatArea)?.Dispose();
            base.Dispose();
        }

        public void Handle(CheatEvent message)
        {
            // Stores the cheat carried by the event on the cheat area.
            _cheatArea.LastCheat = message.Cheat;
        }
    }
}
