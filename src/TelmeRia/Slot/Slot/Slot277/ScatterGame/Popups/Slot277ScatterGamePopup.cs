/*
 * Base intro popup for the Slot 277 scatter game. Initialize posts the DTO's scatter-popup state
 * to the popup_types state machine. WaitStartButtonPress gives callers a task to await the start
 * button.
 */
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Helpers;
using Slots.Common.Scene.Resources.Slot;
using System.Threading.Tasks;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene;

namespace TelmeRia.Slot.Slot.Slot277.ScatterGame.Popups
{
  [SlotResource("slot/popups/common_scatter/scene.object")]
  public class Slot277ScatterGamePopup : PopupV3Layout<Unit>
  {
    private ButtonNode _startButton;
    private AbstractNode _popupTypesHolder;

    public Slot277ScatterGamePopup(ContainerNode node) : base(node) { }

    public virtual void Initialize(Slot277ScatterGamePopupDto popupDto)
    {
      _popupTypesHolder.PostStateMachineEvent(popupDto.FreeSpinType.ScatterPopupState);
    }

    public Task WaitStartButtonPress()
    {
      // The task completes on the button's Clicked event. The add and remove lambdas let the
      // helper attach and detach its handler, and the popup's cancellation token is passed along
      // for the wait.
      return TaskHelpers.FromEvent(e => _startButton.Clicked += e, e => _startButton.Clicked -= e, _cancelationToken);
    }

    protected override void InitializeComponents()
    {
      base.InitializeComponents();
      _startButton = _sceneObject.FindById<ButtonNode>("item0");
      _popupTypesHolder = this.FindById<AbstractNode>("popup_types");
	}
  }
}
