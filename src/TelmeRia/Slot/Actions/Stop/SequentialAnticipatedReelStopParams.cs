using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Actions.Stop
{
    /// <summary>
    /// A reel stop in a row of anticipated reels: whether the next reel is anticipated after this one,
    /// and whether this, the next and the previous reels hold anticipated icons or were anticipated.
    /// </summary>
    public class SequentialAnticipatedReelStopParams : ReelStopParams
    {
        public bool NeedAccelerateNextReel { get; set; }

        public bool CurrentReelHasAnticipatedIcon { get; set; }

        public bool NextReelHasAnticipatedIcon { get; set; }

        public bool PrevReelWasAnticipated { get; set; }

        public SequentialAnticipatedReelStopParams(int delay, bool showAnticipator, bool needAccelerateNextReel, AbstractIntervalAction disableAnticipatorAction)
            : base(delay, showAnticipator, needAccelerateNextReel, disableAnticipatorAction)
        {
            NeedAccelerateNextReel = needAccelerateNextReel;
        }
    }
}
