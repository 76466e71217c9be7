/*
 * Merges the icons of every group into one list and asks the reel engine for a single animation,
 * so all icons play together with no ordering by reel.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.Sounds.Base;
using TelmeRia.Shared.Slot.Components;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot221.ScatterPay
{
    public class Slot221JackpotIconCashAnimationController : ISlot221CashIconAnimationController
    {
        private readonly IReelEngine _reelEngine;

        public Slot221JackpotIconCashAnimationController(IReelEngine reelEngine)
        {
            _reelEngine = reelEngine;
        }

        public AbstractIntervalAction CreateAnimation(IList<Slot221CashIconAnimationModel> iconsData)
        {
            return _reelEngine.GetIconAnimation(iconsData.SelectMany(i=>i.IconsOnReels).ToList());
        }
    }
}
