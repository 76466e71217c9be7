/*
 * Brackets a reel's anticipation with a start call and an end call.
 */
namespace TelmeRia.Shared.Slot.Anticipation
{
    public interface IReelAnticipator
    {
        void StartAnticipation();

        void EndAnticipation();
    }
}
