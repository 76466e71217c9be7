/*
 * On the first respin only, replays the current response's win lines on the main reel engine and
 * then clears the line rendering. It holds the runner's awaiter until both steps finish. On any
 * other spin, Run returns without touching the awaiter.
 */
using System;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.EventArgs;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins;
using TelmeRia.Slot.Slot.Slot218.Progressive;
using TelmeRia.Slot.Slot.Slot218.Respins;
using Monosyne;
using Monosyne.Actions.Interval;
using Slots.Common;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot218
{
    class Slot218RespinWinLinesPlayer : SlotComponent, IRunnerComponent
    {
        private readonly IActivityReSpinDetector _activityDetector;

        public Slot218RespinWinLinesPlayer(IActivityReSpinDetector activityDetector)
        {
            _activityDetector = activityDetector;
        }

        public async void Run(Awaiter<bool> awaiter)
        {
            // AddRef sits inside this branch, so other spins never hold the runner.
            if (_activityDetector.IsFirstReSpin(CurrentResponse, PreviousResponse))
            {
                awaiter.AddRef();

                // The launcher is tied to the game's frame pulse and the machine's cancellation
                // token, and it is disposed once the sequence completes.
                using (var actionLauncher = new ActionLauncher(MachineEnvironment.Game.FramePulse, MachineEnvironment.CancellationTokenSource))
                {
                    // The regular spin config is passed to a free-spin line action.
                    var action1 = BuildReSpinLineAction(CurrentResponse, MachineEnvironment.GameConfig.RegularSpinConfig);
                    var action2 = new ClearLinesAction(MachineEnvironment.LineRenderObject);
                    // Clearing follows the line action in sequence, so the lines disappear only
                    // after they have been shown.
                    await actionLauncher.StartActionAsync(new SequenceInterval(action1, action2));
                }

                awaiter.Release();
            }
        }

        /// <summary>
        /// Built from the response's WinLines, the machine's line model and renderer, and the win
        /// sound of the free-spin sound model.
        /// </summary>
        private AbstractIntervalAction BuildReSpinLineAction(SpinResponse response, ISpinConfig spinConfig)
        {
            return new FreeSpinLineAction(
                MachineEnvironment.ReelEngine,
                response.WinLines,
                MachineEnvironment.LineModel,
                MachineEnvironment.LineRenderObject,
                spinConfig,
                MachineEnvironment.FreeSpinSoundModel.GetWinSound());
        }
    }
}
