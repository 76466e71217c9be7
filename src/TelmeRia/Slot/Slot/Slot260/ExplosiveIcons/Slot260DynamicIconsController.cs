/*
 * Plays the animation sequence that turns explosive icons into wilds after a spin, then writes the
 * resulting wild icon ids into the reel engine. The public entry points first shrink the newly
 * arrived icons and grow the dynamic ones. In the regular path they then run wild animations
 * staggered by chain depth, remove the icon controls and set reel icon ids. In the free spin path
 * they instead run the wild animations alongside a devil animation. The icon controls come from
 * the shared movement controller, the wild ordering comes from the chain finder, and every
 * animation is run through the frame pulse so the caller's token can cancel it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.SlotCommon.Slot260;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot260.FreeSpinAnimation;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.API.Model.Machine;
using Slots.Common.API.Model.Machine.Features.ExplosiveIconsFeature;

namespace TelmeRia.Slot.Slot.Slot260.ExplosiveIcons
{
    public class Slot260DynamicIconsController
    {
        private readonly IFramePulse _framePulse;
        private readonly IReelEngine _reelEngine;
        private readonly ISlot260RegularConfig _regularConfig;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly ISlot260ExplosiveIconsConfig _explosiveIconsConfig;
        private readonly Slot260ExplosionChainFinder _slot260ExplosionChainFinder;
        private readonly Slot260FreeSpinAnimationController _freeSpinAnimationController;
        private readonly Slot260ExplosiveIconMovementController _explosiveIconMovementController;
        /// <summary>
        /// Resolved on first use, so the scene only has to contain the sound node by the time an
        /// animation is built, not when this controller is constructed.
        /// </summary>
        private readonly Lazy<ControlNode> _explosiveIconsSound;

        public Slot260DynamicIconsController(
            IFramePulse framePulse,
            IReelEngine reelEngine,
            ISlotSceneProvider sceneProvider,
            ISlot260RegularConfig regularConfig,
            IResponseProvider<SpinResponse> responseProvider,
            Slot260ExplosionChainFinder slot260ExplosionChainFinder,
            Slot260FreeSpinAnimationController freeSpinAnimationController,
            ISlot260ExplosiveIconsConfig explosiveIconsExplosiveIconsConfig,
            Slot260ExplosiveIconMovementController explosiveIconMovementController)
        {
            _framePulse = framePulse;
            _reelEngine = reelEngine;
            _regularConfig = regularConfig;
            _responseProvider = responseProvider;
            _slot260ExplosionChainFinder = slot260ExplosionChainFinder;
            _freeSpinAnimationController = freeSpinAnimationController;
            _explosiveIconsConfig = explosiveIconsExplosiveIconsConfig;
            _explosiveIconMovementController = explosiveIconMovementController;
            _explosiveIconsSound = new Lazy<ControlNode>(() =>
            {
                return sceneProvider.SlotScene.FindById<ControlNode>("explosive_icons_sounds");
            });
        }

        /// <summary>
        /// Builds a model with one item per dynamic icon. Each position is turned into a reel/line
        /// index using the reel count and the special exploding id, and each item gets a fresh
        /// ExplosiveIconInfo with no state copied from the icon.
        /// </summary>
        public Slot260ExplosiveIconsModel ConvertToExplosiveIconsModel(IList<DynamicIcon> dynamicIcons)
        {
            return new Slot260ExplosiveIconsModel(dynamicIcons.Select(dynamicIcon =>
                    new Slot260ExplosiveIconsItemModel(
                        dynamicIcon.position.GetIndex(_regularConfig.ReelCount, _explosiveIconsConfig.SpecialExplodingId),
                        new ExplosiveIconInfo()))
                .ToList());
        }

        /// <summary>
        /// Reads the dynamic icons from the current spin response rather than from a model. It
        /// removes the UI control at each of their indices from the movement controller, so the
        /// response must still be the one these icons were animated for.
        /// </summary>
        public void DeleteStickyWildsIcons()
        {
            foreach (var dynamicIcon in _responseProvider.Current.GetDynamicIcons())
            {
                _explosiveIconMovementController
                    .RemoveIcon(dynamicIcon.position
                        .GetIndex(_regularConfig.ReelCount, _explosiveIconsConfig.SpecialExplodingId).AsPoint());
            }
        }

        /// <summary>
        /// The order matters: shrink and grow first, then the depth-staggered wild animations, and
        /// only after they finish remove the icon controls and put wild ids on the reels.
        /// Cancellation is checked before removal, so a cancelled wild animation leaves the
        /// controls and reel ids untouched.
        /// </summary>
        public async Task DynamicIconsProcessAsync(Slot260ExplosiveIconsModel dynamicIconModel,
            Slot260ExplosiveIconsModel oldExplosiveIconsModel, Slot260ExplosiveIconsModel newExplosiveIconsModel,
            CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            await TurnIntoSmallAndIntoBigIconsAsync(newExplosiveIconsModel, dynamicIconModel, token);
            await TurnIntoWildsAsync(dynamicIconModel, oldExplosiveIconsModel, token);
            token.ThrowIfCancellationRequested();
            DeleteStickyWildsIcons();
            SetWildsToViewReels(dynamicIconModel, token);
        }

        /// <summary>
        /// There is no depth staggering here: every dynamic icon turns wild at once. The wild
        /// animations and the "wild" sound start DeltaTimeBetweenDevilAndWildAnim after the devil
        /// animation, while the devil animation keeps running in parallel. Icon controls and reel
        /// ids are not changed in this path.
        /// </summary>
        public async Task DynamicIconsProcessFreeSpinAsync(
            Slot260ExplosiveIconsModel dynamicIconModel,
            Slot260ExplosiveIconsModel newExplosiveIconsModel, CancellationToken token)
        {
            await TurnIntoSmallAndIntoBigIconsAsync(newExplosiveIconsModel, dynamicIconModel, token);

            var devilAnimation = _freeSpinAnimationController.GetFreeSpinDevilAnimation();
            var wildAnimations = TurnIntoWildActionsFreeSpinAsync(dynamicIconModel);

            wildAnimations.Add(_explosiveIconsSound.Value.PostStateMachineEventAndWait("wild"));

            // The whole chain ends when the longer branch ends: either the devil animation, or the
            // delay plus the slowest wild animation or sound.
            var animationChain = new ParallelInterval
            (
                devilAnimation,
                new SequenceIntervalEx
                (
                    new EmptyIntervalAction(_explosiveIconsConfig.DeltaTimeBetweenDevilAndWildAnim),
                    new ParallelInterval(wildAnimations)
                )
            );

            await _framePulse.StartActionAsync(animationChain, token);
        }

        private async Task TurnIntoSmallAndIntoBigIconsAsync(
            Slot260ExplosiveIconsModel newExplosiveIconsModel, Slot260ExplosiveIconsModel dynamicIconModel, CancellationToken token)
        {
            // The shrink step, with its "counter" sound, is skipped when there are no new icons.
            // The grow step always runs, so its "revert" sound is posted even when the dynamic
            // model is empty.
            if (!newExplosiveIconsModel.Icons.IsNullOrEmpty())
            {
                await TurnIntoSmallIconsAsync(newExplosiveIconsModel, token);
            }

            await TurnIntoBigIconsAsync(dynamicIconModel, token);
        }

        private Task TurnIntoSmallIconsAsync(Slot260ExplosiveIconsModel newExplosiveIconsModel, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            var icons = new List<AbstractIntervalAction>();
            // Icons with no control at their index in the movement controller are silently skipped
            // rather than failing the animation.
            foreach (var explosiveIcon in newExplosiveIconsModel.Icons)
            {
                if (_explosiveIconMovementController.TryGetIcon(explosiveIcon.ExplosiveIconIndex.AsPoint(),
                        out var icon))
                {
                    icons.Add(icon.TurnIntoSmallAnim());
                }
            }

            icons.Add(_explosiveIconsSound.Value.PostStateMachineEventAndWait("counter"));
            return _framePulse.StartActionAsync(new ParallelInterval(icons), token);
        }

        private Task TurnIntoBigIconsAsync(Slot260ExplosiveIconsModel dynamicIconModel, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            var icons = new List<AbstractIntervalAction>();
            foreach (var dynamicIcon in dynamicIconModel.Icons)
            {
                if (_explosiveIconMovementController.TryGetIcon(dynamicIcon.ExplosiveIconIndex.AsPoint(),
                        out var icon))
                {
                    icons.Add(icon.TurnIntoBigAnim());
                }
            }

            // The sound wait is part of the same parallel group, so the returned task also waits
            // for the sound event to finish.
            icons.Add(_explosiveIconsSound.Value.PostStateMachineEventAndWait("revert"));

            return _framePulse.StartActionAsync(new ParallelInterval(icons), token);
        }

        private Task TurnIntoWildsAsync(Slot260ExplosiveIconsModel dynamicIconModel,
            Slot260ExplosiveIconsModel oldExplosiveIconsModel, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            var icons = new List<AbstractIntervalAction>();
            // Keys are chain depths and values are the controls at that depth. The finder always
            // supplies a depth 0 entry, so at least one group, and one "wild" sound, is produced.
            var chain = _slot260ExplosionChainFinder.GetIconsByDepth(dynamicIconModel, oldExplosiveIconsModel);

            foreach (var icon in chain)
            {
                var turnIntoWildActions =
                    icon.Value.Select(i => i.TurnIntoWildAnim())
                        .ToList();

                turnIntoWildActions.Add(_explosiveIconsSound.Value.PostStateMachineEventAndWait("wild"));

                // Each depth waits DeltaTimeWildAnim times its depth before starting. For example,
                // with a delta of 0.2 and depths 0, 1 and 2, the groups start at 0, 0.2 and 0.4,
                // and each group posts its own "wild" sound.
                icons.Add(new SequenceInterval
                (
                    new EmptyIntervalAction(_explosiveIconsConfig.DeltaTimeWildAnim * icon.Key),
                    new ParallelInterval(turnIntoWildActions)
                ));
            }

            return _framePulse.StartActionAsync(new ParallelInterval(icons), token);
        }

        private List<AbstractIntervalAction> TurnIntoWildActionsFreeSpinAsync(Slot260ExplosiveIconsModel dynamicIconModel)
        {
            var icons = new List<AbstractIntervalAction>();
            foreach (var dynamicIcon in dynamicIconModel.Icons)
            {
                if (_explosiveIconMovementController.TryGetIcon(dynamicIcon.ExplosiveIconIndex.AsPoint(),
                        out var icon))
                {
                    icons.Add(icon.TurnIntoWildAnim());
                }
            }

            return icons;
        }

        /// <summary>
        /// Runs after the icon controls are removed, so the reels underneath now show the wild ids.
        /// </summary>
        private void SetWildsToViewReels(Slot260ExplosiveIconsModel dynamicIconModel, CancellationToken token)
        {
            foreach (var dynamicIcon in dynamicIconModel.Icons)
            {
                // A cell that currently holds a scatter gets a combined id: ScatteAnimWildId when
                // the response is flagged IsScatter, otherwise WildAnimScatterId. Any other cell
                // gets the plain WildId. ViewReels is indexed by reel first, then line.
                var iconIdForViewReels =
                    _responseProvider.Current.ViewReels[dynamicIcon.ExplosiveIconIndex.Reel][
                            dynamicIcon.ExplosiveIconIndex.Line] == _regularConfig.ScatterId
                        ? (_responseProvider.Current.IsScatter
                            ? _regularConfig.ScatteAnimWildId
                            : _regularConfig.WildAnimScatterId)
                        : _regularConfig.WildId;
                // Checked per icon, so a cancellation partway through leaves earlier cells already
                // updated and later ones unchanged.
                token.ThrowIfCancellationRequested();
                _reelEngine.SetIconId(dynamicIcon.ExplosiveIconIndex.Reel, dynamicIcon.ExplosiveIconIndex.Line,
                    iconIdForViewReels);
            }
        }
    }
}
