using System.Collections.Generic;

namespace TelmeRia.Shared.Slot.Anticipation.ReelAnticipator
{
    /// <summary>
    /// Several anticipators of one reel acting as one: each starts and ends in the order given.
    /// </summary>
    public class CompositeReelAnticipator : IReelAnticipator
    {
        private readonly IList<IReelAnticipator> _anticipators;

        public CompositeReelAnticipator(IList<IReelAnticipator> anticipators)
        {
            _anticipators = anticipators;
        }

        public void StartAnticipation()
        {
            foreach (var anticipator in _anticipators)
            {
                anticipator.StartAnticipation();
            }
        }

        public void EndAnticipation()
        {
            foreach (var anticipator in _anticipators)
            {
                anticipator.EndAnticipation();
            }
        }
    }
}
