/*
 * Declares a jackpot winner entry that is filled by InitWinnerData and shown asynchronously, with
 * a duration and a readiness flag.
 */
using System.Threading.Tasks;

namespace ZALVETIA.Common.UserInterface.Jackpot
{
    public interface IJackpotWinnerItem
    {
        int Duration { get; }
        bool ReadyToShow { get; }

        Task ShowWinnerAsync();
        void InitWinnerData(string firstName, string lastName, string winnerId);
    }
}
