using System;
using System.Collections.Generic;

namespace ZALVETIA.Common.UserInterface.Challenges
{
    public static class ChallengesHelper
    {
        /// <summary>
        /// The time left as the challenge timers show it: days, hours, minutes and seconds, two digits each.
        /// Without separate days the days are counted into the hours and the days text is "00".
        /// A negative time counts as zero.
        /// </summary>
        public static IList<string> GetTimeTexts(TimeSpan time, bool separateDays = true)
        {
            if (time < TimeSpan.Zero) time = TimeSpan.Zero;
            var days = separateDays ? time.Days : 0;
            var hours = separateDays ? time.Hours : (int)time.TotalHours;
            return new List<string>
            {
                days.ToString("00"),
                hours.ToString("00"),
                time.Minutes.ToString("00"),
                time.Seconds.ToString("00")
            };
        }
    }
}
