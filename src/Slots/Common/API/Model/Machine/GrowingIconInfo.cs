namespace Slots.Common.API.Model.Machine
{
    /// <summary>
    /// One value of the growing icon feature: the icon id and its position, numbered row by row.
    /// </summary>
    public class GrowingIconInfo
    {
        public int iconId { get; set; }
        public int iconPosition { get; set; }
    }
}
