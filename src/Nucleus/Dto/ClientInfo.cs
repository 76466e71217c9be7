/*
 * Immutable client description holding version, runtime, OS name and version, and an optional
 * browser. ToString puts every field except browser into a single line.
 */
namespace Nucleus.Dto
{
    public class ClientInfo
    {
        public readonly string version;
        public readonly string runtime;
        public readonly string osName;
        public readonly string osVersion;
        public readonly string browser;

        public ClientInfo(string version, string runtime, string osName, string osVersion, string browser = null)
        {
            this.version = version;
            this.runtime = runtime;
            this.osName = osName;
            this.osVersion = osVersion;
            this.browser = browser;
        }

        public override string ToString()
        {
            return $"IXTALOR Client SDK. Version {version}. [runtime=\"{runtime}\", osName=\"{osName}\", osVersion=\"{osVersion}\"]";
        }
    }
}
