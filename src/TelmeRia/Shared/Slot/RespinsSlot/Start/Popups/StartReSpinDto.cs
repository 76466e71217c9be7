namespace TelmeRia.Shared.Slot.RespinsSlot.Start.Popups
{
    /// <summary>
    /// What the respins start popup shows: the respins (most and now, as the popup's Init takes them),
    /// the popup state it starts in and the state it is sent once shown (none: its default state).
    /// </summary>
    public class StartReSpinDto
    {
        public int MaxReSpinAmount { get; }
        public long CurrentReSpins { get; }
        public string StartState { get; }
        public string ShowedState { get; }

        public StartReSpinDto(int maxReSpinAmount, long currentReSpins, string startState = null, string showedState = null)
        {
            MaxReSpinAmount = maxReSpinAmount;
            CurrentReSpins = currentReSpins;
            StartState = startState;
            ShowedState = showedState;
        }
    }
}
