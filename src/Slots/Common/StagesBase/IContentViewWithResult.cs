using System;

namespace Slots.Common.StagesBase
{
    /// <summary>
    /// A view that closes with a result.
    /// </summary>
    public interface IContentViewWithResult<T> : IContentView
    {
        event Action OnOpened;

        event Action<T> OnClosed;

        /// <summary>
        /// Called by the view context once the view is shown.
        /// </summary>
        void Open();

        void Close(T result);
    }
}
