using System.Threading.Tasks;
using Slots.Common.API.Model.Machine;
using Slots.Common.Network.ApiRequests;

namespace Slots.Common.Slot
{
    /// <summary>
    /// The game server's machine requests: the machine's state, spins and bonus steps.
    /// </summary>
    public interface IGameService
    {
        /// <summary>
        /// The machine's state (balance, bet, unfinished bonus) for the sub game.
        /// </summary>
        Task<StartGameResponse> StateAsync(int subGameId);

        /// <summary>
        /// A machine's own spin data (as Slot280's slot mode) goes with the spin when given.
        /// </summary>
        Task<T> SpinAsync<T>(int linesCount, int betId, int subGameId, MultiplierData multiplier,
            ApiRequest.Cheat cheat = ApiRequest.Cheat.None, IExtendedSpinData extendedData = null);

        /// <summary>
        /// Plays (or, with BonusAction.None, starts) a step of the bonus game.
        /// </summary>
        Task<T> BonusAsync<T>(int bonusId, int subGameId, BonusAction action, ApiRequest.Cheat cheat = ApiRequest.Cheat.None);

        /// <summary>
        /// Drops the bonus game the machine was left in; the answer says whether it was completed.
        /// </summary>
        Task<StartGameResponse> CancelBonusRestore(int subGameId);

        /// <summary>
        /// Collects (buys with the machine's gems) the chosen item of the machine's market, on the page when one is
        /// given.
        /// </summary>
        Task<T> CollectAsync<T>(int choice, int? pageId, int subGameId);
    }
}
