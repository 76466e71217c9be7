using Autofac.Builder;

namespace ZALVETIA.Common.Bootstrapper
{
    /// <summary>
    /// Registration marks the app's modules use.
    /// </summary>
    public static class RegistrationBuilderExtensions
    {
        public const string NotUniquePerMomentKey = "NotUniquePerMoment";

        /// <summary>
        /// Marks a per-dependency component of which several instances may live at the same moment
        /// (a web socket per connection), so it is not taken for a leaked one.
        /// </summary>
        public static IRegistrationBuilder<TLimit, TActivatorData, TRegistrationStyle> NotUniquePerMoment<TLimit, TActivatorData, TRegistrationStyle>(
            this IRegistrationBuilder<TLimit, TActivatorData, TRegistrationStyle> registration)
        {
            return registration.WithMetadata(NotUniquePerMomentKey, true);
        }
    }
}
