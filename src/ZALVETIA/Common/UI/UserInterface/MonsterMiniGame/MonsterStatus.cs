/*
 * Three states. Lock is declared first, so it is value 0 and the default.
 */
namespace ZALVETIA.Common.UI.UserInterface.MonsterMiniGame
{
    public enum MonsterStatus
    {
        Lock,
        Completed,
        Active
    }
}
