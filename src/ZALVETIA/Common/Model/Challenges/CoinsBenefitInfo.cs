/*
 * Immutable holder for a coin amount set once at construction.
 */
namespace ZALVETIA.Common.Model.Challenges
{
    public class CoinsBenefitInfo
    {
        public long Amount { get; }
        
        public CoinsBenefitInfo(long amount) => 
            Amount = amount;
    }
}
