/*
 * Shows and updates the free-spin multiplier panel from game state machine events. Subscribe hooks
 * four states: entering the game shows the panel only if the response has free spins, and the
 * start of free spins shows it with the current multiplier. Each stop refreshes the label when a
 * wild lands during free spins, and the end of free spins hides the panel. Initialize must run
 * before any event so the panel and label nodes are found, and Unsubscribe removes the handlers in
 * reverse order.
 */
using System.Collections.Generic;
using System.Linq;
using Monosyne.Scene.V3;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Slot.Slot151.Config;

namespace TelmeRia.Slot.Slot.Slot151.FreeSpins
{
    /// <summary>
    /// The free spins multiplier panel of slot 151: shown while free spins run, with the response's increasing
    /// free spin multiplier on its label, which changes when a spin lands one of the wild icons given at
    /// construction; hidden outside free spins.
    /// </summary>
    internal class Slot151FreeSpinMultiplierComponent : SlotComponent
    {
        /// <summary>
        /// State event posted to the panel to show it. The matching hidden state comes from
        /// Slot151Constants.
        /// </summary>
        private const string PanelShownState = "default";

        /// <summary>
        /// Icon ids treated as wilds. A stop refreshes the label only when one of these ids appears
        /// on the view reels.
        /// </summary>
        private readonly IList<int> _wildIconIds;
        private AbstractNode _panel;
        private AbstractNode _label;

        public Slot151FreeSpinMultiplierComponent(IList<int> wildIconIds)
        {
            _wildIconIds = wildIconIds;
        }

        public override void Initialize()
        {
            base.Initialize();
            _panel = MachineEnvironment.SlotScene.FindById<AbstractNode>(Slot151Constants.MultiplierPanel);
            // The label is searched inside the panel, so the panel must be found first.
            _label = _panel.FindById<AbstractNode>(Slot151Constants.MultiplierLabel);
        }

        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.InitGame.ParamedEntered += OnInitGame;
            GameStateMachine.BeginFreeSpins.Entered += OnFreeSpinsStart;
            GameStateMachine.Stop.ParamedEntered += OnStop;
            GameStateMachine.EndOfFreeSpins.Entered += OnFreeSpinsEnd;
        }

        public override void Unsubscribe()
        {
            // The null check lets Unsubscribe run when there is no state machine. base.Unsubscribe
            // is called either way.
            if (GameStateMachine != null)
            {
                GameStateMachine.EndOfFreeSpins.Entered -= OnFreeSpinsEnd;
                GameStateMachine.Stop.ParamedEntered -= OnStop;
                GameStateMachine.BeginFreeSpins.Entered -= OnFreeSpinsStart;
                GameStateMachine.InitGame.ParamedEntered -= OnInitGame;
            }

            base.Unsubscribe();
        }

        private void OnInitGame(SpinResponse current, SpinResponse previous)
        {
            // A game entered with free spins still left shows the panel at once with the
            // response's multiplier. Otherwise the panel is hidden through the same handler used
            // at the end of free spins.
            if (current.FreeSpins.Count > 0)
            {
                ShowPanel(current.IncreasingFreeSpinMultiplier);
            }
            else
            {
                OnFreeSpinsEnd();
            }
        }

        private void OnFreeSpinsStart()
        {
            // Reads CurrentResponse, because the Entered event passes no response to this handler.
            ShowPanel(CurrentResponse.IncreasingFreeSpinMultiplier);
        }

        private void OnStop(SpinResponse current, SpinResponse previous)
        {
            // Example: with wild ids [12] and view reels [[3,12],[5,7]], 12 is found and the label
            // is rewritten. Outside free spins, or with no wild on the reels, the label keeps its
            // current text.
            if (current.FreeSpins.Count > 0 && current.ViewReels.SelectMany(reel => reel).Any(_wildIconIds.Contains))
            {
                SetMultiplier(current.IncreasingFreeSpinMultiplier);
            }
        }

        private void OnFreeSpinsEnd()
        {
            _panel.PostStateMachineEvent(Slot151Constants.PanelHiddenState);
        }

        private void ShowPanel(int multiplier)
        {
            SetMultiplier(multiplier);
            _panel.PostStateMachineEvent(PanelShownState);
        }

        private void SetMultiplier(int multiplier)
        {
            // The label shows x followed by the number, so a multiplier of 3 reads x3.
            Monosyne.Ext.Utils.TextHelpers.ChangeText(_label, "x" + multiplier);
        }
    }
}
