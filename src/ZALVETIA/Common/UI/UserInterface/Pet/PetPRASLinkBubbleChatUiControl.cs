/*
 * Shows a speech bubble on the pet main page with a message and one button. The bubble text and
 * the button caption are set from outside, and a tap on the button is passed on as Clicked.
 * Visibility is driven by default, show and hide events on the bubble's state machine.
 * InitializeComponents walks from the Blob layout node down to the button caption.
 */
#region

using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;

using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

#endregion

namespace ZALVETIA.Common.UI.UserInterface.Pet
{
    [SceneResource("Pet/MainPage/prasLinkBubbleChat.object")]
    public class PetPRASLinkBubbleChatUiControl : UiControl
    {
        protected LinearLayoutGroupNode _blob;

        protected ControlNode _bubbleChatStates;

        protected MultilineBitmapTextNode _bubbleText;

        protected ButtonNode _letsGoBtn;

        protected BitmapTextNode _btnName;

        #region Public Events

        /// <summary>
        /// Raised for each click on letsGoBtn and carries no data.
        /// </summary>
        public event System.Action Clicked;

        #endregion Public Events

        #region Constructors and Destructors

        public PetPRASLinkBubbleChatUiControl(AbstractNode rootNode)
            : base(rootNode)
        {
        }

        #endregion Constructors and Destructors

        #region Methods

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Forwards button clicks to Clicked; with no subscribers, the click is dropped.
            _letsGoBtn.Clicked += () =>
            {
                Clicked?.Invoke();
            };
        }

        public void SetBubbleChatMessage(string message)
        {
            // Replaces the whole message in a multiline text node.
            _bubbleText.TextRenderer.Text = message;
        }

        public void SetButtonText(string text)
        {
            // Sets the caption node that sits inside letsGoBtn.
            _btnName.TextRenderer.Text = text;
        }

        #region States

        /// <summary>
        /// Event names for the bubble and button state machines.
        /// </summary>
        public static class States
        {
            #region Constants

            public const string Default = "default";

            public const string Hide = "hide";

            public const string Show = "show";

            public const string Up = "up";

            #endregion Constants
        }

        #endregion States

        #region Genated part V3. 7.0.4924.33331 (Unity) Thu Mar 29 18:25:07 2018

        public void BubbleChatStates_Default()
        {
            _bubbleChatStates.StateMachine.SendEvent("default");
        }

        public void BubbleChatStates_Show()
        {
            _bubbleChatStates.StateMachine.SendEvent("show");
        }

        public void BubbleChatStates_Hide()
        {
            _bubbleChatStates.StateMachine.SendEvent("hide");
        }

        public void LetsGoBtn_Up()
        {
            _letsGoBtn.StateMachine.SendEvent("up");
        }

        #endregion Genated part V3

        protected override void InitializeComponents()
        {
            // The root id is "Blob" with a capital B; each later lookup searches under the node
            // found just before it.
            _blob = _sceneObject.FindById<LinearLayoutGroupNode>("Blob");
            _bubbleChatStates = _blob.FindById<ControlNode>("bubbleChatStates");
            _bubbleText = _bubbleChatStates.FindById<MultilineBitmapTextNode>("bubbleText");
            _letsGoBtn = _bubbleChatStates.FindById<ButtonNode>("letsGoBtn");
            _btnName = _letsGoBtn.FindById<BitmapTextNode>("btnName");
            base.InitializeComponents();
        }

        #endregion Methods
    }
}
