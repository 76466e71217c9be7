/*
 * Declares an empty palace menu configuration type with only a parameterless constructor.
 */
namespace ZALVETIA.Common.UI.Model.Palace
{
    public class PalaceMenuConfiguration
    {
        public PalaceMenuConfiguration()
        {
        }
    }
}
