/*
 * Shows the progress of one server progressive as steps under the scene's "flower" node and tracks
 * whether the bet reaches the feature level. At start it reads progress from the start response,
 * derives the feature bet from the second configured denomination, and turns the flower on or off.
 * After each spin Run reads progress again from the current response. Bet changes and leaving the
 * end-of-free-spins state repeat the on/off switch, and the scatter selector reads IsFeatureActive
 * to decide free-spin modes.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events.BetEvents;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Ext.Utils;
using Monosyne.Scene.V3;
using Slots.Common;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot205
{
    internal class Slot205ProgressiveComponent : ListenerSlotComponent, IRunnerComponent,
        IListener<BetChanged>,
        ISwitchableFeature
    {
        private readonly int _progressiveId;
        /// <summary>
        /// A value of -1 means no progress has been read yet, so the first read cannot mark a step
        /// as won.
        /// </summary>
        private int _currentProgress = -1;
        private int _progressSize;
        private int _prevProgress;
        private long _betForProgressValue;
        private ControlNode _progressHolder;
        private IList<ControlNode> _progressSteps;

        /// <summary>
        /// The feature is active when the bet manager's feature value is at least the bet of the
        /// second configured denomination.
        /// </summary>
        public bool IsFeatureActive => MachineEnvironment.BetManager.FeatureValue >= _betForProgressValue;

        public Slot205ProgressiveComponent(int progressiveId)
        {
            _progressiveId = progressiveId;
        }

        public override void Initialize()
        {
            base.Initialize();

            _progressHolder = MachineEnvironment.SlotScene.FindById<ControlNode>("flower");
            // Steps are matched by the pattern step_1, step_2 and so on; ShowProgress indexes
            // _progressSize of them.
            _progressSteps = _progressHolder.FindAllByPattern<ControlNode>("step_{0}", 1);

            // ParseProgressState runs before ProcessServerResponse, so the first display compares
            // IsFeatureActive against a feature bet of 0.
            ParseProgressState(StartGameResponse);
            ProcessServerResponse(StartGameResponse);
            StateSwitch();
        }

        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.EndOfFreeSpins.Exited += StateSwitch;
        }

        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
            {
                GameStateMachine.EndOfFreeSpins.Exited -= StateSwitch;
            }

            base.Unsubscribe();
        }

        private void ProcessServerResponse(SpinResponse statGameResponse)
        {
            var configuredDenominations = statGameResponse.GetDenominationFeature();
            // Fewer than two denominations throw, because index 1 is read below.
            if (configuredDenominations.Count <= 1)
            {
                throw new System.InvalidOperationException("The server did not provide features configuration!");
            }

            _betForProgressValue = MachineEnvironment.BetManager.GetBetValue(configuredDenominations[1]);
        }

        private void ParseProgressState(SpinResponse response)
        {
            if (response?.ProgressiveStates == null)
            {
                return;
            }

            // Single throws unless exactly one state has this id.
            var progressive = response.GetProgressiveStates().Single(x => x.id == _progressiveId);
            _prevProgress = _currentProgress;
            _currentProgress = progressive.currentProgress;
            _progressSize = progressive.progressiveSize;

            ShowProgress(response);
        }

        private void ShowProgress(SpinResponse response)
        {
            // When progress is back at 0 during free spins, with the feature on and the minor
            // progressive at 0, every step but the last shows static.
            var lastStepBeforeMajor =
                _currentProgress == 0 && response.FreeSpins.Count > 0 &&
                IsFeatureActive && response.GetProgressValue(Slot205Constants.MinorProgressiveId) == 0;
            for (var i = 0; i < _progressSize; i++)
            {
                // Example with size 5, previous 2 and current 3: steps 0 and 1 are static, step 2
                // is win, and steps 3 and 4 are default.
                var state = i < _currentProgress ? "static" : "default";
                if (i == _prevProgress && _currentProgress > _prevProgress && _prevProgress >= 0)
                {
                    state = "win";
                }

                if (lastStepBeforeMajor && i < _progressSize - 1)
                {
                    state = "static";
                }

                _progressSteps[i].PostStateMachineEvent(state);
            }
        }

        private void StateSwitch()
        {
            _progressHolder.PostStateMachineEvent(IsFeatureActive ? "on" : "off");
        }

        /// <summary>
        /// The awaiter is not used; the update runs synchronously.
        /// </summary>
        public void Run(Awaiter<bool> awaiter)
        {
            ParseProgressState(CurrentResponse);
        }

        public void Handle(BetChanged message)
        {
            StateSwitch();
        }
    }
}
