using System.Collections.Generic;

namespace Slots.Common.API.Model.LobbyService.Games
{
    /// <summary>
    /// A kind of game (the slot machines) with its games.
    /// </summary>
    public class GameType
    {
        public List<GameSubType> gameSubTypes { get; set; }
    }
}
