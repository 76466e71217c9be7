/*
 * Immutable set of data processing option names plus optional country and state codes, with two
 * presets and a factory for the limited option at a chosen location.
 */
namespace Facebook.Common
{
    public class DataProcessingOptions
    {
        private const string LDU = "LDU";

        public static readonly DataProcessingOptions NotLimited = new DataProcessingOptions(new string[0], null, null);
        /// <summary>
        /// The preset and the factory share the same LDU option; this preset sets country and state
        /// to 0.
        /// </summary>
        public static readonly DataProcessingOptions LimitedWithGeolocation = new DataProcessingOptions(new[] { LDU }, 0, 0);

        public readonly string[] Options;
        public readonly int? Country;
        public readonly int? State;

        public DataProcessingOptions(string[] options, int? country, int? state)
        {
            Options = options;
            Country = country;
            State = state;
        }

        public static DataProcessingOptions CreateLimitedOptionsWithLocation(int country, int state)
        {
            return new DataProcessingOptions(new[] { LDU }, country, state);
        }
    }
}
