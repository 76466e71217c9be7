using System.Collections.Generic;

namespace Slots.Common.API.Model.Machine
{
    /// <summary>
    /// The server's answer to a scatter mini game pick: the pick made, the prizes the picks held, and
    /// what the game won.
    /// </summary>
    public class ScatterMiniGameMessage
    {
        public int choose { get; set; }
        public int innerChoice { get; set; }
        public List<long> possibleWins { get; set; }
        public List<ScatterInfoItem> scatterInfos { get; set; }
        public double progressivePrize { get; set; }
        public bool jackpotWon { get; set; }
        public bool proceedEvaluation { get; set; }
        public double totalWin { get; set; }
        public double averageBet { get; set; }
        public string winType { get; set; }
    }
}
