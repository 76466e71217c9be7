namespace ZALVETIA.Common.Model.Promocode
{
    /// <summary>
    /// A coupon an offer grants: offers point at it by Id, and it multiplies coin purchases by
    /// Multiplier (1.5 = 150%) for Duration seconds.
    /// </summary>
    public class PromocodeInfo
    {
        public int Id { get; set; }

        public long Duration { get; set; }

        public double Multiplier { get; set; }
    }
}
