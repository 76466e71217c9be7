using System;
using System.Threading;
using System.Threading.Tasks;

namespace ZALVETIA.Common.UserInterface.Tooltips.Abstract
{
    /// <summary>
    /// A tooltip whose scene is made on the first show and kept for later ones. ShowAsync plays the scene's
    /// show state and, when NeedAutoClose, hides the tooltip again after AutoCloseTime unless it was hidden
    /// before; hiding plays the hide state.
    /// </summary>
    public abstract class TooltipControllerWithAutoCloseBase<TScene> : TooltipControllerBase where TScene : class
    {
        private TScene _tooltipScene;
        private CancellationTokenSource _autoClose;

        protected virtual bool NeedAutoClose => true;

        /// <summary>
        /// Ten seconds, as the auto-closing popups.
        /// </summary>
        protected virtual TimeSpan AutoCloseTime => TimeSpan.FromSeconds(10);

        protected TScene TooltipScene => _tooltipScene;

        protected abstract Task<TScene> InitializeSceneAsync();

        protected abstract Task ShowStateAsync(TScene tooltipScene);

        protected abstract void HideState(TScene tooltipScene);

        public async Task ShowAsync()
        {
            if (IsShown || IsDisposed) return;
            if (_tooltipScene == null)
            {
                _tooltipScene = await InitializeSceneAsync();
            }
            AddHook();
            await ShowStateAsync(_tooltipScene);
            if (NeedAutoClose)
            {
                AutoCloseAsync();
            }
        }

        private async void AutoCloseAsync()
        {
            _autoClose = new CancellationTokenSource();
            try
            {
                await Task.Delay(AutoCloseTime, _autoClose.Token);
            }
            catch (TaskCanceledException)
            {
                return;
            }
            if (IsShown) Hide();
        }

        protected override void OnHide()
        {
            _autoClose?.Cancel();
            _autoClose = null;
            if (_tooltipScene != null) HideState(_tooltipScene);
            base.OnHide();
        }
    }
}
