namespace TelmeRia.Shared.Slot.ScatterGame
{
    /// <summary>
    /// A scatter request as a machine sets it up before it is sent (ApiRequestHelper.SpinData): the pick and
    /// the bet the scatter pay table is reckoned on (ScatterPayTableModifier); sent as ScatterRequestParams.
    /// </summary>
    public abstract class AbstractScatterApiRequest
    {
        public int Selection { get; set; }
        public int LinesCount { get; set; }
        public int BetId { get; set; }
        public long BetFeatureValue { get; set; }
        public int GameSubTypeId { get; set; }
    }
}
