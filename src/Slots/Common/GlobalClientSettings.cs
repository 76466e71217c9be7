namespace Slots.Common
{
    /// <summary>
    /// Client switches that hold for every user of the app.
    /// </summary>
    public class GlobalClientSettings
    {
        /// <summary>Whether the Perion ad exchange reports anything; off until switched on.</summary>
        public bool IsPerionEnabled { get; set; }
    }
}
