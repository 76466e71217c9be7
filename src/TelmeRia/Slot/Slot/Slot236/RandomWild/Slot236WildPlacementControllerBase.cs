/*
 * Shared base for the wild placement controllers. PlaceAsync forwards to the subclass's
 * PlaceAsyncInternal. Subclasses add animated nodes to the lazily found "slot_root" container and
 * may record them in PlacedWilds, which Clear detaches and then empties.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.BaseGame;
using TelmeRia.Slot.Scene;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot236.RandomWild
{
    public abstract class Slot236WildPlacementControllerBase : ISlot236RandomWildPlacementController
    {
        protected readonly ISlotSceneProvider SceneProvider;
        protected Lazy<ContainerNode> WildsContainer;
        protected readonly IList<AbstractNode> PlacedWilds = new List<AbstractNode>();
        protected Slot236WildPlacementControllerBase(ISlotSceneProvider sceneProvider)
        {
            SceneProvider = sceneProvider;
            WildsContainer = new Lazy<ContainerNode>(() => SceneProvider.SlotScene.FindById<ContainerNode>("slot_root"));
        }
        public Task PlaceAsync(IList<IconIndex> wildIndexes, CancellationToken token)
        {
            return PlaceAsyncInternal(wildIndexes, token);
        }
        protected abstract Task PlaceAsyncInternal(IList<IconIndex> wildIndexes, CancellationToken token);

        public void Clear()
        {
            // Clear removes only the nodes recorded in PlacedWilds. Afterwards the list is empty,
            // so a repeated call does nothing.
            foreach (var wild in PlacedWilds)
            {
                WildsContainer.Value.RemoveChild(wild);
            }
            PlacedWilds.Clear();
        }
    }
}
