using System.Collections.Generic;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Slot.EnvironmentComponents;

namespace TelmeRia.Shared.Slot.EnvironmentComponents.Decorators
{
    /// <summary>
    /// Gives the machine's line renderer: the lines to draw are those of the renderer the environment holds.
    /// </summary>
    public class LineRendererDecoratorComponent : EnvironmentComponent, IReelsLinesObject
    {
        public List<ColoringLine> DrawableLines => MachineEnvironment.LineRenderObject.DrawableLines;
    }
}
