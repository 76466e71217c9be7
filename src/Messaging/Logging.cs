/*
 * Registers the "Messaging" log category once and shares its identifier.
 */
using XLog;

namespace Messaging
{
	internal static class Logging
	{
		public static readonly long Category =
			LogManager.Default.Config.CategoryRegistrar.Register("Messaging");
	}
}
