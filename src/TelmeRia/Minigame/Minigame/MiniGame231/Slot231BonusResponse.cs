/*
 * Bonus response whose prize messages are Slot231BonusPrizeMessage entries; it adds no members.
 */
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Minigame.Minigame.MiniGame231
{
    public class Slot231BonusResponse : BonusLevelResponse<Slot231BonusPrizeMessage>
    {
    }
}
