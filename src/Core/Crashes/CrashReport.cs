using Newtonsoft.Json.Linq;

namespace Core.Crashes
{
    /// <summary>
    /// A collected crash: the error log and the free text describing it.
    /// </summary>
    public class CrashReport
    {
        public string Id { get; set; }

        public JObject Log { get; set; }

        public string Description { get; set; }
    }
}
