/*
 * Value wrapper for a destination path whose equality and hash follow the path string alone, so
 * two instances with equal paths, or both null, compare equal.
 */
using System;

namespace Messaging.Stomp
{
    public struct StompDestination : IEquatable<StompDestination>
    {
        public readonly string Path;

        public StompDestination(string path)
        {
            Path = path;
        }

        public bool Equals(StompDestination other)
        {
            return String.Equals(Path, other.Path);
        }

        public override bool Equals(Object obj)
        {
            if (obj == null)
                return false;

            return obj is StompDestination && Equals((StompDestination) obj);
        }
        
        public override int GetHashCode()
        {
            // A null path, as in default(StompDestination), hashes to 0 instead of throwing.
            if (Path == null)
                return 0;

            return Path.GetHashCode();
        }
    }
}
