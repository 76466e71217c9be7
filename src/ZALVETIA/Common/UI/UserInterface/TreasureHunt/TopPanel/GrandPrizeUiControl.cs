/*
 * Layout control for the top panel's grand prize. It adds no behavior beyond its base and only
 * passes InitializeComponents through to it.
 */
using Monosyne.Scene.V3.Layout;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.TreasureHunt.TopPanel
{
  [SceneResource("TreasureHunt/TopPanel/grandPrize.object")]
  public class GrandPrizeUiControl : LayoutElementUiControl
  {
    public GrandPrizeUiControl(BoundsLayoutElementNode rootNode) : base(rootNode)
    {
    }

    protected override void InitializeComponents()
    {
      base.InitializeComponents();
    }
  }
}
