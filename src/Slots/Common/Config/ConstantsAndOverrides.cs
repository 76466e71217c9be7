using System;

namespace Slots.Common.Config
{
    public static class ConstantsAndOverrides
    {
        /// <summary>The start of Unix time; server timestamps count from it.</summary>
        public static readonly DateTime UnixTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>The folder downloaded content is kept in, which the platform sets at start.</summary>
        public static string ExternalContentFolder { get; set; }
    }
}
