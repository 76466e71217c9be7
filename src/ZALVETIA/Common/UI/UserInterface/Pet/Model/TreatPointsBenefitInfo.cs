/*
 * Immutable holder for a single integer amount, set once by the constructor.
 */
namespace ZALVETIA.Common.UI.UserInterface.Pet.Model
{
    public class TreatPointsBenefitInfo
    {
        public int Amount { get; }

        public TreatPointsBenefitInfo(int amount)
        {
            Amount = amount;
        }
    }
}
