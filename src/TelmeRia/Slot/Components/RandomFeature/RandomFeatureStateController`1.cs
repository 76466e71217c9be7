using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Slot.Components.CommonInterfaces;

namespace TelmeRia.Slot.Components.RandomFeature
{
    /// <summary>
    /// The random features of the latest spin and those of the spin before it, for the random feature
    /// panel to compare: each update moves the current set into the previous one and takes a copy of the
    /// new items as the current set.
    /// </summary>
    public class RandomFeatureStateController<TFeatureItem> : IStateController<TFeatureItem>
        where TFeatureItem : IRandomFeatureItem
    {
        private readonly List<TFeatureItem> _currentSet = new List<TFeatureItem>();
        private readonly List<TFeatureItem> _previousSet = new List<TFeatureItem>();

        public bool IsActive { get; set; }
        public IList<TFeatureItem> CurrentSet => _currentSet;
        public IList<TFeatureItem> PreviousSet => _previousSet;

        public Task UpdateAsync(IList<TFeatureItem> items, CancellationToken token)
        {
            _previousSet.Clear();
            _previousSet.AddRange(_currentSet);

            _currentSet.Clear();
            _currentSet.AddRange(items);

            return Task.CompletedTask;
        }

        public void Reset()
        {
            _previousSet.Clear();
            _currentSet.Clear();
        }
    }
}
