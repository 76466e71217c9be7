using System;
using System.Collections.Generic;

namespace ZALVETIA.Common.UserInterface.Widgets.SwipeTable
{
    /// <summary>
    /// Joins several behaviors into one: a step asked by any of them goes to the table, and every
    /// page update goes to all of them.
    /// </summary>
    public class ScrollControlsBehaviorAggregator : IScrollControlsBehavior
    {
        private readonly IReadOnlyList<IScrollControlsBehavior> _behaviors;
        private bool _isPaused;

        public event Action<int> CurrentPageIndexChanged;
        public event Action<NavigationWayType> IncreaseClicked;
        public event Action<NavigationWayType> DecreaseClicked;

        /// <summary>
        /// Pauses or resumes every joined behavior.
        /// </summary>
        public bool IsPaused
        {
            get { return _isPaused; }
            set
            {
                _isPaused = value;
                foreach (var behavior in _behaviors)
                {
                    behavior.IsPaused = value;
                }
            }
        }

        public ScrollControlsBehaviorAggregator(params IScrollControlsBehavior[] behaviors)
        {
            _behaviors = behaviors;
            foreach (var behavior in _behaviors)
            {
                behavior.IncreaseClicked += OnIncreaseClicked;
                behavior.DecreaseClicked += OnDecreaseClicked;
            }
        }

        private void OnIncreaseClicked(NavigationWayType navigationWayType)
        {
            IncreaseClicked?.Invoke(navigationWayType);
        }

        private void OnDecreaseClicked(NavigationWayType navigationWayType)
        {
            DecreaseClicked?.Invoke(navigationWayType);
        }

        /// <summary>
        /// Every joined behavior is updated, each by its own pause flag; CurrentPageIndexChanged is
        /// raised after them unless the aggregator itself is paused.
        /// </summary>
        public void Update(int index)
        {
            foreach (var behavior in _behaviors)
            {
                behavior.Update(index);
            }

            if (_isPaused) return;
            CurrentPageIndexChanged?.Invoke(index);
        }

        /// <summary>
        /// Unsubscribes from the joined behaviors and disposes them.
        /// </summary>
        public void Dispose()
        {
            foreach (var behavior in _behaviors)
            {
                behavior.IncreaseClicked -= OnIncreaseClicked;
                behavior.DecreaseClicked -= OnDecreaseClicked;
                behavior.Dispose();
            }
        }
    }
}
