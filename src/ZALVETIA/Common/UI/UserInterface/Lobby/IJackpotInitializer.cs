/*
 * Single-method contract that sets a prize value on a named jackpot pool.
 */
namespace ZALVETIA.Common.UI.UserInterface.Lobby
{
    using ZALVETIA.Common.UI.Model.Jackpot;

    public interface IJackpotInitializer
    {
        void SetJackpotPool(JackpotPoolName poolName, double prize);
    }
}
