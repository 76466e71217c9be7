/*
 * Builds the win animation that turns multiplier icons into their substitute icons. For each
 * multiplier icon in the current spin response, the sequence swaps the icon, starts its
 * "transition" animation and then waits. The engine, the wait length and the drawable component
 * index are resolved lazily on first use. The multiplier and substitute id lists come from the
 * landing-icons config and are matched by position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Monosyne.Actions.Interval;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using ReelsEngine.Components;
using TelmeRia.Core.ReelNetAPI;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Components.LandingAnimator;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Entities;
using Index = Monosyne.Entities.Index;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.ReelEngineInfra.Systems;

namespace TelmeRia.Slot.Slot.Slot270
{
    internal class Slot270MultiplierIconsWinAnimationProvider : IMultiplierIconsWinAnimationProvider
    {
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly Lazy<ReelEngine> _reelEngine;
        private readonly IList<int> _multiplierIconIds;
        private readonly IList<int> _substituteIconIds;

        private readonly Lazy<int> _animationDuration;
        private readonly Lazy<Index> _drawableIndex;

        public Slot270MultiplierIconsWinAnimationProvider(
            IResponseProvider<SpinResponse> responseProvider,
            IReelEngine reelEngine,
            ILandingIconsConfig landingIcons,
            IMultiReelEngine multiReelEngine)
        {
            _responseProvider = responseProvider;
            // The entities engine is the first engine of the multi-reel engine. It is resolved on
            // first use, not at construction.
            _reelEngine = new Lazy<ReelEngine>(() => multiReelEngine.ReelEngines.First());
            _multiplierIconIds = landingIcons.LandingIcons[LandingIconType.MultiplierIcons];
            _substituteIconIds = landingIcons.LandingIcons[LandingIconType.MultiplierSubstituteIcon];
            // The wait is twice the first multiplier icon's "transition" action length, cast to
            // int. For example, 500 ms gives 1000 ms. It is computed once and reused for every
            // icon.
            _animationDuration = new Lazy<int>(() => 
                (int)reelEngine.IconModel.Icon(_multiplierIconIds.First()).GetActions()["transition"]
                    .DurationInMilliseconds * 2);
            _drawableIndex = new Lazy<Index>(() => reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex));
        }
        public AbstractIntervalAction GetSwapAnimation()
        {
            // The zero-length interval keeps the sequence non-empty when no multiplier icons are
            // found.
            var intervals = new List<AbstractIntervalAction>
            {
                new EmptyIntervalAction(0)
            };

            // Icon positions are found when the sequence is built, so later changes to the
            // response do not change which icons animate.
            foreach (var iconIndex in _responseProvider.Current.FindIcons(_multiplierIconIds))
            {
                intervals.Add(new FuncIntervalAction(() => { SubstituteIcons(iconIndex); }));

                // The force-stopped entity is fetched now, while the build runs. SubstituteIcons
                // fetches the stopped entity later, when its action runs.
                var entity = _reelEngine.Value.GetForceStopedEntity(iconIndex.Reel, iconIndex.Line);
                var reelBombAction = new FuncIntervalAction(() =>
                {
                    _reelEngine.Value.StartAnimation(entity, "transition");
                });
                
                intervals.Add(reelBombAction);
                intervals.Add(new EmptyIntervalAction(_animationDuration.Value));
            }

            return new SequenceInterval(intervals);
        }

        private void SubstituteIcons(IconIndex iconIndex)
        {
            var entity = _reelEngine.Value.GetStopedEntity(iconIndex.Reel, iconIndex.Line);
            // The lists are parallel. With multiplier ids [40, 41] and substitute ids [50, 51],
            // icon 41 is at index 1 and becomes 50's neighbour 51.
            var index = _multiplierIconIds.IndexOf(iconIndex.DrawableIndex);
            var subIcon = _substituteIconIds[index];
            
            _reelEngine.Value.SubstituteEntity(iconIndex.Reel, iconIndex.Line, iconIndex.DrawableIndex,
                subIcon, true);
            // After the engine substitution, entities carrying the substitute marker are removed.
            // The stopped entity's drawable component is then set to the substitute id directly.
            _reelEngine.Value.EntitiesEngine.RemoveEntitiesByFilter(SubstituteSystem.SubstituteMarker);
            entity.Set(_drawableIndex.Value, subIcon);
        }
    }
}
