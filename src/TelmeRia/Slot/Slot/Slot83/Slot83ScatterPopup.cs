/*
 * Scatter popup that posts the chosen button's Id as a state-machine event to the girl node, and
 * then runs the base selection animation.
 */
namespace TelmeRia.Slot.Slot.Slot83 {
  using System.Threading.Tasks;
  using TelmeRia.Shared.Slot.ScatterGameSelector.Popup;
  using Monosyne.Components;
  using Monosyne.Ext;
  using Monosyne.Scene.V3;
  using Monosyne.Scene.V3.Widgets;

  class Slot83ScatterPopup : ScatterGameSelectorPopup {
    private ControlNode _girl;

    public Slot83ScatterPopup(ContainerNode node) : base(node) {
    }

    protected override void InitializeComponents() {
      base.InitializeComponents();
      // The node is looked up once here, so AnimateSelectedButtonAsync relies on
      // InitializeComponents having run first.
      _girl = _sceneObject.BfSearch<ControlNode>("girl");
    }

    protected override Task AnimateSelectedButtonAsync() {
      var activeItem = Buttons[SelectedButtonId];
      _girl.PostStateMachineEvent(activeItem.Id);
      return base.AnimateSelectedButtonAsync();
    }
  }
}
