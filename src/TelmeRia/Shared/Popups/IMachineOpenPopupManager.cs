/*
 * Opens a popup by controller type and awaits its TResult, which the constraint ties to
 * ControllerWithResultBase<TResult>. The default command type ORs five BlockingActionCommandType
 * flags. Passing any value replaces that whole set rather than adding to it. isUnique defaults to
 * true.
 */
using System.Threading;
using System.Threading.Tasks;
using Slots.Common.BlockingAction;
using Slots.Common.Controllers;

namespace TelmeRia.Shared.Popups
{
    public interface IMachineOpenPopupManager
    {
        Task<TResult> OpenPopupAsync<TController, TParameters, TResult>(
            TParameters parameters,
            CancellationToken token,
            BlockingActionCommandType commandType = BlockingActionCommandType.AwaitFinish
            | BlockingActionCommandType.ShowMask
            | BlockingActionCommandType.ShowQueueCircle
            | BlockingActionCommandType.BlockMagnittoUiControls
            | BlockingActionCommandType.CloseByLongKeyPress, bool isUnique = true)
            where TController : ControllerWithResultBase<TResult>;
    }
}
