namespace Slots.Common.API.Model.Machine
{
    /// <summary>
    /// One value of the "REEL_ANTICIPATION_FEATURE": the reel, how it is anticipated and whether
    /// it flutters.
    /// </summary>
    public class ReelAnticipationInfo
    {
        public int ReelId { get; set; }
        public AnticipationMode Type { get; set; }
        public bool Flutter { get; set; }
    }
}
