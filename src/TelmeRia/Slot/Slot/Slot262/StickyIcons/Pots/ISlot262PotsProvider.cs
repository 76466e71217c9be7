/*
 * Classifies icon ids as pot, jackpot or either, and maps an icon id to pot, jackpot or combined
 * file names.
 */
namespace TelmeRia.Slot.Slot.Slot262.StickyIcons.Pots
{
    internal interface ISlot262PotsProvider
    {
        bool IsPotIcon(int iconId);
        bool IsJackpotIcon(int iconId);
        bool IsPotOrJackpotIcon(int iconId);

        string GetPotName(int iconId);
        string GetJackpotName(int iconId);
        string GetPotOrJackpotFileName(int iconId);
    }
}
