/*
 * Shows the scatter end popup. Init writes the win amount, with comma grouping, into the total-win
 * text and makes the back button close the popup. It relies on both nodes having already been
 * looked up by id in InitializeComponents.
 */
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources.Slot;
using ZALVETIA.Common.UI.UserInterface.Popups;

namespace ZALVETIA.Common.UI.UserInterface.Popups.Scatter.End.V3
{
    [SlotResource("slot/popups/scatter/scene.object")]
    public class EndScatterPopup : PopupV3Layout<Unit>
    {
        #region stub nodes

        private ButtonNode _back_button;

        private BitmapTextNode _totalwin_text;

        #endregion

        public EndScatterPopup(ContainerNode node) : base(node)
        {
        }

        public void Init(long winAmount)
        {
            _totalwin_text.TextRenderer.Text = winAmount.ToCommaSeparatedString();
            _back_button.Clicked += Close;
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            _back_button = _sceneObject.FindById<ButtonNode>("back_button");
            _totalwin_text = _sceneObject.FindById<BitmapTextNode>("totalwin_text");
        }
    }
}
