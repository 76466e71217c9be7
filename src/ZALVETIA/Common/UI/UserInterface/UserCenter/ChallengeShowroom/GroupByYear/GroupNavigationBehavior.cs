using System;
using ZALVETIA.Common.UserInterface.Widgets.SwipeTable;

namespace ZALVETIA.Common.UI.UserInterface.UserCenter.ChallengeShowroom.GroupByYear
{
    /// <summary>
    /// Watches the year table: every page update is passed on as the selected year's index. It
    /// asks for no steps itself.
    /// </summary>
    public class GroupNavigationBehavior : IScrollControlsBehavior
    {
        public event Action<int> YearChanged;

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
        /// While paused, page updates are not reported as year changes.
        /// </summary>
        public bool IsPaused { get; set; }

        public void Update(int index)
        {
            if (IsPaused) return;
            YearChanged?.Invoke(index);
        }

        /// <summary>
        /// Holds no subscriptions, so there is nothing to release; YearChanged listeners stay.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
