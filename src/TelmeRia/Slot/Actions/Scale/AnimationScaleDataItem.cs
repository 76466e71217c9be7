using System.Collections.Generic;
using TelmeRia.Core.BaseGame;

namespace TelmeRia.Slot.Actions.Scale
{
    /// <summary>
    /// The icons a scale blink animates; a scale win draws no lines, so it holds icons only.
    /// </summary>
    public class AnimationScaleDataItem
    {
        public List<IconIndex> IconsBatch { get; } = new List<IconIndex>();
    }
}
