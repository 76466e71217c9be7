/*
 * Switches the current progress meter with the free-spins phases. Entering "Scatter" or
 * "FreeSpinRecovery" dims the meter. Leaving "EndOfFreeSpins" clears overlapping icons, shows the
 * meter again, refreshes the spin progress data and starts the current-bet update. Subscribe and
 * Unsubscribe must be called in pairs, since each adds or removes the same three handlers.
 */
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.ReelEngineTools;
using TelmeRia.Slot.Components;
using Monosyne;
using Monosyne.Content;
using Slots.Common;
using Monosyne.Fsm;

namespace TelmeRia.Slot.Slot.Slot261.Progress
{
    public class Slot261FreeSpinsProgressComponent : SlotComponent
    {
        private readonly Slot261ProgressFacade _progressFacade;
        private readonly ReelEngineOverlappingIconsController _overlappingIconsController;

        private readonly BaseState _beginFs;
        private readonly BaseState _endFs;
        private readonly BaseState _recoveryFs;

        public Slot261FreeSpinsProgressComponent(
            IGameStateMachine stm,
            Slot261ProgressFacade progressFacade,
            ReelEngineOverlappingIconsController overlappingIconsController)
        {
            _progressFacade = progressFacade;
            _overlappingIconsController = overlappingIconsController;
            _beginFs = stm.GetState<BaseState>("Scatter");
            _endFs = stm.GetState<BaseState>("EndOfFreeSpins");
            _recoveryFs = stm.GetState<BaseState>("FreeSpinRecovery");
        }

        public override void Subscribe()
        {
            base.Subscribe();
            _beginFs.Entered += OnFreeSpinsBegin;
            // Recovery into free spins uses the same handler, so a restored free-spins session
            // also starts with the meter dimmed.
            _recoveryFs.Entered += OnFreeSpinsBegin;
            // Hooked on exit rather than entry, so this runs when the end-of-free-spins state is
            // left, not when it starts.
            _endFs.Exited += OnFreeSpinsEnd;
        }

        public override void Unsubscribe()
        {
            _beginFs.Entered -= OnFreeSpinsBegin;
            _recoveryFs.Entered -= OnFreeSpinsBegin;
            _endFs.Exited -= OnFreeSpinsEnd;

            base.Unsubscribe();
        }

        private void OnFreeSpinsBegin()
        {
            _progressFacade.SetEnabled(false);
        }

        private void OnFreeSpinsEnd()
        {
            _overlappingIconsController.Clear();
            _progressFacade.SetEnabled(true);
            _progressFacade.UpdateSpinProgressData();
            // The returned task is not awaited, so the handler returns while that update may still
            // be running.
            _progressFacade.SetCurrentBetStateAsync();
        }
    }
}
