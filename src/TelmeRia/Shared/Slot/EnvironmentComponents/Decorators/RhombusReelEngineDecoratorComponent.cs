using System.Collections.Generic;
using TelmeRia.Shared.Slot.ReelEngineInfra;

namespace TelmeRia.Shared.Slot.EnvironmentComponents.Decorators
{
    /// <summary>
    /// Gives the machine's reel engine as IRhombusReelEngine; the rhombus members need the machine to have
    /// built a rhombus engine, the rest work with any engine.
    /// </summary>
    public class RhombusReelEngineDecoratorComponent : ReelEngineDecoratorComponent, IRhombusReelEngine
    {
        private IRhombusReelEngine RhombusEngine => (IRhombusReelEngine)Engine;

        public IReadOnlyList<int> ReelsColumnsHeight => RhombusEngine.ReelsColumnsHeight;

        public IRhombusReelEngineOffsetCalculator OffsetCalculator => RhombusEngine.OffsetCalculator;
    }
}
