/*
 * Super variant of the selection popup that also fills two counter groups from the DTO's super
 * free-spins type: five wins texts and three spins texts. Both groups are written from the same
 * values. wins_1 and spins_1 both show FreeSpinsCount, wins_2 and spins_2 show counter 1, and
 * wins_3 and spins_3 show counter 2. wins_4 and wins_5 add counters 3 and 4.
 */
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources.Slot;

namespace TelmeRia.Slot.Slot.Slot277.ScatterGame.Popups
{
  [SlotResource("slot/popups/scatter-selector/scene.object")]
  public class Slot277SuperScatterGameSelectionPopup : Slot277ScatterGameSelectionPopup
  {
    private BitmapTextNode _spinsHolder1;
    private BitmapTextNode _spinsHolder2;
    private BitmapTextNode _spinsHolder3;
    private BitmapTextNode _winsHolder1;
    private BitmapTextNode _winsHolder2;
    private BitmapTextNode _winsHolder3;
    private BitmapTextNode _winsHolder4;
    private BitmapTextNode _winsHolder5;

    public Slot277SuperScatterGameSelectionPopup(ContainerNode node) : base(node) { }

    public override void Initialize(Slot277ScatterGamePopupDto popupDto)
    {
      // Base initialization runs first, so the popup type state is posted before the counters are
      // written.
      base.Initialize(popupDto);
      UpdateForWinsFreeSpins(popupDto);
      UpdateForSpinsFreeSpins(popupDto);
    }

    private void UpdateForWinsFreeSpins(Slot277ScatterGamePopupDto popupDto)
    {
      // Example: with 10 free spins and counters 2, 3, 5 and 10, the wins texts read 10, 2, 3, 5,
      // 10 and the spins texts read 10, 2, 3.
      _winsHolder1.TextRenderer.Text = popupDto.SuperFreeSpinType.FreeSpinsCount.ToString();
      _winsHolder2.TextRenderer.Text = popupDto.SuperFreeSpinType.FreeSpinMultiplierCounter1.ToString();
      _winsHolder3.TextRenderer.Text = popupDto.SuperFreeSpinType.FreeSpinMultiplierCounter2.ToString();
      _winsHolder4.TextRenderer.Text = popupDto.SuperFreeSpinType.FreeSpinMultiplierCounter3.ToString();
      _winsHolder5.TextRenderer.Text = popupDto.SuperFreeSpinType.FreeSpinMultiplierCounter4.ToString();
    }

    private void UpdateForSpinsFreeSpins(Slot277ScatterGamePopupDto popupDto)
    {
      _spinsHolder1.TextRenderer.Text = popupDto.SuperFreeSpinType.FreeSpinsCount.ToString();
      _spinsHolder2.TextRenderer.Text = popupDto.SuperFreeSpinType.FreeSpinMultiplierCounter1.ToString();
      _spinsHolder3.TextRenderer.Text = popupDto.SuperFreeSpinType.FreeSpinMultiplierCounter2.ToString();
    }

    protected override void InitializeComponents()
    {
      base.InitializeComponents();
      _spinsHolder1 = this.FindById<BitmapTextNode>("spins_1");
      _spinsHolder2 = this.FindById<BitmapTextNode>("spins_2");
      _spinsHolder3 = this.FindById<BitmapTextNode>("spins_3");
      _winsHolder1 = this.FindById<BitmapTextNode>("wins_1");
      _winsHolder2 = this.FindById<BitmapTextNode>("wins_2");
      _winsHolder3 = this.FindById<BitmapTextNode>("wins_3");
      _winsHolder4 = this.FindById<BitmapTextNode>("wins_4");
      _winsHolder5 = this.FindById<BitmapTextNode>("wins_5");
    }
  }
}
