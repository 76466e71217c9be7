/*
 * Selection popup for the scatter game. WaitItemSelectedAsync returns the index of the first item
 * button pressed. ShowSelectedAnimationAsync writes each item's free-spins multiplier, plays win
 * on the selected button and dims the others. The index travels from the click handler to the
 * caller through the shared _selectedIndex field.
 */
using ZALVETIA.Common.UI.UserInterface.Popups;
using TelmeRia.Shared;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Helpers;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Utils;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ScatterInfo = TelmeRia.Core.ReelNetAPI.ScatterInfo;

namespace TelmeRia.Slot.Slot.Slot277.ScatterGame.Popups
{
  [SlotResource("slot/popups/common_scatter-selector/scene.object")]
  public class Slot277ScatterGameSelectionPopup : PopupV3Layout<Unit>
  {
    private int _selectedIndex;
    private IReadOnlyList<ButtonNode> _buttons;
    private IReadOnlyList<BitmapTextNode> _buttonsMultipliers;
    private AbstractNode _popupTypesHolder;

    public Slot277ScatterGameSelectionPopup(ContainerNode node) : base(node) { }

    public virtual void Initialize(Slot277ScatterGamePopupDto popupDto)
    {
      _popupTypesHolder.PostStateMachineEvent(popupDto.FreeSpinType.ScatterPopupState);
    }

    public async Task ShowSelectedAnimationAsync(TelmeRia.Slot.ScatterGameSelector.GameSelected gameSelected, System.Threading.CancellationToken token)
    {
      // Multiplier texts are filled by position, so ScatterInfos[i] goes to the i-th button; for
      // example, a multiplier of 3 shows as 3X.
      for (int i = 0; i < gameSelected.ScatterInfos.Count; i++)
      {
        ScatterInfo scatterInfo = gameSelected.ScatterInfos[i];
        _buttonsMultipliers[i].TextRenderer.Text = $"{scatterInfo.FreeSpinsMultiplier}X";
      }
      // The selected button plays win first, and only after it finishes do the others dim
      // together.
      await _buttons[gameSelected.SelectedIndex].PostStateMachineEventAsync("win", token);

      await Task.WhenAll(_buttons
        .Where((b,i) => i != gameSelected.SelectedIndex)
        .Select(b => b.PostStateMachineEventAsync("dimmed", token)))
        .WithCancellation(token);
    }

    public async Task<int> WaitItemSelectedAsync()
    {
      // Select passes each button with its position, so pressing the third button records 2; the
      // first press ends the wait.
      await Task.WhenAny(_buttons
        .Select(WaitButtonPressedAsync))
        .WithCancellation(_cancelationToken);

      // After the first press, every button is disabled so later clicks cannot change the recorded
      // index.
      _buttons.ForEach(b => b.Disabled = true);

      return _selectedIndex;
    }

    private async Task WaitButtonPressedAsync(ButtonNode button, int buttonIndex)
    {
      await TaskHelpers.FromEvent(e => button.Clicked += e, e => button.Clicked -= e, _cancelationToken);
      _selectedIndex = buttonIndex;
    }

    protected override void InitializeComponents()
    {
      base.InitializeComponents();
      _buttons = _sceneObject.FindAllByPattern<ButtonNode>("item{0}");
      _buttonsMultipliers = _buttons.Select(b => b.FindById<BitmapTextNode>("multiplier")).ToList();
      _popupTypesHolder = this.FindById<AbstractNode>("popup_types");
    }
  }
}
