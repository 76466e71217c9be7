/*
 * Adds a bonus step's counters, prize and choice lists, icon data and win sums to the spin reply
 * fields it inherits: jackpotToken, spinResult, userLevel, userStatus and winType.
 */
using System.Collections.Generic;

namespace Slots.Common.API.Model.Machine
{
    /// <summary>
    /// Server reply for one step of a bonus game, a spin reply with the bonus state; the typed form adds the
    /// prize messages.
    /// </summary>
    public class BonusLevelResponse : SpinGameResponse
    {
        public List<int> additionalIcons { get; set; }
        /// <summary>
        /// Values are untyped objects keyed by string, so each reader must cast an entry to the
        /// type it expects.
        /// </summary>
        public Dictionary<string, object> additionalValues { get; set; }
        public double amount { get; set; }
        public double averageBet { get; set; }
        public int bonusFinishType { get; set; }
        public List<double> bonusGamePrizes { get; set; }
        /// <summary>
        /// bonusLevel and bonusWinSum are long while totalWin and totalbet are int, so copying a
        /// long into them needs an explicit, possibly narrowing cast.
        /// </summary>
        public long bonusLevel { get; set; }
        public int bonusMaxLevel { get; set; }
        public int bonusRound { get; set; }
        public string bonusState { get; set; }
        public long bonusWinSum { get; set; }
        public int failsCount { get; set; }
        public List<long> icons { get; set; }
        public int jackpot { get; set; }
        public double levelAmount { get; set; }
        public int multiplayer { get; set; }
        /// <summary>
        /// Each inner list holds untyped objects, and nothing in this class fixes their element
        /// types.
        /// </summary>
        public List<List<object>> savedDataByLevels { get; set; }
        public int totalbet { get; set; }
        public int totalWin { get; set; }
        public List<int> userChoices { get; set; }
        public int userSelection { get; set; }
        public List<int> values { get; set; }
        public short winningSet { get; set; }
        public List<Icon> zIcons { get; set; }
    }
}
