/*
 * Binds the top panel control to its scene resource and passes the root node to the UiControl base
 * constructor.
 */
namespace ZALVETIA.Common.UI.UserInterface.MiniLantavexShow
{
  using Monosyne;
  using Monosyne.Scene.V3;
  using Monosyne.Scene.V3.Layout;
  using Monosyne.Scene.V3.Widgets;
  using Slots.Common;
  using Slots.Common.Screen;
  using Slots.Common.Scene.Resources;

  [SceneResource(SceneResourcePath, SceneAspect.Default)]
  public partial class MiniCalroVioTopPanelUiControl : UiControl
  {
      /// <summary>
      /// Path read by the SceneResource attribute, together with the default aspect.
      /// </summary>
      private const string SceneResourcePath = "CalroVioMini/TopPanel/topPanel.object";
      public MiniCalroVioTopPanelUiControl(AbstractNode rootNode) : base(rootNode)
      {
      }
  }
}
