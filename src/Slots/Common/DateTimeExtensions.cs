using System;
using Slots.Common.Config;

namespace Slots.Common
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// Milliseconds from the Unix epoch (UTC) to the time, with their fraction.
        /// </summary>
        public static double ToUnixTimeTotalMilliseconds(this DateTime dateTime)
        {
            return (dateTime.ToUniversalTime() - ConstantsAndOverrides.UnixTime).TotalMilliseconds;
        }
    }
}
