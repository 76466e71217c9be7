namespace TelmeRia.Shared.Slot.Anticipation.Calculator
{
    /// <summary>
    /// Counts landed anticipated icons; anticipation is on while the count lies in the limit.
    /// </summary>
    public class AnticipationCounter
    {
        private readonly Range _limit;

        public int Count { get; private set; }

        public bool IsAnticipationEnabled => _limit.Contains(Count);

        public AnticipationCounter(Range limit)
        {
            _limit = limit;
        }

        public void Increment()
        {
            Count++;
        }
    }
}
