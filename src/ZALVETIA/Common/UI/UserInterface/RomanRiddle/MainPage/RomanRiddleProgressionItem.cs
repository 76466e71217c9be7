/*
 * A scene control for one progression item, whose resource path is built by filling an index into
 * the dynamic template; it adds no behaviour beyond the base control's initialization.
 */
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.RomanRiddle.MainPage
{
  [NotUniquePerMoment(12)]
  [DynamicSceneResource("{RomanRiddle}/Album/progressionItem{0}.object")]
  public class RomanRiddleProgressionItem : UiControl
  {
    public RomanRiddleProgressionItem(AbstractNode rootNode) : base(rootNode)
    {
    }

    protected override void InitializeComponents()
    {
      base.InitializeComponents();
    }
  }
}
