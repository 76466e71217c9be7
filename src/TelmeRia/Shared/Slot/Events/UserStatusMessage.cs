namespace TelmeRia.Shared.Slot.Events
{
    /// <summary>
    /// The user's coin balance as a machine sets it on screen when it credits coins outside the spin
    /// result (a jackpot won in a feature).
    /// </summary>
    public class UserStatusMessage
    {
        public long Balance { get; }

        public UserStatusMessage(long balance)
        {
            Balance = balance;
        }
    }
}
