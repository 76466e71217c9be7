/*
 * Pairs a hero id with an icon id and two settable flags; UpdateCharacterActivity sets IsActive
 * only when the response's progress value for HeroId is above zero.
 */
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot235.Characters
{
    internal class Hunter
    {
        public int HeroId { get; }
        public int IconId { get; }
        public bool IsActive { get; set; }
        public bool IsInPary { get; set; }

        public Hunter(int heroId, int iconId)
        {
            HeroId = heroId;
            IconId = iconId;
        }

        public void UpdateCharacterActivity(SpinResponse response)
        {
            IsActive = response.GetProgressValue(HeroId) > 0;
        }
    }
}
