/*
 * Lists palace level kinds; the single member, Scapes, has the value 0.
 */
namespace Slots.Common.API.Model.Palace
{
    public enum PalaceLevelType
    {
        Scapes,
    }
}
