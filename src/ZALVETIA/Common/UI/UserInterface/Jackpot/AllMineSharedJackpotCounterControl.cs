/*
 * Shows a shared-room jackpot counter in the lobby. It is built from the scene resource named in
 * the attribute, and a single text node displays one pool value.
 */
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UI.UserInterface.Jackpot
{
  [SceneResource("SharedRoomJackpot/AllMine/jackpot.object", default(SceneAspect))]
  public class AllMineSharedJackpotCounterControl : Slots.Common.Screen.UiControl, IJackpotLobbyCounterControl
  {
    protected BitmapTextNode _megaJackpotValue;

    public AbstractNode SceneNode => this;

    public AllMineSharedJackpotCounterControl(ContainerNode rootNode) : base(rootNode)
    {
    }

    public void SetMinorPrizePool(double value)
    {
      // Only the minor pool value reaches the screen, formatted with comma separators. The node is
      // looked up in InitializeComponents, so calling this before then dereferences a null field.
      _megaJackpotValue.TextRenderer.Text = value.ToCommaSeparatedString();
    }

    public void SetMajorPrizePool(double value)
    {
    }

    public void SetGrandPrizePool(double value)
    {
    }

    public void SetSuperPrizePool(double value)
    {
    }

    public void SetUltimatePrizePool(double value)
    {
    }

    protected override void InitializeComponents()
    {
      _megaJackpotValue = _sceneObject.FindById<BitmapTextNode>("megaJackpotValue");

      base.InitializeComponents();
    }
  }
}
