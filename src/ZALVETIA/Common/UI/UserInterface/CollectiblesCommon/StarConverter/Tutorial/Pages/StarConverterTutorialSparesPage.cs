/*
 * Tutorial page that writes a spares count into its "starConverterTxt" text node, with the count
 * formatted before display.
 */
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.StarConverter.Tutorial.Pages
{
    [DynamicSceneResource("{LantavexJourney}/StarConverterTutorial/page{2}.object", SceneAspect.None)]
    public class StarConverterTutorialSparesPage : StarConverterTutorialPage
    {
        protected BitmapTextNode _starConverterTxt;

        public StarConverterTutorialSparesPage(ContainerNode root) : base(root)
        {
        }

        /// <summary>
        /// Text is replaced on each call, so only the last count set stays visible.
        /// </summary>
        public void SetSpares(int sparesCount)
        {
            _starConverterTxt.TextRenderer.Text = sparesCount.ToCommaSeparatedString();
        }

        protected override void InitializeComponents()
        {
            // Looked up from the scene root and assigned before the base initialization runs.
            _starConverterTxt = _sceneObject.FindById<BitmapTextNode>("starConverterTxt");
            base.InitializeComponents();
        }
    }
}
