/*
 * Drives a toaster that shows a download size. SetResourcesSize writes the byte count, shortened
 * by ToShortenedBytesString, into the text node. SetVisibility shows or hides the downloading row.
 * InitializeComponents walks down the node tree from the row to the board, the objects container,
 * the size element and finally the text node, finding each inside the one before.
 */
namespace ZALVETIA.Common.UI.UserInterface.DownloadingToaster {
    using Monosyne;
    using Monosyne.Ext;
    using Monosyne.Scene.V3;
    using Monosyne.Scene.V3.Layout;
    using Slots.Common.Scene.Resources;
    using Slots.Common.Screen;

    [SceneResource("Lobby/DownloadingToaster/screen.object")]
    public class RemoteResourceDownloadingToasterUiControl : UiControl {
        protected LinearLayoutGroupNode _downloading;

        protected SpriteLayoutElementNode _boardContent;

        protected BoundsLayoutElementNode _objectsContent;

        protected TextLayoutElementNode _txtSize;

        protected BitmapTextNode _txt;

        #region Constructors

        public RemoteResourceDownloadingToasterUiControl(AbstractNode rootNode) : base(rootNode) {
        }

        #endregion

        public void SetResourcesSize(long size) {
            _txt.TextRenderer.Text = size.ToShortenedBytesString();
        }

        /// <summary>
        /// Inverts the flag because the node exposes Hidden rather than a visible property.
        /// </summary>
        public void SetVisibility(bool isVisible) {
            _downloading.Hidden = !isVisible;
        }

        protected override void InitializeComponents() {
            _downloading = _sceneObject.FindById<LinearLayoutGroupNode>("downloading");

            _boardContent = _downloading.FindById<SpriteLayoutElementNode>("boardContent");

            _objectsContent = _downloading.FindById<BoundsLayoutElementNode>("objectsContent");

            _txtSize = _objectsContent.FindById<TextLayoutElementNode>("txtSize");

            _txt = _txtSize.FindById<BitmapTextNode>("txt");

            base.InitializeComponents();
        }

    }
}
