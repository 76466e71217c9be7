/*
 * Shows the end-of-progress-bonus result popup. InitializeComponents looks up the text nodes and
 * the back button by id. Init then writes the multiplier, the total prize and a
 * win-times-multiplier formula, and wires the back button to Close. Init uses those lookups, so it
 * has to run after InitializeComponents.
 */
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources.Slot;

namespace ZALVETIA.Common.UI.UserInterface.Popups.ProgressBonus
{
    [DynamicSlotResource("{slot/popups/progressbar/win/scene.object}")]
    public class EndProgressBonusPopupV3 : PopupV3Layout<Unit>
    {
        private ButtonNode _backButton;
        private AbstractTextRendererNode _totalwinText;
        private AbstractTextRendererNode _formulaText;
        private AbstractTextRendererNode _multipierText;

        public EndProgressBonusPopupV3(ContainerNode node) : base(node)
        {
        }

        /// <summary>
        /// initialize
        /// </summary>
        /// <param name="multiplier">multiplier</param>
        /// <param name="progressivePrize">progressivePrize</param>
        /// <param name="winAmount">winAmount</param>
        public void Init(double multiplier, double progressivePrize, double winAmount)
        {
            // The multiplier text is optional in the scene; the other three nodes are used without
            // a null check.
            if (_multipierText != null)
                _multipierText.TextRenderer.Text = string.Format("X{0}", multiplier);
            string temp = progressivePrize.ToCommaSeparatedString();
            _totalwinText.TextRenderer.Text = temp;
            // The prize string is formatted once and reused, so the total line and the end of the
            // formula always show the same value. The multiplier uses plain default formatting,
            // for example "X3".
            _formulaText.TextRenderer.Text = string.Format("{0} X {1}={2}", winAmount.ToCommaSeparatedString(), multiplier, temp);
            // Each call to Init adds another Close handler.
            _backButton.Clicked += Close;
        }

        protected override void InitializeComponents()
        {
            _backButton = _sceneObject.FindById<ButtonNode>("back_button");
            _totalwinText = _sceneObject.FindById<AbstractTextRendererNode>("totalwin_text");
            _formulaText = _sceneObject.FindById<AbstractTextRendererNode>("formula_text");
            _multipierText = _sceneObject.FindById<AbstractTextRendererNode>("multipier_text");
        }
    }
}
