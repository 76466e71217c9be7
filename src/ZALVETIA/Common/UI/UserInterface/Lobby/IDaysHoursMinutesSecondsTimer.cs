/*
 * Adds a write-only days text and a switch to days format on top of the hours-minutes-seconds
 * timer contract.
 */
namespace ZALVETIA.Common.UI.UserInterface.Lobby
{
    public interface IDaysHoursMinutesSecondsTimer : IHoursMinutesSecondsTimer
    {
        string DaysText { set; }

        void SwitchToDaysFormat();
    }
}
