/*
 * Component that creates an ExpandableReelReelEngine in place of the default engine. It forwards
 * the reel operation helper, the simple line count, the reel offset and the first-line-shift flag
 * together with the machine environment's render objects, icon model, config and icon enumerator.
 */
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using System;

namespace TelmeRia.Slot.Slot.Slot146.ExpandableReel
{
    internal class ExpandableReelReelEngineComponent : ReelEngineComponentBase
    {
        private readonly IExpandableReelOperation _operation;
        private readonly int _simpleLineCount;
        private readonly int _reelOffset;

        public ExpandableReelReelEngineComponent(IExpandableReelOperation operation, int simpleLineCount, int reelOffset, bool fixFirstLineShift)
            : base(fixFirstLineShift)
        {
            _operation = operation;
            _simpleLineCount = simpleLineCount;
            _reelOffset = reelOffset;
        }

        public override ReelEngine CreateEngine()
        {
            // Activator.CreateInstance picks the constructor from the runtime argument types. The
            // argument order must match ExpandableReelReelEngine's constructor exactly, or the
            // mismatch surfaces as a MissingMethodException at run time instead of a compile
            // error.
            return (ExpandableReelReelEngine)Activator.CreateInstance(typeof(ExpandableReelReelEngine), Game, MachineEnvironment.IconRenderObject, MachineEnvironment.AnimIconRenderObject, MachineEnvironment.IconModel, MachineEnvironment.ReelConfig, MachineEnvironment.IconEnumerator, _operation, _simpleLineCount, _reelOffset, FixFirstLineShift);
        }
    }
}
