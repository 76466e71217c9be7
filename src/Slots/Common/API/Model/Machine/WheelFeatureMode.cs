/*
 * Lists wheel modes; Bonus is 0, so an unset WheelFeatureMode reads as Bonus, not None.
 */
namespace Slots.Common.API.Model.Machine
{
    public enum WheelFeatureMode
    {
        Bonus,
        None,
        Regular,
    }
}
