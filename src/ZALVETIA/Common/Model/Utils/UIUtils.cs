using Monosyne.Scene.V3;

namespace ZALVETIA.Common.Model.Utils
{
    /// <summary>
    /// Helpers shared by the UI controls.
    /// </summary>
    public static class UIUtils
    {
        /// <summary>
        /// Shows a count on a tip bubble: the count is written in the text and the bubble takes the size
        /// state that fits its digits ("little" for one, "medium" for two, "long" for more). With
        /// hideWhenZero a count of zero hides the bubble ("hide").
        /// </summary>
        public static void SetTipCount(ControlNode tipStates, BitmapTextNode countText, int count, bool hideWhenZero)
        {
            countText.TextRenderer.Text = count.ToString();

            string state;
            if (count == 0 && hideWhenZero)
            {
                state = "hide";
            }
            else if (count < 10)
            {
                state = "little";
            }
            else if (count < 100)
            {
                state = "medium";
            }
            else
            {
                state = "long";
            }

            tipStates.StateMachine.SendEvent(state);
        }
    }
}
