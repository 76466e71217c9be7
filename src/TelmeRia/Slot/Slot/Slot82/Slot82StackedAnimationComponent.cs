/*
 * Stacked-animation component that supplies the Slot82 animation and addition-animation classes to
 * the base. After initializing, it detaches its OnSlotStop handler from the reels game.
 */
namespace TelmeRia.Slot.Slot.Slot82 {
  using System.Collections.Generic;
  using TelmeRia.Core;
  using TelmeRia.Slot.Components.Stack;
  using Monosyne;
  using Monosyne.Components;
  using Monosyne.Scene.V3;
  using Slots.Common.Machines;

  class Slot82StackedAnimationComponent : StackedAnimationComponent {
    protected override StackedAnimation CreateStackedAnimation(Game game, IResourceFactory resourceFactory, GameComponent placeholder, Size slotSize, Vector2D iconBounds) {
      return new Slot82StackedAnimation(resourceFactory, placeholder as AbstractNode, iconBounds, MachineEnvironment.SlotParams.SceneVersion);
    }

    protected override StackedAdditionAnim CreateStackedAdditionAnimation(ReelEngine reelsEngine, List<int> wilds) {
      return new Slot82StackedAdditionAnim(reelsEngine, wilds);
    }

    public override void Initialize() {
      base.Initialize();
      // Skipped when no reels game is loaded. Removing the handler after base.Initialize undoes
      // any subscription made there, so this component does not react to slot stops by itself.
      if (_loadContext?.ReelsGame == null) {
        return;
      }

      _loadContext.ReelsGame.OnSlotStop -= OnSlotStop;
    }
  }
}
