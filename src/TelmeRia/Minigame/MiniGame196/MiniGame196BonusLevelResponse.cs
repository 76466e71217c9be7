/*
 * Minigame 196 response payload: the base bonus response plus a bonus flag, a wheel id and a list
 * of wheel entries.
 */
using System.Collections.Generic;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Minigame.MiniGame196
{
    public class MiniGame196BonusLevelResponse : BonusLevelResponse<MiniGame196BonusPrizeMessage>
    {
        public bool bonus { get; set; }

        public int wheelId { get; set; }

        public List<MiniGame196WheelMessage> greeksGodsWheelMessages { get; set; }
    }
}
