/*
 * Turns free-spin cash icon models into one animation from the reel engine held since
 * construction; the models' own grouping is dropped before the engine sees them.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.Sounds.Base;
using TelmeRia.Shared.Slot.Components;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot221.ScatterPay
{
    /// <summary>
    /// Plays every cash icon at once as a single animation, with no grouping by reel.
    /// </summary>
    public class Slot221FreeSpinCashIconAnimationController : ISlot221CashIconAnimationController
    {
        private readonly IReelEngine _reelEngine;

        public Slot221FreeSpinCashIconAnimationController(IReelEngine reelEngine)
        {
            _reelEngine = reelEngine;
        }

        public AbstractIntervalAction CreateAnimation(IList<Slot221CashIconAnimationModel> iconsData)
        {
            // SelectMany keeps the models' order and, within each, its icon order, so two models
            // with two and three icons give one five-icon list.
            return _reelEngine.GetIconAnimation(iconsData.SelectMany(i => i.IconsOnReels).ToList());
        }
    }
}
