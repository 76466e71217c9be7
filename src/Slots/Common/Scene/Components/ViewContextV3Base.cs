using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Slots.Common.Navigation;
using Slots.Common.StagesBase;

namespace Slots.Common.Scene.Components
{
    /// <summary>
    /// Shows V3 popups through the component manager: the popup comes above the others, plays its showing
    /// animations and opens; once it closes (or the token is cancelled) it plays them backwards and goes.
    /// A popup that supports the back button gets it while it is shown.
    /// </summary>
    public class ViewContextV3Base : IViewContext
    {
        private readonly IComponentManager _componentManager;
        private readonly INavigationStackService _navigationStack;

        public ViewContextV3Base(IComponentManager componentManager, INavigationStackService navigationStack)
        {
            _componentManager = componentManager;
            _navigationStack = navigationStack;
        }

        /// <summary>How long a popup takes to fade in.</summary>
        protected virtual float Fade => NodeShowingProcessorsBuilder.DefaultDuration;

        public Task<T> ShowModalPopupV3Async<T>(IContentViewWithResult<T> popup, CancellationToken cancellationToken, INodeShowingProcessorsBuilder builder = null)
        {
            return ShowWithCancellation(popup, Mode.None, cancellationToken, builder?.Get() ?? DefaultProcessors());
        }

        public Task<T> ShowPopupV3Async<T>(IContentViewWithResult<T> popup, CancellationToken cancellationToken)
        {
            return ShowWithCancellation(popup, Mode.None, cancellationToken, DefaultProcessors(), false);
        }

        /// <summary>Shows the popup; a modal one takes the input of everything below it.</summary>
        protected async Task<T> ShowWithCancellation<T>(IContentViewWithResult<T> popup, Mode mode,
            CancellationToken cancellationToken, IReadOnlyList<INodeShowingProcessor> processors, bool modal = true)
        {
            var content = popup.Content;
            var result = new TaskCompletionSource<T>();
            void OnClosed(T value) => result.TrySetResult(value);
            popup.OnClosed += OnClosed;
            _componentManager.Add(content, new ComponentOption { Mode = mode | Mode.Remove | Mode.ShowHide, Transparent = !modal });
            var back = popup as INavigationBackSupport;
            if (back != null)
            {
                _navigationStack.RegisterView(back);
            }

            try
            {
                using (cancellationToken.Register(() =>
                {
                    if (result.TrySetCanceled(cancellationToken))
                    {
                        popup.Close();
                    }
                }))
                {
                    await Task.WhenAll(processors.Select(p => p.ShowAsync(content, cancellationToken)));
                    popup.Open();
                    return await result.Task;
                }
            }
            finally
            {
                popup.OnClosed -= OnClosed;
                if (back != null)
                {
                    _navigationStack.UnregisterView(back);
                }

                await Task.WhenAll(processors.Select(p => p.HideAsync(content, CancellationToken.None)));
                _componentManager.Remove(content);
            }
        }

        private IReadOnlyList<INodeShowingProcessor> DefaultProcessors() =>
            new NodeShowingProcessorsBuilder(_componentManager.Game.FramePulse).WithFade(Fade).WithScale().Get();
    }
}
