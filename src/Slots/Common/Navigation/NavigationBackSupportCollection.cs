using System.Collections.Generic;

namespace Slots.Common.Navigation
{
    /// <summary>
    /// Handlers of the back button, asked from the last registered to the first until one handles the press.
    /// </summary>
    public class NavigationBackSupportCollection
    {
        private readonly List<INavigationBackSupport> _handlers = new List<INavigationBackSupport>();

        public void Register(INavigationBackSupport handler)
        {
            _handlers.Add(handler);
        }

        public void UnRegister(INavigationBackSupport handler)
        {
            _handlers.Remove(handler);
        }

        /// <summary>True when a registered handler handled the back press.</summary>
        public bool OnNavigateBack()
        {
            for (var i = _handlers.Count - 1; i >= 0; i--)
            {
                if (_handlers[i].OnNavigateBack()) return true;
            }
            return false;
        }

        public void Clear()
        {
            _handlers.Clear();
        }
    }
}
