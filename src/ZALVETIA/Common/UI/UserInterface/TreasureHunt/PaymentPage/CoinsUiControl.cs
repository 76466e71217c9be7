/*
 * Text layout control that shows a coin amount by writing a formatted number into its CoinsText
 * bitmap text node.
 */
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.TreasureHunt.PaymentPage
{
  [NotUniquePerMoment(3)]
  [SceneResource("TreasureHunt/3PP/coinsText.object")]
  public class CoinsUiControl : TextLayoutElementUiControl
  {
    protected BitmapTextNode _coinsText;

    public CoinsUiControl(TextLayoutElementNode rootNode) : base(rootNode)
    {
    }

    /// <summary>
    /// Formats with ToCommaSeparatedString. InitializeComponents must have run first, because
    /// _coinsText is null until then.
    /// </summary>
    public void SetAmount(long amount)
    {
      this._coinsText.TextRenderer.Text = amount.ToCommaSeparatedString();
    }

    protected override void InitializeComponents()
    {
      this._coinsText = this._sceneObject.FindById<BitmapTextNode>("CoinsText");
      base.InitializeComponents();
    }
  }
}
