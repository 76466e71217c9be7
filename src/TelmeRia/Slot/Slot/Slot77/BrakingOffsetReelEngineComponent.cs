/*
 * An engine component that builds a BrakingOffsetReelEngine from the machine environment, passing
 * its configured braking offset on as the stacked icons length.
 */
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Core;

namespace TelmeRia.Slot.Slot.Slot77
{
    internal class BrakingOffsetReelEngineComponent : ReelEngineComponent<BrakingOffsetReelEngine>
    {
        private readonly int _brakingOffset;

        public BrakingOffsetReelEngineComponent(int brakingOffset) : base(false)
        {
            _brakingOffset = brakingOffset;
        }

        public override ReelEngine CreateEngine()
        {
            // A negative offset wraps when cast to uint. The engine subtracts 1, so a value of 1
            // means no extra rows.
            return new BrakingOffsetReelEngine(
                Game,
                MachineEnvironment.IconRenderObject,
                MachineEnvironment.AnimIconRenderObject,
                MachineEnvironment.IconModel,
                MachineEnvironment.ReelConfig,
                MachineEnvironment.IconEnumerator,
                (uint)_brakingOffset,
                FixFirstLineShift);
        }
    }
}
