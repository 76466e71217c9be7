/*
 * Sprint is -1, so numeric ordering places it below Idle and Speed1.
 */
namespace ZALVETIA.Common.UI.UserInterface.Snaps
{
    public enum CharacterSpeed
    {
        Sprint = -1,
        Idle = 0,
        Speed1 = 1,
        Speed2 = 2,
        Speed3 = 3
    }
}
