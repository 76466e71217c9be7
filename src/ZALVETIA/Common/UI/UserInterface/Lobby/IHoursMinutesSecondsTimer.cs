/*
 * Timer contract whose hour, minute and second texts are write-only, so callers push formatted
 * strings but cannot read them back.
 */
namespace ZALVETIA.Common.UI.UserInterface.Lobby
{
    public interface IHoursMinutesSecondsTimer : IFormatTimer
    {
        string SecondsText { set; }

        string MinutesText { set; }

        string HoursText { set; }

        void SwitchToHoursMinutesSecondsState();
    }
}
