namespace TelmeRia.Slot.Slot.Slot199.Models
{
    /// <summary>
    /// A denomination's bet: its bet id and the bet value of that id.
    /// </summary>
    public class BetModel
    {
        public int Id { get; set; }

        public long Value { get; set; }
    }
}
