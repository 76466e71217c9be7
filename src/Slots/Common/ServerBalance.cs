namespace Slots.Common
{
    /// <summary>
    /// The player's balance as the server knows it.
    /// </summary>
    public class ServerBalance
    {
        public long Balance { get; private set; }

        public void Update(long balance)
        {
            Balance = balance;
        }
    }
}
