namespace TelmeRia.Shared.Slot.RespinsSlot.Start.Popups
{
    /// <summary>
    /// What the respins start popup shows: the respins (most and now, as the popup's Init takes them),
    /// and the popup state it starts in (none: its default state). Its one caller (Slot287) passes that
    /// state twice; what a second state would do no file says, so it is not kept.
    /// </summary>
    public class StartReSpinDto
    {
        public int MaxReSpinAmount { get; }
        public long CurrentReSpins { get; }
        public string StartState { get; }

        public StartReSpinDto(int maxReSpinAmount, long currentReSpins, string startState = null, string showedState = null)
        {
            MaxReSpinAmount = maxReSpinAmount;
            CurrentReSpins = currentReSpins;
            StartState = startState;
        }
    }
}
