/*
 * Drives the explosive-icon visuals and sounds for a Slot260ExplosiveIconsModel. It creates icon
 * controls through the factory and registers them with the movement controller at each item's grid
 * point. Their animations run in parallel with an event on a sound node's state machine, through
 * the frame pulse. It also updates countdown text and removes icons. The sound node
 * "explosive_icons_sounds" is looked up lazily on first use, so the slot scene must be loaded by
 * then. SynchronizationProcessAsync compares the client's icon positions with the model and
 * rebuilds every icon when they differ.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Core.Utils;
using Slots.Common.Helpers;
using TelmeRia.Shared;
using TelmeRia.Shared.Presenters.SlotInteractionArea;
using TelmeRia.Slot.Scene;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot260.ExplosiveIcons
{
    public class Slot260ExplosiveIconsController
    {
        private readonly IFramePulse _framePulse;
        private readonly SlotUiControlFactory _factory;
        private readonly Slot260ExplosiveIconMovementController _explosiveIconMovementController;
        private readonly Lazy<ControlNode> _explosiveIconsSound;

        public Slot260ExplosiveIconsController(
            IFramePulse framePulse,
            SlotUiControlFactory factory,
            ISlotSceneProvider sceneProvider,
            Slot260ExplosiveIconMovementController explosiveIconMovementController)
        {
            _factory = factory;
            _framePulse = framePulse;
            _explosiveIconMovementController = explosiveIconMovementController;
            // Deferred so the scene is searched only when a sound is first needed, not when this
            // controller is constructed.
            _explosiveIconsSound = new Lazy<ControlNode>(() => sceneProvider.SlotScene.FindById<ControlNode>("explosive_icons_sounds"));
        }

        public async Task<bool> TurnIconsIntoSmallProcessAsync(Slot260ExplosiveIconsModel model, CancellationToken token)
        {
            // Cancellation is checked before the empty check, so a cancelled token throws even for
            // an empty model.
            token.ThrowIfCancellationRequested();
            if (model.Icons.IsNullOrEmpty())
            {
                return false;
            }

            var actions = new List<AbstractIntervalAction>();

            foreach (var item in model.Icons)
            {
                // Model items with no registered icon are skipped, so only existing icons animate.
                if (_explosiveIconMovementController.IsExists(item.ExplosiveIconIndex.AsPoint()) &&
                    _explosiveIconMovementController.TryGetIcon(item.ExplosiveIconIndex.AsPoint(), out var icon))
                {
                    actions.Add(icon.TurnIntoSmallAnim());
                }
            }

            // The "counter" sound runs inside the same parallel action as the icon animations, and
            // the frame pulse's result is returned.
            actions.Add(_explosiveIconsSound.Value.PostStateMachineEventAndWait("counter"));
            return await _framePulse.StartActionAsync(new ParallelInterval(actions),
                token);
        }

        public async Task AnticipationProcessAsync(Slot260ExplosiveIconsModel model, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            if (model.Icons.IsNullOrEmpty())
            {
                return;
            }

            var actions = new List<AbstractIntervalAction>();

            foreach (var item in model.Icons)
            {
                // Icons are created one after another; each is registered before any animation
                // starts.
                var icon = await _factory.CreateAndInitializeAsync<Slot260ExplosiveIconUiControl>(token)
                    .WithCancellation(token);
                var position = item.ExplosiveIconIndex.AsPoint();
                // Draw order is the row Y coordinate, so icons in the same row share an order.
                icon.DrawOrder = position.Y;
                // The count is shown only for activated icons; the rest get empty text.
                icon.ExplosiveIconText = item.ExplosiveIconInfo.Activated ? item.ExplosiveIconInfo.Count.ToString() : string.Empty;
                // If the point is already occupied, the existing icon stays registered, but the
                // new icon's animation is still added below.
                _explosiveIconMovementController.AddIcon(icon, position);

                actions.Add(icon.AnticipationAnim());
            }

            actions.Add(_explosiveIconsSound.Value.PostStateMachineEventAndWait("anticipation"));
            await _framePulse.StartActionAsync(new ParallelInterval(actions), token);
        }

        /// <summary>
        /// Cancellation is checked per item rather than once at the start.
        /// </summary>
        public async Task<bool> TurnIconsIntoSmallWithoutAnimProcessAsync(Slot260ExplosiveIconsModel model, CancellationToken token)
        {
            if (model.Icons.IsNullOrEmpty())
            {
                return false;
            }
            
            foreach (var item in model.Icons)
            {
                token.ThrowIfCancellationRequested();
                
                // Exploded icons are not recreated.
                if (!item.ExplosiveIconInfo.Exploded)
                {
                    var icon = await _factory.CreateAndInitializeAsync<Slot260ExplosiveIconUiControl>(token)
                        .WithCancellation(token);
                    var position = item.ExplosiveIconIndex.AsPoint();
                    icon.DrawOrder = position.Y;
                    icon.TurnIntoSmallWithoutAnim();
                    icon.ExplosiveIconText = item.ExplosiveIconInfo.Activated ? item.ExplosiveIconInfo.Count.ToString() : string.Empty;
                    _explosiveIconMovementController.AddIcon(icon, position);
                }
            }

            // Only the "static" sound event runs here; the icons themselves are set without
            // animation.
            return await _framePulse.StartActionAsync(_explosiveIconsSound.Value.PostStateMachineEventAndWait("static"), token);
        }

        public async Task ShowIconsForCurrentBetAsync(Slot260ExplosiveIconsModel model, CancellationToken token)
        {
            // There is no empty check here, so an empty model does nothing.
            foreach (var item in model.Icons)
            {
                token.ThrowIfCancellationRequested();

                if (!item.ExplosiveIconInfo.Exploded)
                {
                    var icon = await _factory.CreateAndInitializeAsync<Slot260ExplosiveIconUiControl>(token)
                        .WithCancellation(token);
                    icon.TurnIntoSmallWithoutAnim();
                    var position = item.ExplosiveIconIndex.AsPoint();
                    icon.DrawOrder = position.Y;
                    // ShowAnim is called directly, not added to an action or awaited, so this
                    // method can finish before the animation ends.
                    icon.ShowAnim();
                    icon.ExplosiveIconText = item.ExplosiveIconInfo.Activated ? item.ExplosiveIconInfo.Count.ToString() : string.Empty;
                    _explosiveIconMovementController.AddIcon(icon, position);
                }
            }
        }

        public void RemoveIconsForPreviousBet(Slot260ExplosiveIconsModel model)
        {
            foreach (var item in model.Icons)
            {
                if (!item.ExplosiveIconInfo.Exploded &&
                    _explosiveIconMovementController.TryGetIcon(item.ExplosiveIconIndex.AsPoint(), out var icon))
                {
                    // Only the animation is started; the icon stays registered in the movement
                    // controller.
                    icon.RemoveAnim();
                }
            }
        }

        public Task<bool> CountdownProcess(Slot260ExplosiveIconsModel model, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();

            var actions = new List<AbstractIntervalAction>();

            foreach (var item in model.Icons)
            {
                if (item.ExplosiveIconInfo.Activated &&
                    _explosiveIconMovementController.TryGetIcon(item.ExplosiveIconIndex.AsPoint(), out var icon))
                {
                    // A positive count updates the text. A count of zero or less shows the "label"
                    // overlay instead.
                    if (item.ExplosiveIconInfo.Count > 0)
                    {
                        icon.ExplosiveIconText = item.ExplosiveIconInfo.Count.ToString();
                        // The "event" sound is added once per call, however many icons count down.
                        if (!actions.Any())
                            actions.Add(_explosiveIconsSound.Value.PostStateMachineEventAndWait("event"));
                    }
                    else
                    {
                        icon.OverlayText = "label";
                    }
                }
            }

            // If no icon counts down, an empty parallel action is started.
            return _framePulse.StartActionAsync(new ParallelInterval(actions), token);
        }

        public Task<bool> SynchronizationProcessAsync(Slot260ExplosiveIconsModel model, CancellationToken token)
        {
            if (model.Icons.IsNullOrEmpty())
            {
                // An empty model clears every client icon.
                _explosiveIconMovementController.RemoveIcons();
                return Task.FromResult(false);
            }

            token.ThrowIfCancellationRequested();

            // Positions are compared as sets. For example, client {(1,2)} and server {(1,2),(1,2)}
            // count as in sync, but any position on only one side does not.
            if (IsExplosiveFeatureSynchronized(_explosiveIconMovementController.GetPositions(), model.Icons.Select(i => i.ExplosiveIconIndex.AsPoint()).ToList()))
            {
                return Task.FromResult(false);
            }

            // Any mismatch clears all icons and rebuilds them from the model rather than applying
            // a partial diff.
            _explosiveIconMovementController.RemoveIcons();

            token.ThrowIfCancellationRequested();

            return TurnIconsIntoSmallWithoutAnimProcessAsync(model, token);
        }

        private bool IsExplosiveFeatureSynchronized(IList<Point> clientPositions, IList<Point> serverPositions)
        {
            // Both directions are checked, because Except alone reports only the extra items on
            // one side.
            return clientPositions.Except(serverPositions).IsNullOrEmpty()
                && serverPositions.Except(clientPositions).IsNullOrEmpty();
        }
    }
}
