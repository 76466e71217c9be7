/*
 * Asynchronous frame preparation, plus showing a frame by id and hiding.
 */
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot253.Jackpot
{
    public interface IFrameController
    {
        Task PrepareFramesAsync();
        
        void Show(int frameId);
        void Hide();
    }
}
