namespace Slots.Common.API.Model.Machine
{
    /// <summary>
    /// What triggered a jackpot win: the row (on fallen-icon machines, the fall iteration) it came on.
    /// </summary>
    public class JackpotTriggerMessage
    {
        public int RowId { get; set; }
    }
}
