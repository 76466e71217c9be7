/*
 * Converts a string counting seconds from now into a local DateTime. TryExpirationTime logs and
 * returns false on non-numeric input and leaves time unchanged. ToExpirationTime wraps it and
 * throws InvalidCastException instead.
 */
using System;
using XLog;

namespace OneConnect.Session
{
	internal static class StringExtension
	{
		private static readonly Logger Log = LogManager.Default.GetLogger(nameof(StringExtension));

		public static bool TryExpirationTime(this string @this, ref DateTime time)
		{
			if (!long.TryParse(@this, out var until))
			{
				Log.Error($"Could not parse expiration time from value={@this}");
				return false;
			}
			// For example, "90" parsed at 10:00:00 gives 10:01:30.
			time = DateTime.Now + TimeSpan.FromSeconds(until);
			return true;
		}

		public static DateTime ToExpirationTime(this string @this)
		{
			// This starting value is only a placeholder, because success always overwrites it and
			// failure throws.
			var time = DateTime.Now;
			if (@this.TryExpirationTime(ref time))
			{
				return time;
			}
			throw new InvalidCastException("Could not cast to Date time " + @this);
		}
	}
}
