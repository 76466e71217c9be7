/*
 * Multiplier for one feature, stored per feature in BoostInfo.AvailableBoosters.
 */
namespace ZALVETIA.Common.Model.BoostMode.Model
{
    public class Booster
    {
        public int Multiplier { get; set; }
    }
}
