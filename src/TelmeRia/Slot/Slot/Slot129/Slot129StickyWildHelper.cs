namespace TelmeRia.Slot.Slot.Slot129
{
    /// <summary>
    /// Sticky wild helper of Slot129 and the machines built on it: sticky wilds are on through
    /// free spins and sit on the cells of the reels.
    /// </summary>
    public class Slot129StickyWildHelper : BaseStickyWildHelper
    {
        public Slot129StickyWildHelper(int stickyWildId) : base(stickyWildId)
        {
        }
    }
}
