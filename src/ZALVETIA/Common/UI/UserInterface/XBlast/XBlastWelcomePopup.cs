/*
 * Wraps the welcome popup scene. A caller can insert a welcome image and set the close button's
 * label. InitializeComponents finds nested nodes, each scoped to the one found before it, down to
 * the label text inside the close button.
 */
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne.Fsm;
using Monosyne.Messaging;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Models;
using Slots.Common.Scene;
using Slots.Common.Scene.Resources;
using ZALVETIA.Common.UI.Utilities;
using Monosyne;

namespace ZALVETIA.Common.UI.UserInterface.XBlast
{
    [SceneResource("XBlast/XBlastWelcome/screen.object")]
    public class XBlastWelcomePopup : PopupV3Layout<Unit>
    {
        public static class States
        {
            public const string Up = "up";
        }
		
        protected ControlNode _smallWinPopup;
        protected ContainerNode _welcomeInfo;
        protected ButtonNode _closeBtn;
        protected ContainerNode _goBlastTxt;
        protected BitmapTextNode _txt;

        public XBlastWelcomePopup(ContainerNode node) : base(node) { }

        /// <summary>
        /// Adds the given image as a child of the welcomeInfo container; it needs
        /// InitializeComponents to have run first.
        /// </summary>
        public void SetWelcomeInfo(WebImageNode welcomeScreenImage)
        {
            _welcomeInfo.AddChild(welcomeScreenImage);
        }

        public void SetCloseButtonText(string closeButtonText)
        {
            // Writes the label text directly through the text renderer of the "txt" node.
            _txt.TextRenderer.Text = closeButtonText;
        }

        public void CloseBtn_Up()
        {
            _closeBtn.StateMachine.SendEvent("up");
        }

        protected override void InitializeComponents()
        {
            _smallWinPopup = _sceneObject.FindById<ControlNode>("SmallWinPopup");
            _welcomeInfo = _smallWinPopup.FindById<ContainerNode>("welcomeInfo");
            _closeBtn = _smallWinPopup.FindById<ButtonNode>("CloseBtn");
            // The label lives inside the close button, so the button must be found before its text
            // container.
            _goBlastTxt = _closeBtn.FindById<ContainerNode>("goBlastTxt");
            _txt = _goBlastTxt.FindById<BitmapTextNode>("txt");

            base.InitializeComponents();
        }
    }
}
