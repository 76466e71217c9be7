/*
 * Drives the Slot112 progress ladder: ten step nodes plus a pepper node, silver and gold shine
 * nodes, silver and gold flag nodes, and streak sounds. Initialize looks up every node, and the
 * other methods need it to have run first. InitProgress rebuilds the whole state for a given
 * count, while IncrementProgress animates only the newly reached step. ResetProgress turns
 * everything back off. Each of these queues state machine events on one ActionLauncher. Once the
 * shared cancellation source is cancelled, those methods play no animation, and the two progress
 * methods finish with an already completed task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.BaseGame;
using TelmeRia.Slot.Components.ProgressPanel;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Utils;
using Slots.Common.Utils.Machines;
using UtilsV3 = Slots.Common.Utils.Machines.UtilsV3;

namespace TelmeRia.Slot.Slot.Slot112.ProgressPanel
{
    internal class Slot112ProgressPanelView : IProgressPanelView
    {
        private const string ChiliMeterName = "progresiveBonus";
        private const string SoundTemplate = "epic_streak_{0}";
        /// <summary>
        /// Sound ids run from epic_streak_1 up to this step. InitProgress clamps higher counts to
        /// it.
        /// </summary>
        private const int LastChangeSoundStep = 7;

        private const string ProgressTemplateName = "ladder_{0}";
        private const string ProgressStepOn = "step_on";
        private const string ProgressStepOff = "step_off";

        /// <summary>
        /// Sets both the size of the step array and the count at which gold glows and the gold flag
        /// plays.
        /// </summary>
        private const int GoldJackpotStepsCount = 10;

        private const string SilverShineName = "silver_shine";
        private const string GoldShineName = "gold_shine";
        private const string BlinkShineState = "blink";
        private const string GlowShineState = "glow";
        /// <summary>
        /// Thresholds: 6 makes silver blink; 8 makes gold blink, silver glow and the silver flag
        /// play; 10 makes gold glow and the gold flag play.
        /// </summary>
        private const int SilverShineStep = 6;
        private const int GoldShineStep = 8;

        private const string SilverFlagName = "silver_flag";
        private const string GoldFlagName = "gold_flag";
        private const int GoldJackpotFlagStep = 10;
        

        private const string PepperBlinkingName = "papper";
        private const string PepperStateSpeed1 = "speed_1";
        private const string PepperStateSpeed2 = "speed_2";
        /// <summary>
        /// Below this count the pepper plays speed_1 and then goes static; from this count on it
        /// runs speed_2.
        /// </summary>
        private const int PepperBlinkBecomeConstantStep = 5;
        
        private ActionLauncher _actionLauncher;
        private CancellationTokenSource _cancellationTokenSource;
        private AbstractNode _chillyMeter;
        private readonly ControlNode[] _progressiveSteps = new ControlNode[GoldJackpotStepsCount];
        /// <summary>
        /// IncrementProgress changes the sound only on reaching one of these counts.
        /// </summary>
        private readonly List<int> _stepsForChangeSound = new List<int> {1, 3, 5, LastChangeSoundStep};
        private ControlNode _silverFlag;
        private ControlNode _goldFlag;
        private ControlNode _pepperBlinking;
        private ControlNode _silverShine;
        private ControlNode _goldShine;
        private AbstractNode _soundsScene;
        /// <summary>
        /// Remembered so that the next sound change and ResetProgress can stop it.
        /// </summary>
        private SoundPlayerNode _currentSound;

        /// <summary>
        /// Judged only by the first step node's active state id.
        /// </summary>
        public bool PepperSectionsInDefaultState => _progressiveSteps[0].GetActiveStateId() == "default";
        
        public void Initialize(ProgressPanelViewParameters parameters)
        {
            _cancellationTokenSource = parameters.CancellationTokenSource;
            _actionLauncher = new ActionLauncher(parameters.FramePulse, null);

            _chillyMeter = parameters.GameScene.FindById<AbstractNode>(ChiliMeterName);
            for (var i = 0; i < GoldJackpotStepsCount; i++)
            {
                // Step nodes named ladder_1 to ladder_10 fill indexes 0 to 9. They are searched
                // only under the meter node.
                var steoName = string.Format(ProgressTemplateName, i + 1);
                _progressiveSteps[i] = _chillyMeter.BfSearch<ControlNode>(steoName);
            }

            _silverFlag = _chillyMeter.BfSearch<ControlNode>(SilverFlagName);
            _goldFlag = _chillyMeter.BfSearch<ControlNode>(GoldFlagName);
            // The pepper and shine nodes are found in the whole game scene, while the flags are
            // found only inside the meter.
            _pepperBlinking = parameters.GameScene.FindById<ControlNode>(PepperBlinkingName);
            _silverShine = parameters.GameScene.FindById<ControlNode>(SilverShineName);
            _goldShine = parameters.GameScene.FindById<ControlNode>(GoldShineName);

            // The as cast leaves the sound scene null when the parameter is not an AbstractNode.
            _soundsScene = parameters.SoundsScene as AbstractNode;
        }

        /// <summary>
        /// async void, so callers cannot wait for the state to finish building.
        /// </summary>
        public async void InitProgress(int value, int size, double coins)
        {
            if (value == 0)
            {
                ResetProgress();
                return;
            }

            var actions = new List<AbstractIntervalAction>();

            // Lights steps 1 through the smaller of value and 10. For example, a value of 12
            // lights all ten steps.
            for (var i = 1; i <= value && i <= GoldJackpotStepsCount; i++)
            {
                var currentStep = i;
                actions.Add(_progressiveSteps[currentStep - 1].PostStateMachineEventAndWait(ProgressStepOn));
            }

            // Only one branch applies: 1 to 4 gives the pepper speed_1 then static; 5 gives
            // speed_2; 6 to 7 makes silver blink; 8 to 9 adds gold blink, silver glow and the
            // silver flag; 10 and above gives gold glow and the gold flag.
            if (value < PepperBlinkBecomeConstantStep)
            {
                actions.Add(_pepperBlinking.PostStateMachineEventAndWait(PepperStateSpeed1));
                actions.Add(new FuncIntervalAction(() => _pepperBlinking.PostStateMachineEvent("static"), true));
            }
            else if (value == PepperBlinkBecomeConstantStep)
                actions.Add(new FuncIntervalAction(() => _pepperBlinking.PostStateMachineEvent(PepperStateSpeed2), true));

            else if (value >= SilverShineStep && value < GoldShineStep)
            {
                actions.Add(new FuncIntervalAction(() =>
                {
                    _silverShine.PostStateMachineEvent(BlinkShineState);
                    _pepperBlinking.PostStateMachineEvent(PepperStateSpeed2);
                }, true));
            }
            else if (value >= GoldShineStep && value < GoldJackpotStepsCount)
            {
                actions.Add(new FuncIntervalAction(() =>
                {
                    _goldShine.PostStateMachineEvent(BlinkShineState);
                    _silverShine.PostStateMachineEvent(GlowShineState);
                    _pepperBlinking.PostStateMachineEvent(PepperStateSpeed2);
                }, true));
                actions.Add(_silverFlag.PostStateMachineEventAndWait("anim"));
            }
            else if (value >= GoldJackpotStepsCount)
            {
                actions.Add(new FuncIntervalAction(() => 
                {
                    _goldShine.PostStateMachineEvent(GlowShineState);
                    _pepperBlinking.PostStateMachineEvent(PepperStateSpeed2);
                }, true));
                actions.Add(_goldFlag.PostStateMachineEventAndWait("anim"));
            }

            // For example, a value of 9 plays epic_streak_7, and a value of 3 plays epic_streak_3.
            actions.Add(InitSound(value));

            // When cancelled, the built actions are dropped and only a completed task is awaited.
            if (_cancellationTokenSource.IsCancellationRequested)
                await SetTaskSource();
            else
                await _actionLauncher.StartActionAsync(new SeriesAction(actions));
        }

        /// <summary>
        /// Value must be at least 1 because the step index is value minus 1. Above 10, no step is
        /// lit, but the sound and state logic still runs.
        /// </summary>
        public Task IncrementProgress(int value, int size, double coins, List<IconIndex> icons)
        {
            var actions = new List<AbstractIntervalAction>();
            
            if (value <= GoldJackpotStepsCount)
            {
                actions.Add(_progressiveSteps[value - 1].PostStateMachineEventAndWait(ProgressStepOn));
            }

            if (value < PepperBlinkBecomeConstantStep)
            {
                actions.Add(_pepperBlinking.PostStateMachineEventAndWait(PepperStateSpeed1));
                actions.Add(new FuncIntervalAction(() => _pepperBlinking.PostStateMachineEvent("static"), true));
            }

            // Only the exact counts 5, 6, 8 and 10 add extra effects. For example, 8 lights step
            // 8, makes gold blink and silver glow, and plays the silver flag. A count of 7 or 9
            // adds only the step and the sound logic.
            switch (value)
            {
                case PepperBlinkBecomeConstantStep:
                    actions.Add(new FuncIntervalAction(()
                        => _pepperBlinking.PostStateMachineEvent(PepperStateSpeed2), true));
                    break;

                case SilverShineStep:
                    actions.Add(new FuncIntervalAction(() =>
                    {
                        _silverShine.PostStateMachineEvent(BlinkShineState);
                        _pepperBlinking.PostStateMachineEvent(PepperStateSpeed2);
                    }, true));
                    break;

                case GoldShineStep:
                    actions.Add(new FuncIntervalAction(() =>
                    {
                        _goldShine.PostStateMachineEvent(BlinkShineState);
                        _silverShine.PostStateMachineEvent(GlowShineState);
                    }, true));
                    actions.Add(_silverFlag.PostStateMachineEventAndWait("anim"));
                    break;

                // At 10 the silver shine and silver flag are set back to default and idle while
                // gold glows. InitProgress leaves them untouched at that count.
                case GoldJackpotStepsCount:
                    actions.Add(new FuncIntervalAction(() =>
                    {
                        _silverShine.PostStateMachineEvent("default");
                        _silverFlag.PostStateMachineEvent("idle");
                        _goldShine.PostStateMachineEvent(GlowShineState);
                    }, true));
                    actions.Add(_goldFlag.PostStateMachineEventAndWait("anim"));
                    break;
            }

            actions.Add(IncrementSound(value));

            // When cancellation has been requested, a completed task comes back instead and
            // nothing animates.
            return actions.Count > 0 && !_cancellationTokenSource.IsCancellationRequested
                ? _actionLauncher.StartActionsAsync(actions)
                : SetTaskSource();
        }

        private AbstractIntervalAction InitSound(int value)
        {
            // Counts above LastChangeSoundStep are clamped to it, so every count maps to an
            // existing streak sound id.
            var id = value > LastChangeSoundStep ? LastChangeSoundStep : value;
            return new FuncIntervalAction(()
                =>
            {
                _currentSound = UtilsV3.FindSound(_soundsScene, string.Format(SoundTemplate, id));
                _currentSound.Play();
            }, true);
        }

        private AbstractIntervalAction IncrementSound(int value)
        {
            // A count outside the change list gets an empty action, so the current sound keeps
            // playing.
            if (!_stepsForChangeSound.Contains(value))
                return new EmptyIntervalAction(0);

            return new FuncIntervalAction(()
                =>
            {
                // The previous sound is stopped before the new one starts, so only one streak
                // sound plays at a time.
                _currentSound?.Stop();
                _currentSound = UtilsV3.FindSound(_soundsScene, string.Format(SoundTemplate, value));
                _currentSound.Play();
            }, true);
        }

        /// <summary>
        /// Returns an already completed task, which lets the cancelled paths behave like a finished
        /// animation.
        /// </summary>
        private static Task SetTaskSource()
        {
            var completionSource = new TaskCompletionSource<object>();
            completionSource.SetResult(null);
            return completionSource.Task;
        }

        public void SetActive(bool isEnable)
        {
        }

        public void Skip()
        {
            // Delegates to ActionLauncher.End for whatever the launcher is running.
            _actionLauncher.End();
        }
        public void ResetProgress()
        {
            // The sound stops at once, even when cancellation later prevents the visual reset.
            _currentSound?.Stop();
            _currentSound = null;

            var resetActions = new List<AbstractIntervalAction>
            {
                new FuncIntervalAction(()
                => {
                    _goldFlag.PostStateMachineEvent("idle");
                    _silverFlag.PostStateMachineEvent("idle");
                    _silverShine.PostStateMachineEvent("default");
                    _goldShine.PostStateMachineEvent("default");
                }, true)
            };
            
            // The step-off events are skipped when the first step is already in its default state.
            if (!PepperSectionsInDefaultState)
            {
                for (var i = 1; i <= GoldJackpotStepsCount; i++)
                {
                    // Copied per iteration because the for variable is a single variable shared by
                    // all the lambdas, so capturing it directly would give each lambda its final
                    // value.
                    var stepIndex = i - 1;
                    resetActions.Add(new FuncIntervalAction(()
                        => _progressiveSteps[stepIndex].PostStateMachineEvent(ProgressStepOff), true));
                }
            }

            resetActions.Add(new FuncIntervalAction(() => _pepperBlinking.PostStateMachineEvent("static"), true));
            // All reset actions are wrapped in one ParallelInterval and started without awaiting.
            // When cancelled, they are never started.
            var series = new ParallelInterval(resetActions);
            if (!_cancellationTokenSource.IsCancellationRequested)
                _actionLauncher.StartActionAsync(series);
        }
    }
}
