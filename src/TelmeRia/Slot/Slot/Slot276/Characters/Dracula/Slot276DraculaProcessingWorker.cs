/*
 * Runs the Dracula feature for a spin. Dracula transforms, bat items appear at random start points
 * and fly to target reel cells. Unless no Dracula items are on the reels, those cells then become
 * wild bat icons. Slot276BatPositionController supplies the point pairs,
 * Slot276StickyBatController creates the items, the movable controller flies them, and
 * Slot276DraculaDataProvider supplies the new icons. Each icon is written both to the reel engine
 * and to the first sub-view of the multi-engine response.
 */
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Shared.Slot.SlotCommon.Slot276;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.Conditions;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot276.Movable;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using Slots.Common.Helpers;
using Slots.Common.Utils;
using Monosyne;

namespace TelmeRia.Slot.Slot.Slot276.Characters.Dracula
{
    public class Slot276DraculaProcessingWorker : IWorker
    {
        private readonly IReelEngine _reelEngine;
        private readonly IFramePulse _framePulse;
        private readonly ISlot276DraculaConfig _draculaConfig;
        private readonly ISlot276FeatureConfig _draculaFeatureConfig;
        private readonly Slot276DraculaDataProvider _draculaDataProvider;
        private readonly IMultiEngineResponseHolder _multiEngineResponseHolder;
        private readonly Slot276StickyBatController _stickyBatController;
        private readonly Slot276BatPositionController _batPositionController;
        private readonly Slot276CharacterProvider _characterProvider;
        private readonly ISlotAreaItemMovableController<Slot276BatItemUiControl> _slotAreaItemMovableController;
        private readonly ICondition _isNoDraculaItemsOnReels;

        public Slot276DraculaProcessingWorker(
            IReelEngine reelEngine,
            IFramePulse framePulse,
            ISlot276DraculaConfig draculaConfig,
            ISlot276FeatureConfig draculaFeatureConfig,
            IConditionProvider conditionProvider,
            Slot276DraculaDataProvider draculaDataProvider,
            IMultiEngineResponseHolder multiEngineResponseHolder,
            Slot276StickyBatController stickyBatController,
            Slot276BatPositionController batPositionController,
            Slot276CharacterProvider characterProvider,
            ISlotAreaItemMovableController<Slot276BatItemUiControl> slotAreaItemMovableController
        )
        {
            _reelEngine = reelEngine;
            _framePulse = framePulse;
            _draculaConfig = draculaConfig;
            _draculaFeatureConfig = draculaFeatureConfig;
            _draculaDataProvider = draculaDataProvider;
            _multiEngineResponseHolder = multiEngineResponseHolder;
            _stickyBatController = stickyBatController;
            _batPositionController = batPositionController;
            _characterProvider = characterProvider;
            _slotAreaItemMovableController = slotAreaItemMovableController;
            // The condition is fetched once by name here and evaluated after the flights in
            // DoWorkAsync.
            _isNoDraculaItemsOnReels = conditionProvider.GetCondition<ICondition>("IsNoDraculaItemsOnReels");
        }

        public async Task DoWorkAsync(CancellationToken token)
        {
            // The pairs are generated once, before the transform, and the same dictionary drives
            // both sticking and flying.
            var targetBySourceBatPositions =
                _batPositionController
                    .GenerateSourceTargetPositions();
            var draculaUiControl =  await _characterProvider.GetCharacterAsync<Slot276DraculaUiControl>(_draculaFeatureConfig.FeatureId, token).WithCancellation(token);
            draculaUiControl.Transform();
            // Bats are placed only after the configured delay, counted on the frame pulse.
            await GameTimer.Wait(_draculaConfig.DelayAfterDraculaTransform, _framePulse, token).WithCancellation(token);
            // Every bat is stuck at its start point, and all of these calls are awaited. Their
            // anim animations are then started without being awaited, so the flights below begin
            // while the bats animate.
            Task.WhenAll(
                (await Task.WhenAll(targetBySourceBatPositions.Keys
                    .Select(p => _stickyBatController.StickAsync(p, token).WithCancellation(token))))
                .Select(item => item.AnimAsync(token)).ToList()
            );

            // All flights run in parallel, each from its key to its value over FlightBatDuration,
            // and the worker waits until every flight has landed.
            await Task.WhenAll(targetBySourceBatPositions.Select(t
                => _slotAreaItemMovableController.MoveAsync(t.Key, t.Value, Interpolate, token,
                    _draculaConfig.FlightBatDuration).WithCancellation(token)).ToList());

            // When the condition holds, the bat items are removed and no reel icon changes.
            if (_isNoDraculaItemsOnReels.IsSatisfied())
            {
                _slotAreaItemMovableController.RemoveItems();
                return;
            }

            await Task.WhenAll(_slotAreaItemMovableController.GetItems().Select(item => item.ShowAsync(token)));
            _draculaDataProvider.GetTargetIconIndexes().ForEach(icon =>
            {
                _reelEngine.SetIconId(icon);
                // Index 0 selects the first sub-view, and the cell gets the same drawable index
                // the reel engine just received.
                _multiEngineResponseHolder.SubViewReels[0][icon.Reel][icon.Line] = icon.DrawableIndex;
            });
            _slotAreaItemMovableController.RemoveItems();
        }

        /// <summary>
        /// The control point takes the start's X and the target's Y. A flight from (0,0) to (10,20)
        /// bends around (0,20), leaving first along the start's vertical line.
        /// </summary>
        private static Vector2D Interpolate(Vector2D vector1, Vector2D vector2, float amount)
            => Vector2D.SquaredBezierInterpolation(vector1, new Vector2D(vector1.X, vector2.Y), vector2, amount);
    }
}
