/*
 * Timer contract with write-only day, hour and minute texts and two display-state switches. It
 * derives from IFormatTimer directly, not from the seconds timer.
 */
namespace ZALVETIA.Common.UI.UserInterface.Lobby
{
    public interface IDaysHoursMinutesTimer : IFormatTimer
    {
        string MinutesText { set; }

        string HoursText { set; }

        string DaysText { set; }

        void SwitchToHoursMinutesState();

        void SwitchToDaysHoursMinutesState();
    }
}
