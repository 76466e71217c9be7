/*
 * A reward icon control that shows a duration as minutes text and switches among light, dark,
 * brown and empty looks by sending string events to the state machine on its "colorMode" node.
 * InitializeComponents looks up that node and its three text nodes, so SetDuration and the
 * ColorMode methods depend on it having run first.
 */
using System;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Pet.Milestones
{
    [SceneResource("Pet/RewardIcons/washMeReward.object")]
    public class PetWashMeRewardIconUiControl : LayoutElementUiControl
    {
        /// <summary>
        /// Node whose state machine selects which look is shown; the three text nodes below are
        /// found beneath it.
        /// </summary>
        protected ControlNode _colorMode;
        protected BitmapTextNode _amountTxt;
        protected BitmapTextNode _amountTxtDark;
        protected BitmapTextNode _amountTxtBrown;

        public PetWashMeRewardIconUiControl(BoundsLayoutElementNode rootNode) : base(rootNode)
        {
        }

        /// <summary>
        /// TotalMinutes is a double, so 90 seconds shows as "1.5 minutes". The light, dark and brown
        /// text nodes are all updated.
        /// </summary>
        public void SetDuration(TimeSpan duration)
        {
            _amountTxt.TextRenderer.Text = $"{duration.TotalMinutes} minutes";
            _amountTxtDark.TextRenderer.Text = $"{duration.TotalMinutes} minutes";
            _amountTxtBrown.TextRenderer.Text = $"{duration.TotalMinutes} minutes";
        }

        public void ColorMode_Light()
        {
            // The constant is passed as an event name to the colorMode node's state machine.
            _colorMode.StateMachine.SendEvent(States.Light);
        }

        public void ColorMode_Dark()
        {
            _colorMode.StateMachine.SendEvent(States.Dark);
        }

        public void ColorMode_Brown()
        {
            _colorMode.StateMachine.SendEvent(States.Brown);
        }

        public void ColorMode_Empty()
        {
            _colorMode.StateMachine.SendEvent(States.Empty);
        }


        protected override void InitializeComponents()
        {
            _colorMode = _sceneObject.FindById<ControlNode>("colorMode");
            // The text nodes are searched under _colorMode rather than the whole scene object, so
            // they must sit inside that node.
            _amountTxt = _colorMode.FindById<BitmapTextNode>("amountTxt");
            _amountTxtDark = _colorMode.FindById<BitmapTextNode>("amountTxtDark");
            _amountTxtBrown = _colorMode.FindById<BitmapTextNode>("amountTxtBrown");

            base.InitializeComponents();
        }

        /// <summary>
        /// Event names sent by the ColorMode methods to the colorMode state machine.
        /// </summary>
        public static class States
        {
            public const string Light = "light";
            public const string Dark = "dark";
            public const string Brown = "brown";
            public const string Empty = "empty";
        }
    }
}
