/*
 * Names jackpots with int values from -1 to 14. None is -1, so a default zero of this enum is
 * Mini, not None.
 */
namespace TelmeRia.Shared.Slot.Components.Jackpot
{
    public enum NamedJackpot : int
    {
        None = -1,

        Mini = 0,

        Minor = 1,

        Major = 2,

        Grand = 3,

        Mega = 4,

        Super = 5,

        Maxi = 6,

        MiniProggressive = 7,

        MinorProggressive = 8,

        MajorProggressive = 9,

        Bronze = 10,

        Silver = 11,

        Gold = 12,

        Fortune = 13,

        Flash = 14
    }
}
