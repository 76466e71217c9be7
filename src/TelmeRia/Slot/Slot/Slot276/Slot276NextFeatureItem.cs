namespace TelmeRia.Slot.Slot.Slot276
{
    /// <summary>
    /// The free-spins feature (a character's free-spins mode id) a spin announces as the next one.
    /// </summary>
    public class Slot276NextFeatureItem
    {
        public int NextFeatureId { get; set; }
    }
}
