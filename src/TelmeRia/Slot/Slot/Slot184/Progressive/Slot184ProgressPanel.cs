using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Slot.Components.ProgressPanel;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot184.Progressive
{
    /// <summary>
    /// The collectible counters of slot 184 (one progressive state per counter of the game stage):
    /// shown from the states on start, and on each spin the stage's collectible icons on the reels
    /// fly to their counters. A spin that moves to a higher stage still collects the icons of the
    /// stage the panel showed, as Slot184ProgressPanelView expects.
    /// </summary>
    internal class Slot184ProgressPanel : ProgressPanel<Slot184ProgressPanelView>
    {
        private readonly Slot184Config _config;
        private int _gameStage;

        public Slot184ProgressPanel(Slot184ProgressPanelView view, Slot184Config config) : base(view, Array.Empty<int>())
        {
            _config = config;
        }

        /// <summary>
        /// The component has no single progressive state (it hands none): only the view is set up here.
        /// </summary>
        public override void Initialize(ProgressiveState progressiveState, MachineEnvironment machineEnvironment)
        {
            _view.Initialize(new ProgressPanelViewParameters(machineEnvironment));
        }

        /// <summary>
        /// Called after Initialize(ProgressiveState, MachineEnvironment): the counters of the spin's stage.
        /// </summary>
        public void Initialize(List<ProgressiveState> progressiveStates, MachineEnvironment machineEnvironment, SpinResult spinResult)
        {
            _gameStage = spinResult.gameStage;
            _view.InitProgresses(GetValues(progressiveStates), _gameStage, onInitialize: true);
        }

        public async Task Run(SpinResult spinResult, List<ProgressiveState> progressiveStates)
        {
            var icons = spinResult.FindIcons(_config.CollectiblesIcons[_gameStage]);
            var stageChanged = spinResult.gameStage > _gameStage;
            _gameStage = spinResult.gameStage;
            await _view.IncrementProgressesAsync(GetValues(progressiveStates), icons, spinResult, stageChanged);
        }

        public void ChangeBackground(int gameStage)
        {
            _view.ChangeBackground(gameStage);
        }

        private static List<int> GetValues(List<ProgressiveState> progressiveStates)
        {
            return progressiveStates.Select(state => state.currentProgress).ToList();
        }
    }
}
