/*
 * Round kinds; the configuration reader itself keeps the type attribute as a plain string.
 */
namespace MinigameEngine.Infrastructure.Enums
{
    public enum RoundType
    {
        Scene,

        Popup,
        InnerRound
    }
}
