using System.Collections.Generic;

namespace Slots.Common.API.Model.Machine.Features
{
    /// <summary>
    /// The value of an EXTERNAL_BONUS_GAME feature: which external bonus game (its ExternalBonusGameType's name)
    /// and the ids of the games to play.
    /// </summary>
    public class MachineExternalBonusGame
    {
        public string GameType { get; set; }
        public List<string> GameUids { get; set; }
    }
}
