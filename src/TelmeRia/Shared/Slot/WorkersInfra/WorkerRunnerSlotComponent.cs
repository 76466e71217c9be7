/*
 * Runs one worker as a slot component, cancelled through the current stage's token. It takes a
 * reference on the shared awaiter before the work starts and releases it in finally. This drops
 * the count whether the worker finishes, is cancelled or throws.
 */
using System;
using TelmeRia.Core;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Components;
using Slots.Common.StagesBase;

namespace TelmeRia.Shared.Slot.WorkersInfra
{
    public class WorkerRunnerSlotComponent : SlotComponent, IRunnerComponent
    {
        private readonly IWorker _worker;
        private readonly IStageHolder _stageHolder;

        public WorkerRunnerSlotComponent(IWorker worker, IStageHolder stageHolder)
        {
            _worker = worker;
            _stageHolder = stageHolder;
        }
        
        /// <summary>
        /// Because the method is async void, callers cannot await it; completion is reported only
        /// through the awaiter.
        /// </summary>
        public async void Run(Awaiter<bool> awaiter)
        {
            try
            {
                awaiter.AddRef();
                
                await _worker.DoWorkAsync(_stageHolder.CurrentStage.StageCancellationToken);
            }
            catch (OperationCanceledException)
            {
                
            }
            finally
            {
                awaiter.Release();
            }
        }
    }
}
