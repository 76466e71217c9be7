/*
 * Shows a popup in top mode through ViewContextV3Base and returns the task for the popup's typed
 * result. It keeps a frame pulse only to build the default show animations.
 */
using System.Threading;
using System.Threading.Tasks;
using Monosyne;
using Slots.Common.Scene.Components;
using Slots.Common.Navigation;
using Slots.Common.StagesBase;

namespace ZALVETIA.Common.UI.UserInterface
{
    public class AbsoluteTopViewContextController : ViewContextV3Base
    {
        private readonly IFramePulse _framePulse;

        public AbsoluteTopViewContextController(IFramePulse framePulse, IComponentManager componentManager,
            INavigationStackService navigationStack)
            : base(componentManager, navigationStack)
        {
            _framePulse = framePulse;
        }

        /// <summary>
        /// Only v3 scenes can be shows with this method.
        /// </summary>
        public Task<T> ShowTopAbsoluteV3Async<T>(IContentViewWithResult<T> popup, CancellationToken cancellationToken, INodeShowingProcessorsBuilder builder = null)
        {
            // When the caller passes no builder, a default is built from the stored frame pulse
            // with fade and scale. A supplied builder replaces that default entirely, so fade and
            // scale apply only if the caller's builder adds them.
            builder ??= new NodeShowingProcessorsBuilder(_framePulse).WithFade(Fade).WithScale();
            return ShowWithCancellation(popup, Mode.Top, cancellationToken, builder.Get());
        }
    }
}
