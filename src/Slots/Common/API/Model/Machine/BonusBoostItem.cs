/*
 * A boost's type name and value. The parameterless constructor leaves them at null and 0, and the
 * other constructor sets both at once.
 */
namespace Slots.Common.API.Model.Machine
{
    public class BonusBoostItem
    {
        public BonusBoostItem()
        {
        }

        public BonusBoostItem(string boostType, double boostValue)
        {
            BoostType = boostType;
            BoostValue = boostValue;
        }

        public string BoostType { get; set; }
        public double BoostValue { get; set; }
    }
}
