/*
 * Format strings that name the icon states for landing, transformation, appear and static
 * animations.
 */
namespace TelmeRia.Slot.Slot.Slot199
{
    public interface ISlot199IconsAnimationNameConvention
    {
        string LandingIconStateFormat { get; }
        string TransformationStateFormat { get; }
        string AppearStateFormat { get; }
        string StaticStateFormat { get; }
    }
}
