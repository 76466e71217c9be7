namespace TelmeRia.Shared.Slot.Events
{
    /// <summary>
    /// The user's coin balance after a machine credits coins outside the spin result (a jackpot won in a
    /// feature); no part listens to it.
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
