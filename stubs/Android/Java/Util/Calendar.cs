// Stands in for Java.Util.Calendar: a moment that fields can be added to, in the device's time zone.
using System;

namespace Java.Util
{
    public class Calendar : Java.Lang.Object
    {
        private DateTimeOffset _time = DateTimeOffset.Now;

        public static Calendar Instance => new Calendar();

        public long TimeInMillis
        {
            get => _time.ToUnixTimeMilliseconds();
            set => _time = DateTimeOffset.FromUnixTimeMilliseconds(value).ToLocalTime();
        }

        public void Add(CalendarField field, int amount)
        {
            // Fields other than these seven are silently ignored here, while java.util.Calendar
            // also adds by others such as WeekOfYear or DayOfYear.
            switch (field)
            {
                case CalendarField.Year: _time = _time.AddYears(amount); break;
                case CalendarField.Month: _time = _time.AddMonths(amount); break;
                case CalendarField.DayOfMonth: _time = _time.AddDays(amount); break;
                case CalendarField.HourOfDay: _time = _time.AddHours(amount); break;
                case CalendarField.Minute: _time = _time.AddMinutes(amount); break;
                case CalendarField.Second: _time = _time.AddSeconds(amount); break;
                case CalendarField.Millisecond: _time = _time.AddMilliseconds(amount); break;
            }
        }
    }
}
