/*
 * Exposes the activated icon ids and maps an icon id to its substitute id.
 */
namespace TelmeRia.Slot.Slot.Slot134.SubstituteWild
{
    public interface ISubstituteIconsHolder
    {
        int[] ActivatedIcons { get; }
        int GetSubstituteIconId(int iconId);
    }
}
