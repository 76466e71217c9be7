/*
 * Adds random-wild placement to the Slot236 free-spin animation flow. After the base stop
 * animation ends, the response's dynamic icon indexes go to the placement controller. Before the
 * next spin animation starts, the controller clears what it placed, so placed wilds last for one
 * free spin. Placement runs under the current stage's cancellation token and ends with that stage.
 */
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Platform;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot236.RandomWild;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.StagesBase;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot236.Animations
{
    internal class Slot236FreeSpinAnimationComponent : FreeSpinAnimationComponent
    {
        private readonly ISlot236RandomWildPlacementController _placementController;
        private readonly ISpinStopFooter _footer;
        private readonly IStageHolder _stageHolder;

        public Slot236FreeSpinAnimationComponent(ISlot236RandomWildPlacementController placementController, ISpinStopFooter footer, IStageHolder stageHolder)
        {
            _placementController = placementController;
            _footer = footer;
            _stageHolder = stageHolder;
        }

        /// <summary>
        /// Once the reels stop, the wilds the response places fly in from the wilds counter.
        /// </summary>
        protected override AbstractIntervalAction MakeRequestToStopFreeSpinsAnimation(SpinResponse current, SpinResponse previous)
        {
            // The lambda defers creating the placement task until the sequence reaches it, so
            // wilds only fly in after the base stop animation has finished.
            return new SequenceInterval(base.MakeRequestToStopFreeSpinsAnimation(current, previous),
                new LazyTaskAction(() => PlaceWildsAsync(current)));
        }

        /// <summary>
        /// The wilds placed on the last free spin are taken off as the next one starts.
        /// </summary>
        protected override AbstractIntervalAction CreateStartSpinAnimation(ISpinConfig spinConfig)
        {
            // Clear runs first in the sequence, so placed wilds are gone before the reels start
            // moving.
            return new SequenceInterval(new FuncIntervalAction(_placementController.Clear, true),
                base.CreateStartSpinAnimation(spinConfig));
        }

        private Task PlaceWildsAsync(SpinResponse response)
        {
            var wilds = response.GetDynamicIconIndexes();
            // With no dynamic icons there is nothing to place, and the completed task lets the
            // sequence finish at once.
            if (wilds.Count == 0)
                return Task.CompletedTask;
            return _placementController.PlaceAsync(wilds, _stageHolder.CurrentStage.StageCancellationToken);
        }
    }
}
