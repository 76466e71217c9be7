/*
 * Tutorial page that shows a reward amount in its "rewardTxt" text node, using its own scene
 * resource in place of the one on the base page.
 */
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.StarConverter.Tutorial.Pages
{
    [DynamicSceneResource("{LantavexJourney}/StarConverterTutorial/page3.object", SceneAspect.None)]
    public class StarConverterTutorialRewardPage : StarConverterTutorialPage
    {
        protected BitmapTextNode _rewardTxt;

        public StarConverterTutorialRewardPage(ContainerNode root) : base(root)
        {
        }

        /// <summary>
        /// Takes a double, unlike the int spares page, and formats it with the
        /// ToCommaSeparatedString extension.
        /// </summary>
        public void SetReward(double sparesCount)
        {
            _rewardTxt.TextRenderer.Text = sparesCount.ToCommaSeparatedString();
        }

        protected override void InitializeComponents()
        {
            // Resolved before base.InitializeComponents, so the field is set by the time the base
            // initialization runs.
            _rewardTxt = _sceneObject.FindById<BitmapTextNode>("rewardTxt");
            base.InitializeComponents();
        }
    }
}
