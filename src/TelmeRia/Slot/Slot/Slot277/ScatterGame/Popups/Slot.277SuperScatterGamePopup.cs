/*
 * Extends the intro popup with a super free-spins summary. After the base class posts the popup
 * state, two text nodes show the super type's free-spins and boxes-spins counts. A state node then
 * receives the super type's wilds state event. Initialize relies on the nodes looked up by id in
 * InitializeComponents, which runs the base lookups first.
 */
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources.Slot;
using Monosyne.Ext;

namespace TelmeRia.Slot.Slot.Slot277.ScatterGame.Popups
{
  [SlotResource("slot/popups/scatter/scene.object")]
  public class Slot277SuperScatterGamePopup : Slot277ScatterGamePopup
  {
    private BitmapTextNode _boxesHolder1;
    private BitmapTextNode _boxesHolder2;
    private AbstractNode _wildsCounterStatesHolder;

    public Slot277SuperScatterGamePopup(ContainerNode node) : base(node) { }

    public override void Initialize(Slot277ScatterGamePopupDto popupDto)
    {
      base.Initialize(popupDto);

      _boxesHolder1.TextRenderer.Text = popupDto.SuperFreeSpinType.FreeSpinsCount.ToString();
      _boxesHolder2.TextRenderer.Text = popupDto.SuperFreeSpinType.BoxesSpinsCount.ToString();
      _wildsCounterStatesHolder.PostStateMachineEvent(popupDto.SuperFreeSpinType.WildsSpinsState);
	}

    protected override void InitializeComponents()
    {
      base.InitializeComponents();
      _boxesHolder1 = this.FindById<BitmapTextNode>("boxes_1");
      _boxesHolder2 = this.FindById<BitmapTextNode>("boxes_2");
      _wildsCounterStatesHolder = this.FindById<AbstractNode>("wilds_add_states");
    }
  }
}
