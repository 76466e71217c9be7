/*
 * Component kinds; TouchableFactory builds only ButtonSet and Share and throws for the others.
 */
namespace MinigameEngine.Infrastructure.Enums
{
    public enum ComponentType
    {
        ButtonSet,
        Share,
        TotalWin,
        Paytable,
        Picks,
        EndGame
    }
}
