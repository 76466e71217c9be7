/*
 * Wraps a scene object loaded from a templated resource path. The "icon" node's state machine
 * switches between text and no-text states, and a bitmap text label under it shows a minute count.
 * The public methods only work after InitializeComponents has resolved both nodes.
 */
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using Monosyne.Scene.V3;
using Monosyne.Fsm;

namespace ZALVETIA.Common.UI.UserInterface.Advertising
{
    [DynamicSceneResource("IronSource/RewardIcons/{tripleXP}.object")]
    public class AdvertisingRewardIconUiControl : UiControl
    {
        protected ControlNode _icon;
        protected BitmapTextNode _minutesTxt;

        public static class States
        {
            public const string Text = "text";
            public const string NoText = "noText";
        }

        public AdvertisingRewardIconUiControl(AbstractNode rootNode) : base(rootNode)
        {

        }

        public void SetMinutes(int minutes)
        {
            _minutesTxt.TextLineRenderer.Text = minutes.ToString();
        }

        public void Icon_Text()
        {
            // The event names match the States constants above.
            _icon.StateMachine.SendEvent("text");
        }

        public void Icon_NoText()
        {
            _icon.StateMachine.SendEvent("noText");
        }

        protected override void InitializeComponents()
        {
            _icon = _sceneObject.FindById<ControlNode>("icon");
            // This label is searched inside the icon node, so the icon lookup must come first.
            _minutesTxt = _icon.FindById<BitmapTextNode>("minutesTxt");

            base.InitializeComponents();
        }
    }
}
