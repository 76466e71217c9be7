namespace TelmeRia.Shared.Slot.Config
{
    /// <summary>
    /// A slot layout size read from config: Width reels of Height positions.
    /// </summary>
    public class SizeDto
    {
        public int Width { get; set; }
        public int Height { get; set; }
    }
}
