/*
 * Dynamic makes TouchableFactory build each button into a placeholder before looking it up.
 */
namespace MinigameEngine.Infrastructure.Enums
{
    public enum BehaviourType
    {
        Static,
        Dynamic
    }
}
