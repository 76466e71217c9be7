/*
 * Min and max idle animation intervals for the bonus game, defaulting to 5000 and 7000.
 */
namespace TelmeRia.Slot.SlotCommon.Slot211
{
    public class Slot211BonusGameConfig
    {
        public int IdleAnimationMinInterval { get; set; } = 5000;

        public int IdleAnimationMaxInterval { get; set; } = 7000;
    }
}
