/*
 * Extends the minigame start parameters with a user level, bonus lobby info and the id of a
 * sub-game to restore.
 */
using System.Collections.Generic;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Slot;

namespace TelmeRia.Minigame.Minigame.MiniGame14
{
    public class StartParams14 : MinigameStartParams
    {
        public int UserLevel { get; set; }
        public List<BonusGameInfo> BonusLobbyInfo { get; set; }
        public int RestoreSubGameId { get; set; }
    }

}
