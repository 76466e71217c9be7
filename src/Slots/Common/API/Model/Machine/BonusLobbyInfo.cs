/*
 * Wraps a list of BonusGameInfo entries, which stays null until it is assigned.
 */
using System.Collections.Generic;

namespace Slots.Common.API.Model.Machine
{
    public class BonusLobbyInfo
    {
        public List<BonusGameInfo> bonusGameInfo { get; set; }
    }
}
