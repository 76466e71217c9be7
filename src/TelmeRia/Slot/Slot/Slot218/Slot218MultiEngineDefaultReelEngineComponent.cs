using TelmeRia.Slot.MultiEngine;

namespace TelmeRia.Slot.Slot.Slot218
{
    /// <summary>
    /// Machine 218's default reel engine, which the machines built on its pipeline (231, 240, 245,
    /// 248, 253, 257, 269, 288) add after the multi-engine reel engine component: the engine of
    /// the given index, 0 unless given, becomes the machine's reel engine.
    /// </summary>
    public class Slot218MultiEngineDefaultReelEngineComponent : MultiEngineDefaultReelEngineComponent
    {
        public Slot218MultiEngineDefaultReelEngineComponent(int engineIndex = 0) : base(engineIndex)
        {
        }
    }
}
