/*
 * Jackpot lifecycle: initialize, update, and an awaitable win display per jackpot id.
 */
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot263.Jackpot
{
    public interface ISlot263JackpotController
    {
        void Initialize();
        void Update();

        Task ShowWinAsync(int jackpotId);
    }
}
