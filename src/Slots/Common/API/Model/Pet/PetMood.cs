/*
 * Lists pet moods; Feed is 0, so an unset PetMood reads as Feed.
 */
namespace Slots.Common.API.Model.Pet
{
    public enum PetMood
    {
        Feed,
        Happy,
        Regular,
        Sad,
        Sleep,
    }
}
