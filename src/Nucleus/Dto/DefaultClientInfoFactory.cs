/*
 * Builds a ClientInfo with fixed version and runtime values, sets the OS name and version to
 * Unknown, and leaves browser null.
 */
namespace Nucleus.Dto
{
    public static class DefaultClientInfoFactory
    {
        private const string Unknown = "Unknown";

        public static ClientInfo Create()
        {
            return new ClientInfo("3.3.0",
                "mono",
                Unknown,
                Unknown);
        }
    }
}
