/*
 * Runs a popup controller as a queued blocking action and hands its result back through a task
 * that is returned at once. The action shows an invisible global overlay, builds the controller of
 * type TController from the factory with the given parameters, starts it and waits for its Result.
 * A cancel seen before the start yields default(TResult), an OperationCanceledException cancels
 * the task, any other exception faults it, and the controller is disposed on every exit.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ZALVETIA.Common.UserInterface.Overlay;
using Slots.Common;
using Slots.Common.BlockingAction;
using Slots.Common.Controllers;
using Slots.Common.Machines;

namespace TelmeRia.Shared.Popups
{
    public class MachineOpenPopupManager : IMachineOpenPopupManager
    {
        private readonly ILoadingOverlayController _overlayManager;
        private readonly IControllerFactory _controllerFactory;

        public MachineOpenPopupManager(
            ILoadingOverlayController overlayManager, 
            IControllerFactory controllerFactory)
        {
            _overlayManager = overlayManager;
            _controllerFactory = controllerFactory;
        }
        
        public Task<TResult> OpenPopupAsync<TController, TParameters, TResult>(TParameters parameters, CancellationToken token, BlockingActionCommandType commandType = BlockingActionCommandType.Default, bool isUnique = true) where TController : ControllerWithResultBase<TResult>
        {
            // Completed only from inside the queued action, so the returned task stays pending
            // until the queue runs that action.
            var taskAbleToCancel = new TaskCompletionSource<TResult>();
            var blockingAction = new BlockingActionCommand(async () =>
            {
                using (_overlayManager.ShowGlobalOverlay(null, OverlaySettings.InvisibleOverlay))
                {
                    TController controller = null;
                    try
                    {
                        controller = await _controllerFactory.CreateEx<TController, TParameters>(parameters)
                            .BuildAsync();
                        // The token is checked once, after the build; a cancel at that point
                        // completes the task with default rather than as canceled, and the built
                        // controller is disposed without being started.
                        if (token.IsCancellationRequested)
                        {
                            taskAbleToCancel.SetResult(default);
                            return;
                        }
                        
                        controller.Start();
                        taskAbleToCancel.SetResult(await controller.Result);
                        return;
                    }
                    catch (OperationCanceledException)
                    {
                        taskAbleToCancel.TrySetCanceled();
                    }
                    catch (Exception e)
                    {
                        taskAbleToCancel.TrySetException(e);
                    }
                    finally
                    {
                        // ReSharper disable once ConstantNullCoalescingCondition
                        controller?.Dispose();
                    }
                }
            }, commandType, isUnique: isUnique);

            BlockingActionQueue.Instance.AddAction(blockingAction);
            return taskAbleToCancel.Task;
        }
    }
}
