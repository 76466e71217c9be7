/*
 * Lead carriage that adds start and stop to a carriage.
 */
namespace TelmeRia.Slot.Slot.Slot248.Train {
    public interface IHeadCarriage : ICarriage {
        void Start();
        void Stop();
    }
}
