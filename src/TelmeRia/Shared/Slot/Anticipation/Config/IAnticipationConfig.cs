/*
 * Exposes the anticipation spin speed, duration and acceleration duration as integers.
 */
namespace TelmeRia.Shared.Slot.Anticipation.Config
{
    public interface IAnticipationConfig
    {
        int SpinSpeed { get; }
        
        int Duration { get; }

        int AccelerationDuration { get; }
    }
}
