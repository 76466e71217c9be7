using System;

namespace TelmeRia.Shared.Slot.Components.Jackpot
{
    /// <summary>
    /// A jackpot whose win amount is its bet multiplier times the total bet plus its prize pool.
    /// WinAmountChanged is raised when the amount changes; Won when the jackpot is won.
    /// </summary>
    public class JackpotItem : IJackpotItem
    {
        /// <summary>No jackpot (id -1), for a prize that holds none.</summary>
        public static readonly JackpotItem Empty = new JackpotItem(-1, default(NamedJackpot));

        private long _winAmount;

        public event Action<long> WinAmountChanged;

        public event Action<IJackpotItem> Won;

        public int Id { get; }

        public NamedJackpot Name { get; }

        public double Multiplier { get; private set; }

        public long PrizePool { get; private set; }

        public double TotalBet { get; private set; }

        public long WinAmount
        {
            get => _winAmount;
            set
            {
                if (_winAmount == value)
                {
                    return;
                }

                _winAmount = value;
                WinAmountChanged?.Invoke(_winAmount);
            }
        }

        public JackpotItem(int id, NamedJackpot name)
        {
            Id = id;
            Name = name;
        }

        public void Recalculate(double multiplier, long prizePool, double totalBet)
        {
            Multiplier = multiplier;
            PrizePool = prizePool;
            TotalBet = totalBet;
            WinAmount = (long) Math.Round(totalBet * multiplier + prizePool);
        }

        public void Recalculate(double totalBet)
        {
            Recalculate(Multiplier, PrizePool, totalBet);
        }

        public void TriggerWin()
        {
            Won?.Invoke(this);
        }
    }
}
