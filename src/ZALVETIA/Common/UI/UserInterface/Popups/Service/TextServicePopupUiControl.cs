/*
 * A service popup row that shows one line of text. SetCustomWidth scales the row's bounds and the
 * text renderer's size by the same factor, keeping position and height.
 */
using Monosyne;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UI.UserInterface.Popups.Service
{
    [NotUniquePerMoment(15)]
    [SceneResource("Dev/Popups/Service/textContent.object")]
    public class TextServicePopupUiControl : ServicePopupUiControl
    {
        #region Scene nodes 

        protected BitmapTextNode _str3Text;

        #endregion
        
        public TextServicePopupUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        public void SetCustomWidth(float widthFactor)
        {
            var initRect = BoundingRect;
            // Widths are truncated to int after scaling: a width of 300 with factor 0.5 gives 150,
            // and 101 with 0.5 gives 50.
            BoundingRect = new Rectangle(BoundingRect.X, initRect.Y, (int) (initRect.Width * widthFactor), initRect.Height);
    
            var initialTextRendererSize = _str3Text.TextRenderer.Size;
            _str3Text.TextRenderer.Size = new Size((int) (initialTextRendererSize.Width * widthFactor), initialTextRendererSize.Height);
        }

        public void SetText(string text)
        {
            _str3Text.TextLineRenderer.Text = text;
        }

        protected override void InitializeComponents()
        {
            _str3Text = _sceneObject.FindById<BitmapTextNode>("Str3Text");

            base.InitializeComponents();
        }
    }
}
