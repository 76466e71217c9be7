/*
 * Loads a scene object of paired text lines (benefits, gifts, safe, synced, friends) and a bounds
 * control, all under one WhySlider widget. InitializeComponents resolves each node by id from that
 * widget, and RootSlider hands the widget itself to callers.
 */
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UserInterface.Popups
{
    [SceneResource("Popups/sceneWhySlider.object")]
    public class WhySliderUiControl : UiControl
    {
        protected WidgetNode _whySlider;
        protected BitmapTextNode _benefitsLine0;
        protected BitmapTextNode _benefitsLine1;
        protected BitmapTextNode _giftsLine0;
        protected BitmapTextNode _giftsLine1;
        protected BitmapTextNode _safeLine0;
        protected BitmapTextNode _safeLine1;
        protected BitmapTextNode _syncedLine0;
        protected BitmapTextNode _syncedLine1;
        protected BitmapTextNode _friendsLine0;
        protected BitmapTextNode _friendsLine1;
        protected ControlNode _popup_bounds;


        /// <summary>
        /// Returns null until InitializeComponents has run, since the field is set only there.
        /// </summary>
        public AbstractNode RootSlider => _whySlider;

        public WhySliderUiControl(AbstractNode node) : base(node) { }

        protected override void InitializeComponents()
        {
            // WhySlider is found first because every other lookup searches inside it.
            _whySlider = _sceneObject.FindById<WidgetNode>("WhySlider");
            _benefitsLine0 = _whySlider.FindById<BitmapTextNode>("BenefitsLine0");
            _benefitsLine1 = _whySlider.FindById<BitmapTextNode>("BenefitsLine1");
            _giftsLine0 = _whySlider.FindById<BitmapTextNode>("GiftsLine0");
            _giftsLine1 = _whySlider.FindById<BitmapTextNode>("GiftsLine1");
            _safeLine0 = _whySlider.FindById<BitmapTextNode>("SafeLine0");
            _safeLine1 = _whySlider.FindById<BitmapTextNode>("SafeLine1");
            _syncedLine0 = _whySlider.FindById<BitmapTextNode>("SyncedLine0");
            _syncedLine1 = _whySlider.FindById<BitmapTextNode>("SyncedLine1");
            _friendsLine0 = _whySlider.FindById<BitmapTextNode>("FriendsLine0");
            _friendsLine1 = _whySlider.FindById<BitmapTextNode>("FriendsLine1");
            _popup_bounds = _whySlider.FindById<ControlNode>("popup_bounds");

            base.InitializeComponents();
        }
    }
}
