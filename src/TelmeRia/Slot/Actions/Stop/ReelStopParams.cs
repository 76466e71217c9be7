using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Actions.Stop
{
    /// <summary>
    /// How one reel stops: after Delay milliseconds, with or without its anticipator, whether the next
    /// reel speeds up, and the action that takes the anticipator down once the reel has stopped.
    /// </summary>
    public class ReelStopParams
    {
        public int Delay { get; set; }

        public bool ShowAnticipator { get; }

        public bool AddAccelerationFromNextReel { get; }

        public AbstractIntervalAction DisableAnticipatorAction { get; }

        public ReelStopParams(int delay, bool showAnticipator, bool addAccelerationFromNextReel, AbstractIntervalAction disableAnticipatorAction)
        {
            Delay = delay;
            ShowAnticipator = showAnticipator;
            AddAccelerationFromNextReel = addAccelerationFromNextReel;
            DisableAnticipatorAction = disableAnticipatorAction;
        }
    }
}
