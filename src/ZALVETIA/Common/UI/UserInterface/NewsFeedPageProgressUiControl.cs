/*
 * Wraps the news-feed page-progress scene object and sets the value of its progress bar.
 */
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface
{
    [NotUniquePerMoment(10)]
    [SceneResource("NewsFeed/NewsFeedScreen/pageProgress.object")]
    public class NewsFeedPageProgressUiControl : LayoutElementUiControl
    {
        public NewsFeedPageProgressUiControl(BoundsLayoutElementNode rootNode) : base(rootNode)
        {
        }

        public void UpdateProgress(float value)
        {
            // The value goes straight to the bar with no clamping. _progressInapp is set only in
            // InitializeComponents, so that method must have run first, or this line throws.
            _progressInapp.Numeric.Value = value;
        }

        protected override void InitializeComponents()
        {
            _progressInapp = _sceneObject.FindById<ProgressBarNode>("progressInapp");

            base.InitializeComponents();
        }

        protected ProgressBarNode _progressInapp;
    }
}
