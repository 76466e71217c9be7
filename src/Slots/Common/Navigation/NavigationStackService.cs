/*
 * Tracks views that can handle a back press; NavigateBack offers the press to them in turn until
 * one accepts it.
 */
using System.Collections.Generic;
using System.Linq;

namespace Slots.Common.Navigation
{
    public class NavigationStackService : INavigationStackService
    {
        private readonly List<KeyValuePair<INavigationBackSupport, NavigationMode>> _views = new List<KeyValuePair<INavigationBackSupport, NavigationMode>>();

        public void RegisterView(INavigationBackSupport view, NavigationMode mode = NavigationMode.Regular)
        {
            // Registering a view again moves it to the end, making it the newest, and replaces its
            // mode.
            UnregisterView(view);
            _views.Add(new KeyValuePair<INavigationBackSupport, NavigationMode>(view, mode));
        }

        public void UnregisterView(INavigationBackSupport view)
        {
            _views.RemoveAll(v => v.Key == view);
        }

        public bool NavigateBack()
        {
            var latestFirst = Enumerable.Reverse(_views).ToList();
            // Any stops at the first view whose OnNavigateBack returns true. For example, with
            // views A (AppModal), B and C, the order tried is A, C, B.
            return latestFirst.Where(v => v.Value == NavigationMode.AppModal)
                .Concat(latestFirst.Where(v => v.Value != NavigationMode.AppModal))
                .Any(v => v.Key.OnNavigateBack());
        }
    }
}
