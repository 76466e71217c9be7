/*
 * Keeps UI items keyed by their grid position inside one scene container, and places, animates and
 * removes them. Adding registers an item in the dictionary and attaches it to the container, which
 * is looked up by id on first use. MoveAsync only tweens an existing item through the frame pulse,
 * and removal detaches and disposes it. The scene must therefore hold the container before the
 * first add or remove.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Slot.Scene;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Screen;
using Slots.Common.Utils.AnimatePropertyActions;
using static Monosyne.Ext.ActionHelpers;

namespace TelmeRia.Slot.Slot.Slot276.Movable
{
    public class SlotAreaItemMovableController<TItem> : ISlotAreaItemMovableController<TItem>, IDisposable
        where TItem : UiControl
    {
        /// <summary>
        /// The lookup runs on the first AddItem or RemoveItem, not in the constructor, so the
        /// controller can be built before the scene exists.
        /// </summary>
        private readonly Lazy<ContainerNode> _container;

        private readonly IFramePulse _framePulse;

        protected readonly IDictionary<Vector2D, TItem> Items = new Dictionary<Vector2D, TItem>();

        public IList<Vector2D> ExistingPositions => Items.Keys.ToList();

        public SlotAreaItemMovableController(IFramePulse framePulse,
            ISlotSceneProvider slotSceneProvider, string containerName = "fs_slot_anim")
        {
            _framePulse = framePulse;

            _container = new Lazy<ContainerNode>(() =>
                slotSceneProvider.SlotScene.FindById<ContainerNode>(containerName));
        }


        public void AddItem(TItem icon, Vector2D position)
        {
            // A position holds at most one item, so adding twice at the same key throws instead of
            // replacing.
            if (IsExists(position)) throw new InvalidOperationException();

            Items.Add(position, icon);
            SetIconToPosition(icon, position);
        }

        public void TryGetItem(Vector2D position, out TItem item)
        {
            // When the position is empty, item comes back as default, which is null for reference
            // types.
            Items.TryGetValue(position, out item);
        }

        public List<TItem> GetItems()
        {
            return Items.Values.ToList();
        }

        public bool IsExists(Vector2D position)
        {
            return Items.ContainsKey(position);
        }

        public virtual Task MoveAsync(Vector2D source, Vector2D target,
            Func<Vector2D, Vector2D, float, Vector2D> interpolateFunction, CancellationToken token, int duration = 1000)
        {
            // Cancellation is checked before the lookup, so a cancelled token throws even when
            // source is empty.
            token.ThrowIfCancellationRequested();
            TryGetItem(source, out var item);
            if (item == null)
                throw new InvalidOperationException();

            // The item moves on screen only; it stays registered under source, and the dictionary
            // is not rekeyed to target.
            InterpolateIntervalAction<Vector2D> move =
                new MoveToPositionActionV3(item, target, duration).WithInterpolateFunction(interpolateFunction);

            return _framePulse.StartActionAsync(move, token);
        }

        public void RemoveItem(Vector2D position)
        {
            // An empty position is ignored, so removing twice is harmless.
            if (!Items.TryGetValue(position, out var item)) return;
            Items.Remove(position);
            _container.Value.RemoveChild(item, ComponentRemoveMode.Dispose);
        }

        public void RemoveItems()
        {
            // The keys are copied first because RemoveItem changes the dictionary during the loop.
            foreach (var position in Items.Keys.ToList()) RemoveItem(position);
        }

        public void Dispose()
        {
            RemoveItems();
        }

        private void SetIconToPosition(AbstractNode icon, Vector2D position)
        {
            _container.Value.AddChild(icon);
            // The position is set after attaching, so it is relative to the container.
            icon.TransformModel.Position = position;
        }
    }
}
