/*
 * Drives the jackpot panel at the top of the slot scene. Initialize finds the top panel node,
 * wraps it in a screen that handles states and win animations, and fills the jackpot panel with
 * items built from the data provider. Subscribe hooks state-machine events so the panel is hidden
 * when free spins begin or are recovered at init. It is shown again when free spins end to idle,
 * big win or mega win, or when the end-of-super-free-spins state is exited. A jackpot-win event
 * adds a JACKPOT_WIN feature to the current response and plays that jackpot's win animation.
 */
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Components.Jackpot;
using TelmeRia.Shared.Slot.SlotCommon;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot277.Events;
using Monosyne.Events;
using Monosyne.Scene.V3;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using System;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot277.Jackpot
{
    public class Slot277JackpotComponent : ListenerSlotComponent, IListener<Slot277BonusEvents.JackpotWin>
    {
        private const string TopPanelName = "slot_top_panel";

        private readonly ISlotSceneProvider _slotSceneProvider;
        private readonly IJackpotPanel<Slot277JackpotPanelItem> _panel;
        private readonly IJackpotDataProvider _dataProvider;
        private readonly IGameStateMachine<SpinResponse> _stateMachine;
        private readonly IResponseProvider<SpinResponse> _spinResponseProvider;
        /// <summary>
        /// Assigned only in Initialize, and every handler below uses it, so Initialize must run
        /// before any subscribed event fires.
        /// </summary>
        private Slot277JackpotPanelScreen _topPanelScreen;

        public Slot277JackpotComponent(
           ISlotSceneProvider slotSceneProvider, 
           IJackpotPanel<Slot277JackpotPanelItem> panel, 
           IJackpotDataProvider dataProvider, 
           IGameStateMachine<SpinResponse> stateMachine,
           IResponseProvider<SpinResponse> spinResponseProvider)
        {
            _slotSceneProvider = slotSceneProvider;
            _dataProvider = dataProvider;
            _panel = panel;
            _stateMachine = stateMachine;
            _spinResponseProvider = spinResponseProvider;
        }

        public override void Subscribe()
        {
            base.Subscribe();

            _stateMachine.GetBeginFreeSpins().Entered += OnEnteredFreeSpins;
            _stateMachine.GetInitToFreeSpinRecovery().Triggered += OnStartFreeSpins;
            _stateMachine.GetEndFreeSpinToIdle().Triggered += OnEndFreeSpins;

            // All three end-of-free-spins transitions share one handler, so the panel reappears
            // whichever way free spins finish.
            _stateMachine.GetEndOfFreeSpinsToBigWin().Triggered += OnEndFreeSpins;
            _stateMachine.GetEndOfFreeSpinsToMegaWin().Triggered += OnEndFreeSpins;
            // Hooks Exited, not Entered, so the panel is shown only after leaving the
            // end-of-super-free-spins state.
            _stateMachine.GetResponseState("EndOfSuperFreeSpins").Exited += OnEnteredEndFreeSpins;
        }

        public override void Unsubscribe()
        {
            // Removes the same six handlers added in Subscribe, then calls base last, reversing
            // Subscribe's order.
            _stateMachine.GetBeginFreeSpins().Entered -= OnEnteredFreeSpins;
            _stateMachine.GetInitToFreeSpinRecovery().Triggered -= OnStartFreeSpins;
            _stateMachine.GetEndFreeSpinToIdle().Triggered -= OnEndFreeSpins;
            _stateMachine.GetEndOfFreeSpinsToBigWin().Triggered -= OnEndFreeSpins;
            _stateMachine.GetEndOfFreeSpinsToMegaWin().Triggered -= OnEndFreeSpins;

            _stateMachine.GetResponseState("EndOfSuperFreeSpins").Exited -= OnEnteredEndFreeSpins;
            base.Unsubscribe();
        }

        public override void Initialize()
        {
            base.Initialize();

            // The one found node is shared by the screen and the builder, so states and item texts
            // act on the same panel.
            var topPanelContainer = _slotSceneProvider.SlotScene.FindById<AbstractNode>(TopPanelName);
            _topPanelScreen = new Slot277JackpotPanelScreen(topPanelContainer);

            var builder = new Slot277JackpotPanelBuilder(_dataProvider, topPanelContainer);
            // Build also subscribes each item to its jackpot's win amount, so the texts are live
            // once they are added.
            var items = builder.Build();

            foreach (var item in items)
            {
                _panel.AddItem(item);
            }
        }

        private void OnStartFreeSpins(Event e)
        {
            // "hide" and "show" are posted as state-machine events to the top panel node.
            _topPanelScreen.SetState("hide");
        }

        private void OnEnteredFreeSpins()
        {
            _topPanelScreen.SetState("hide");
        }

        private void OnEndFreeSpins(Event e)
        {
            _topPanelScreen.SetState("show");
        }

        private void OnEnteredEndFreeSpins()
        {
            _topPanelScreen.SetState("show");
        }

        public void Handle(Slot277BonusEvents.JackpotWin message)
        {
            // Adds to the current response's feature list, so later readers of Current see a
            // jackpot win carrying this jackpot id.
            _spinResponseProvider.Current.Features.Add(new FeatureMessage
            {
                TriggerType = "JACKPOT_WIN",
                TriggerId = message.JackpotId,
                Values = new List<object>
                {
                    new JackpotWinItemMessage { WinMessage =  new Slots.Common.API.Model.Machine.Jackpot.JackpotItemMessage { Id = message.JackpotId}}
                }
            });

            // The jackpot id is used as the index into the screen's win elements.
            _topPanelScreen.PlayWinAnimation(message.JackpotId);
        }
    }
}
