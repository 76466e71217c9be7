using System;
using System.Threading;
using System.Threading.Tasks;
using Slots.Common.StagesBase;
using XLog;
using ZALVETIA.Common.UserInterface.Factory;

namespace Slots.Common.Machines
{
    /// <summary>
    /// Sends a slot's server requests. A failed request of CallAndRepeatWhileFails shows the reconnect popup on the
    /// current stage's screen and is sent again once the player closes it; a failed SafeCall shows the
    /// something-went-wrong popup and gives default(T). Once the token is cancelled a failure is thrown as it is.
    /// </summary>
    public class SlotRequestFacade : ISlotRequestFacade
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(SlotRequestFacade));

        private readonly IScreenFactory _screenFactory;
        private readonly IStageHolder _stageHolder;

        public SlotRequestFacade(IScreenFactory screenFactory, IStageHolder stageHolder)
        {
            _screenFactory = screenFactory;
            _stageHolder = stageHolder;
        }

        public async Task<T> CallAndRepeatWhileFails<T>(Func<Task<T>> request, CancellationToken cancellationToken)
        {
            while (true)
            {
                cancellationToken.ThrowIfCancellationRequested();
                try
                {
                    return await request();
                }
                catch (Exception e) when (!cancellationToken.IsCancellationRequested)
                {
                    Log.Warn("Slot request failed, asking the player to reconnect", e);
                    await ShowAsync(await _screenFactory.ReconnectPopup(), cancellationToken);
                }
            }
        }

        public async Task<T> SafeCall<T>(Func<Task<T>> request, CancellationToken cancellationToken)
        {
            try
            {
                return await request();
            }
            catch (Exception e) when (!cancellationToken.IsCancellationRequested)
            {
                Log.Warn("Slot request failed", e);
                await ShowAsync(await _screenFactory.SomethingWentWrongPopup(), cancellationToken);
                return default(T);
            }
        }

        private async Task ShowAsync<TResult>(IPopupV3<TResult> popup, CancellationToken cancellationToken)
        {
            using (popup as IDisposable)
                await _stageHolder.CurrentStage.Screen.ShowModalPopupV3Async(popup, cancellationToken);
        }
    }
}
