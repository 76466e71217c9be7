/*
 * Reel cover show and hide, each returned as an interval action to run.
 */
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot253.Respin
{
    public interface IReelCoverController
    {
        AbstractIntervalAction Show();
        AbstractIntervalAction Hide();
    }
}
