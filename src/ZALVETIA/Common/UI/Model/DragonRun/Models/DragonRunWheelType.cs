/*
 * The two Dragon Run wheel kinds; Normal is first and therefore the default.
 */
namespace ZALVETIA.Common.UI.Model.DragonRun.Models
{
    public enum DragonRunWheelType
    {
        Normal,
        Extra
    }
}
