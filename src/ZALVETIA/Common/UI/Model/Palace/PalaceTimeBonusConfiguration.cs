/*
 * Declares an empty time bonus configuration type with only a parameterless constructor.
 */
namespace ZALVETIA.Common.UI.Model.Palace
{
    public class PalaceTimeBonusConfiguration
    {
        public PalaceTimeBonusConfiguration()
        {
        }
    }
}
