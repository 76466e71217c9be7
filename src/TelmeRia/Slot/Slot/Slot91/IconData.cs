using Monosyne.Entities;

namespace TelmeRia.Slot.Slot.Slot91
{
    /// <summary>
    /// An icon that stopped on the reels: its id, the reel and line it stopped at, and the reel engine's entity
    /// that draws it there.
    /// </summary>
    internal class IconData
    {
        public int Id;
        public int Reel;
        public int Line;
        public Entity Entity;
    }
}
