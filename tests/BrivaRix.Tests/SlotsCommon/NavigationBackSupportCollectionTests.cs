/*
 * Checks that NavigationBackSupportCollection asks its handlers from the most recently registered
 * back to the first, and stops at the first one that reports it handled the back press. Once that
 * handler is unregistered, the older one is asked; it declines, so the whole call returns false.
 */
using System.Collections.Generic;
using Slots.Common.Navigation;
using Xunit;

namespace BrivaRix.Tests.SlotsCommon
{
    public class NavigationBackSupportCollectionTests
    {
        private class Handler : INavigationBackSupport
        {
            public bool Handles;
            public readonly List<string> Log;
            public readonly string Name;

            public Handler(string name, bool handles, List<string> log)
            {
                Name = name;
                Handles = handles;
                Log = log;
            }

            public bool OnNavigateBack()
            {
                Log.Add(Name);
                return Handles;
            }
        }

        [Fact]
        public void TheLastRegisteredHandlerIsAskedFirstAndStopsTheSearch()
        {
            var log = new List<string>();
            var handlers = new NavigationBackSupportCollection();
            var screen = new Handler("screen", false, log);
            var popup = new Handler("popup", true, log);
            handlers.Register(screen);
            handlers.Register(popup);

            Assert.True(handlers.OnNavigateBack());
            handlers.UnRegister(popup);
            Assert.False(handlers.OnNavigateBack());

            // The screen does not appear before the popup in the log because the first call ended
            // at the popup.
            Assert.Equal(new[] { "popup", "screen" }, log);
        }
    }
}
