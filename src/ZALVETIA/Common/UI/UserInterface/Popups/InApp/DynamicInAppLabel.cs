/*
 * Drives a text label loaded from a style scene object. InitializeComponents finds the
 * "styleStates" control node and its "txtStyle" text node, and every other method works through
 * those two fields. SetPosition measures the text that is currently set, so SetText should come
 * first. TryShowLabel then shows or hides the text by sending events to the style node's state
 * machine.
 */
namespace ZALVETIA.Common.UI.UserInterface.Popups.InApp
{
    [Slots.Common.Scene.Resources.DynamicSceneResource("DynamicInApp/Styles/style{0}.object", Slots.Common.Scene.Resources.SceneAspect.Sd1080p)]
    [Slots.Common.Scene.Resources.NotUniquePerMoment(10)]
    public class DynamicInAppLabel : Slots.Common.Screen.UiControl
    {
        /// <summary>
        /// Event names sent to the styleStates state machine, so they have to match the events that
        /// state machine defines.
        /// </summary>
        public static class States
        {
            public const string HideText = "hideText";
            public const string ShowText = "showText";
        }

        protected Monosyne.Scene.V3.ControlNode _styleStates;
        protected Monosyne.Scene.V3.BitmapTextNode _txtStyle;

        /// <summary>
        /// Screen rectangle the label covers, as computed by the last SetPosition call; it stays at
        /// its default value until then.
        /// </summary>
        public Monosyne.Rectangle Position { get; private set; }

        public DynamicInAppLabel(Monosyne.Scene.V3.AbstractNode rootNode)
            : base(rootNode)
        {
        }

        public void SetText(string text)
        {
            _txtStyle.TextRenderer.Text = text;
        }

        public void SetPosition(Monosyne.Vector2D position, Slots.Common.API.Model.LobbyService.InApp.InAppLabelAlign alignment)
        {
            // Measures the current text's bounds and truncates them to integers, so the result
            // depends on the text being set before this call.
            var size = new Monosyne.Size((int)_txtStyle.TextRenderer.TextBounds.Width, (int)_txtStyle.TextRenderer.TextBounds.Height);
            switch (alignment)
            {
                case Slots.Common.API.Model.LobbyService.InApp.InAppLabelAlign.Left:
                    Position = new Monosyne.Rectangle(position, size);
                    TransformModel.Position = position;
                    break;
                case Slots.Common.API.Model.LobbyService.InApp.InAppLabelAlign.Right:
                    // The given point is the label's right edge, so with X 500 and width 120 the
                    // label starts at 380.
                    var right = new Monosyne.Vector2D(position.X - size.Width, position.Y);
                    Position = new Monosyne.Rectangle(right, size);
                    TransformModel.Position = right;
                    break;
                case Slots.Common.API.Model.LobbyService.InApp.InAppLabelAlign.Center:
                    // Centers horizontally on the given point, so with X 500 and width 200 the
                    // label starts at 400.
                    var center = new Monosyne.Vector2D(position.X - size.Width / 2, position.Y);
                    Position = new Monosyne.Rectangle(center, size);
                    TransformModel.Position = center;
                    break;
                // Any other alignment leaves both Position and the transform unchanged.
                default:
                    break;
            }
        }

        public void TryShowLabel(Slots.Common.API.Model.LobbyService.InApp.InAppLabelAlign alignment)
        {
            // Only the three alignments that SetPosition places show the text; any other value
            // hides it.
            if (alignment == Slots.Common.API.Model.LobbyService.InApp.InAppLabelAlign.Left ||
                alignment == Slots.Common.API.Model.LobbyService.InApp.InAppLabelAlign.Right ||
                alignment == Slots.Common.API.Model.LobbyService.InApp.InAppLabelAlign.Center)
                StyleStates_ShowText();
            else
                StyleStates_HideText();
        }

        public void StyleStates_HideText()
        {
            _styleStates.StateMachine.SendEvent(States.HideText);
        }

        public void StyleStates_ShowText()
        {
            _styleStates.StateMachine.SendEvent(States.ShowText);
        }

        protected override void InitializeComponents()
        {
            // Until this lookup runs, both fields are null, so the other methods can only be used
            // after initialization.
            _styleStates = _sceneObject.FindById<Monosyne.Scene.V3.ControlNode>("styleStates");
            _txtStyle = _styleStates.FindById<Monosyne.Scene.V3.BitmapTextNode>("txtStyle");
            base.InitializeComponents();
        }
    }
}
