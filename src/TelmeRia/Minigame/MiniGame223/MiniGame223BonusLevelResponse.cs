/*
 * Response type for game 223, with the prize list typed to its prize messages.
 */
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Minigame.MiniGame223
{
    public class MiniGame223BonusLevelResponse : BonusLevelResponse<MiniGame223BonusPrizeMessage>
    {
    }
}
