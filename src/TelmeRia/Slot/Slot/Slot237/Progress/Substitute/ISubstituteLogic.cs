/*
 * Substitutes an icon id at a reel and line, and removes substituted icons.
 */
namespace TelmeRia.Slot.Slot.Slot237.Progress.Substitute {
    public interface ISubstituteLogic {
        void SubstituteIcon(int reel, int line, int iconId);
        void RemoveSubstitutedIcons();
    }
}
