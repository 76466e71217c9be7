/*
 * Generic base for in-app popups returning T. It adds a fade-out value, a stop-game-sounds flag, a
 * Closed event carrying InAppResult<T>, and a cancellable async load yielding bool.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Monosyne;
using Slots.Common.Navigation;
using Slots.Common.StagesBase;

namespace ZALVETIA.Common.UserInterface.Popups.InApp
{
    public interface IInAppPopup<T> : IPopupV3<T>, IChangeOrientationSupport, INavigationBackSupport
    {
        float FadeOut { get; }
        bool StopGameSounds { get; }

        event Action<InAppResult<T>> Closed;

        Task<bool> LoadAsync(CancellationToken cancellation = default(CancellationToken));
    }
}
