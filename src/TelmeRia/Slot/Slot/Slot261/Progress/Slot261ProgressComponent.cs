/*
 * Loads the progress meters at game start. On the first entry to "InitGame" both meters are set
 * without animation. When run as a runner component, it animates them to the latest data and holds
 * the awaiter until that finishes or is cancelled.
 */
using System;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Slot.Components;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot261.Progress
{
    public class Slot261ProgressComponent : SlotComponent, IRunnerComponent
    {
        private readonly Slot261ProgressController _progressController;
        private readonly IStageHolder _stageHolder;
        private readonly Monosyne.Fsm.BaseState _initState;
        
        public Slot261ProgressComponent(Slot261ProgressController progressController, 
            IGameStateMachine stm, 
            IStageHolder stageHolder)
        {
            _progressController = progressController;
            _stageHolder = stageHolder;
            
            _initState = stm.GetState<Monosyne.Fsm.BaseState>("InitGame");
        }

        public override void Subscribe()
        {
            base.Subscribe();
            _initState.Entered += OnInitGameEntered;
        }

        public override void Unsubscribe()
        {
            _initState.Entered -= OnInitGameEntered;
            base.Unsubscribe();
        }

        private void OnInitGameEntered()
        {
            // Unhooks itself first, so only the first entry to InitGame sets the meters.
            _initState.Entered -= OnInitGameEntered;
            _progressController.UpdateProgress();
        }

        /// <summary>
        /// async void: the caller cannot await this, so completion is signalled only through the
        /// awaiter.
        /// </summary>
        public async void Run(Awaiter<bool> awaiter)
        {
            try
            {
                // Taken before the await and always paired with the Release in finally, whether
                // the update completes, is cancelled (which is swallowed) or throws another
                // exception.
                awaiter.AddRef();
                await _progressController.UpdateProgressAsync(_stageHolder.CurrentStage.StageCancellationToken);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                awaiter.Release();
            }
        }
    }
}
