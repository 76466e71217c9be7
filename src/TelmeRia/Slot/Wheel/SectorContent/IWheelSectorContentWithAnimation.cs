using System.Threading.Tasks;

namespace TelmeRia.Slot.Wheel.SectorContent
{
    /// <summary>
    /// Sector content that plays a win animation when the wheel stops on it.
    /// </summary>
    public interface IWheelSectorContentWithAnimation
    {
        Task TriggerWinAsync();
    }
}
