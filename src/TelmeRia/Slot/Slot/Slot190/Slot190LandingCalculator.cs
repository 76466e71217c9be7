/*
 * Changes landing-animation counting so that a reel holding any sticky entity counts as not having
 * the icon.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Core;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using ReelsEngine.Components;

namespace TelmeRia.Slot.Slot.Slot190
{
    class Slot190LandingCalculator : LandingCalculator
    {
        private readonly ReelEngine _engine;
        private readonly Monosyne.Entities.Index _reelIndex;

        public Slot190LandingCalculator(IList<int> iconsCountPerReel, IList<int> iconIds, int minimumIconsToWin, ReelEngine engine)
            : base(iconsCountPerReel, iconIds, minimumIconsToWin)
        {
            _engine = engine;
            _reelIndex = _engine.EntitiesEngine.GetComponentIndex(ComponentNames.ReelIndex);
        }

        protected override bool IsIconOnReel(List<List<int>> viewReels, int reelIndex, int lineIndex)
        {
            // Ignores the view reels and the line. It returns true only when no sticky entity's
            // reel index equals reelIndex, so one sticky cell excludes its whole reel.
            return _engine.EntitiesEngine.GetStickyEntities().Array.FirstOrDefault(i => i.Get<int>(_reelIndex) == reelIndex) == null;
        }
    }
}
