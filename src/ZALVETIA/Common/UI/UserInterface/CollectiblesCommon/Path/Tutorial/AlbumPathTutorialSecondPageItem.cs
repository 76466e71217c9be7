/*
 * The tutorial page that the factory creates for index 1, showing a step count on a fake go
 * button.
 */
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.Path.Tutorial
{
    [DynamicSceneResource("{CalroVio}/PathTutorial/page1.object")]
    public class AlbumPathTutorialSecondPageItem : AlbumPathTutorialPageItem
    {
        protected ControlNode _fakeButton;

        protected BitmapTextNode _goValue;

        /// <summary>
        /// Write-only; it needs InitializeComponents to have found _goValue, which is why the
        /// factory sets it only after CreateAndInitialize.
        /// </summary>
        public int AvailableSteps { set => _goValue.TextRenderer.Number = value; }

        public AlbumPathTutorialSecondPageItem(ContainerNode root) : base(root)
        {
        }

        protected override void InitializeComponents()
        {
            // goValue is searched inside fakeButton, so the fake button must be found first.
            _fakeButton = _sceneObject.FindById<ControlNode>("fakeButton");

            _goValue = _fakeButton.FindById<BitmapTextNode>("goValue");
            
            base.InitializeComponents();
        }
    }
}
