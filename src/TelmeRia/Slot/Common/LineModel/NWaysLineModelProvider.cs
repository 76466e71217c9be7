namespace TelmeRia.Slot.Common.LineModel
{
    /// <summary>
    /// The line model of the all-ways machines (Slot49's NWaysGraphicsSlotParams): read from the same sheets,
    /// its line sheet holds no paylines but one line per symbol id, whose colour paints that symbol's bounds
    /// (NWaysActionPlanBuilder.GetBoundColor), and the wins are drawn on the symbol bounds.
    /// </summary>
    public class NWaysLineModelProvider : DefaultLineModelProvider
    {
    }
}
