/*
 * Max-bet variant of ButtonView that posts up_max_bet or dis_max_bet. Unlike its base, it posts
 * the state event before changing touchability.
 */
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Helpers;

namespace TelmeRia.Slot.Footer.SpinButtons.MaxBetViews
{
    public class MaxBetView : ButtonView
    {
        public const string UpState = "up_max_bet";

        public const string DisState = "dis_max_bet";

        public MaxBetView(ButtonNode button) : base(button)
        {
        }

        protected override string GetState(bool isEnabled)
        {
            return isEnabled ? UpState : DisState;
        }

        public override void Enable(bool isEnabled)
        {
            PostEvent(GetState(isEnabled));
            IsTouchable = isEnabled;
        }
    }
}
