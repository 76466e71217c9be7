namespace Slots.Common.API.Model.Machine
{
    /// <summary>
    /// A prize already taken on a book page: the card, its prize type and value (read by
    /// Slot270's book popup).
    /// </summary>
    public class BookPrizeDetails
    {
        public int CardId { get; set; }
        public string PrizeType { get; set; }
        public double PrizeValue { get; set; }
    }
}
