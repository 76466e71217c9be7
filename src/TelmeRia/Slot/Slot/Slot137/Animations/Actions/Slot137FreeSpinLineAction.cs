/*
 * Gives Slot137 and the machines built on it their own free-spin line action type. Every argument
 * goes unchanged to FreeSpinLineAction, which does all the line work. A subclass can then add
 * Slot137 behaviour in one place.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Slot.Actions.Lines;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot137.Animations.Actions
{
    /// <summary>
    /// Free-spin win-line action of Slot137 and the machines built on it.
    /// </summary>
    public class Slot137FreeSpinLineAction : FreeSpinLineAction
    {
        public Slot137FreeSpinLineAction(IReelEngine reelEngine, IEnumerable<Line> lines, ILineModel lineModel,
            IReelsLinesObject linesRenderer, ISpinConfig freeSpinConfig, ISoundPlayerWrapper winSound)
            : base(reelEngine, lines, lineModel, linesRenderer, freeSpinConfig, winSound)
        {
        }
    }
}
