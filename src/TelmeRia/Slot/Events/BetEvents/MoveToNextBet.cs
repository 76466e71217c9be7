namespace TelmeRia.Slot.Events.BetEvents
{
    /// <summary>
    /// The upgrade button asks for the next bet; State is the button state it was clicked in.
    /// </summary>
    public class MoveToNextBet
    {
        public int State { get; }

        public MoveToNextBet(int state)
        {
            State = state;
        }
    }
}
