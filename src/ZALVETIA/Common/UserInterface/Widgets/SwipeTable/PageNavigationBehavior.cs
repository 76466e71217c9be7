using System;
using Monosyne.Fsm;

namespace ZALVETIA.Common.UserInterface.Widgets.SwipeTable
{
    /// <summary>
    /// Shows the current page through a state machine: each page update sends the page's event,
    /// the format filled with the index ("page{0}" sends page0, page1, ...). It asks for no steps
    /// itself.
    /// </summary>
    public class PageNavigationBehavior : IScrollControlsBehavior
    {
        private readonly BaseState _stateMachine;
        private readonly string _pageEventFormat;

        public event Action<NavigationWayType> IncreaseClicked
        {
            add { }
            remove { }
        }

        public event Action<NavigationWayType> DecreaseClicked
        {
            add { }
            remove { }
        }

        /// <summary>
        /// While paused, page updates send no event.
        /// </summary>
        public bool IsPaused { get; set; }

        public PageNavigationBehavior(BaseState stateMachine, string pageEventFormat)
        {
            _stateMachine = stateMachine;
            _pageEventFormat = pageEventFormat;
        }

        public void Update(int index)
        {
            if (IsPaused) return;
            _stateMachine.SendEvent(string.Format(_pageEventFormat, index));
        }

        /// <summary>
        /// Holds no subscriptions, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
