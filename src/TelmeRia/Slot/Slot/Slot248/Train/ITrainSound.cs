/*
 * Starts the train sound and stops it awaitably.
 */
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot248.Train {
    public interface ITrainSound {
        void Start();
        Task StopAsync();
    }
}
