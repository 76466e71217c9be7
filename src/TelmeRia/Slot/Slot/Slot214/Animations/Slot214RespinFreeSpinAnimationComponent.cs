/*
 * Extends the multi-engine respin free spin animation in two ways. A stop that leads into respins
 * plays the respin win lines and then starts the next spin. Through ILineAnimator, the same win
 * lines can also be played on demand and cleared afterwards.
 */
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Animations;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot214.Animations
{
    internal class Slot214RespinFreeSpinAnimationComponent : MultiEngineRespinFreeSpinAnimationComponent, ILineAnimator
    {
        private ActionLauncher _actionLauncher;

        public override void Initialize()
        {
            base.Initialize();

            // The launcher runs on the game frame pulse, so on-demand actions advance with game
            // frames. It is created here and disposed in Dispose.
            _actionLauncher = new ActionLauncher(MachineEnvironment.Game.FramePulse);
        }

        protected override AbstractIntervalAction StopToRespinsAnimation(SpinResponse current)
        {
            return new SequenceInterval(
                BuildReSpinLineAction(current, MachineEnvironment.GameConfig.FreeSpinConfig),
                CreateStartSpinAnimation(MachineEnvironment.GameConfig.FreeSpinConfig)
            );
        }
        
        /// <summary>
        /// Uses the current response and the free spin config, and returns the launcher's task for
        /// the whole win-then-clear sequence.
        /// </summary>
        public Task ExecuteLineActionAsync()
        {
            var winActions = BuildReSpinLineAction(CurrentResponse, MachineEnvironment.GameConfig.FreeSpinConfig);
            var clearLines = new ClearLinesAction(MachineEnvironment.LineRenderObject);
            
            return _actionLauncher.StartActionAsync(new SequenceInterval(winActions, clearLines));
        }

        public override void Dispose()
        {
            _actionLauncher?.Dispose();

            base.Dispose();
        }
    }
}
