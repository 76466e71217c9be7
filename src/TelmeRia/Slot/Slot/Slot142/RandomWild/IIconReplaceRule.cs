/*
 * Tells whether an icon id is a random wild and which wild icon replaces it.
 */
namespace TelmeRia.Slot.Slot.Slot142.RandomWild
{
    public interface IIconReplaceRule
    {
        bool IsRandomWildIcon(int iconId);
        int GetReplacedWildIcon(int iconId);
    }
}
