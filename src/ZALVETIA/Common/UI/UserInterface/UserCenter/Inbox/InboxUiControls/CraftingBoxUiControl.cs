/*
 * Binds the nodes of a crafting-box inbox row to typed fields and exposes setters for the sender,
 * message, user and box names, the icon, and the states of the text-content and button state
 * machines. Clicking the button first detaches the click handler and then raises
 * OnOpenBoxButtonClicked with the current Strategy, so later clicks do nothing until
 * ReSubscribeButton runs. Dispose detaches the handler and disposes both the Strategy and the
 * image helper passed to the constructor.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ZALVETIA.Common.UI.Model.Inbox;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Images;
using Slots.Common.Scene;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UI.UserInterface.UserCenter.Inbox.InboxUiControls
{
    /// <summary>
    ///     UiControl CraftingBoxUiControl,
    ///     <br />
    ///     located at 'UserInbox/TabContentPane/craftingBox.object'
    /// </summary>
    [NotUniquePerMoment(2)]
    [SceneResource("UserInbox/TabContentPane/craftingBox.object")]
    public sealed class CraftingBoxUiControl : ScrollItemUiControl, ICraftingBoxUiControl
    {
        /// <summary>
        /// Event names sent to two state machines: Default and Message go to the text-content node,
        /// Up and Claimed go to the button.
        /// </summary>
        public static class States
        {
            /// <summary>
            ///     CraftingBox_TextContent, FSM state 'default'
            /// </summary>
            public const string Default = "default";

            /// <summary>
            ///     CraftingBox_TextContent, FSM state 'message'
            /// </summary>
            public const string Message = "message";

            /// <summary>
            ///     CraftingInboxBtn, FSM state 'up'
            /// </summary>
            public const string Up = "up";

            /// <summary>
            ///     CraftingInboxBtn, FSM state 'claimed'
            /// </summary>
            public const string Claimed = "claimed";
        }

        /// <summary>
        /// Set once in the constructor and disposed in Dispose, so this control owns the helper it
        /// is given.
        /// </summary>
        private readonly ILoadImageHelper _loadImageHelper;
        protected BitmapTextNode _boxName;
        protected ControlNode _content;
        protected ContainerNode _craftingBoxIconHolder;
        protected ControlNode _craftingBox_text_content;
        protected ButtonNode _craftingInboxBtn;
        protected BitmapTextNode _messageBodyTxt;
        protected BitmapTextNode _nameText;
        protected BitmapTextNode _senderNameTxt;
        protected ControlNode _root;

        /// <summary>
        /// Carries Strategy so the listener knows how to handle this item; it fires at most once
        /// per subscription of the click handler.
        /// </summary>
        public event Action<IInboxItemHandlingStrategy> OnOpenBoxButtonClicked;

        /// <summary>
        /// Dispose calls Dispose on this directly, so it is expected to be assigned before the
        /// control is disposed.
        /// </summary>
        public IInboxItemHandlingStrategy Strategy { get; set; }

        public CraftingBoxUiControl(ContainerNode root, ILoadImageHelper loadImageHelper) : base(root)
        {
            _loadImageHelper = loadImageHelper;
            // Sets Tag on the shared helper instance, so a helper passed in is relabelled for this
            // control.
            _loadImageHelper.Tag = "CraftingBoxUiControl";
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            _craftingInboxBtn.Clicked += OnOpenBtnClicked;
        }

        /// <summary>
        /// Removing the handler before raising the event turns the button into a one-shot: a second
        /// click, even during the listener's work, reaches nothing.
        /// </summary>
        private void OnOpenBtnClicked()
        {
            UnSubscribeButton();
            OnOpenBoxButtonClicked?.Invoke(Strategy);
        }

        /// <summary>
        /// true sends 'message' to the text-content machine and false sends 'default'.
        /// </summary>
        public void SetTemplateView(bool isMessage)
        {
            if (isMessage)
            {
                CraftingBoxTextContent_Message();
            }
            else
            {
                CraftingBoxTextContent_Default();
            }
        }

        public void SetCraftingBoxSenderName(string name)
        {
            _senderNameTxt.TextLineRenderer.Text = name;
        }

        public void SetCraftingBoxMessage(string message)
        {
            _messageBodyTxt.TextLineRenderer.Text = message;
        }

        public void SetUserName(string name)
        {
            _nameText.TextLineRenderer.Text = name;
        }

        public void SetBoxName(string name)
        {
            // The name is upper-cased with the current culture before display; a null name throws
            // here.
            _boxName.TextLineRenderer.Text = name.ToUpper();
        }

        /// <summary>
        /// A null or empty URL returns an already completed task and leaves the current icon in
        /// place. Otherwise the holder is cleared before the load starts, so an old icon is never
        /// left beside the new one.
        /// </summary>
        public Task SetCraftingBoxPictureAsync(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return Task.CompletedTask;
            }

            _craftingBoxIconHolder.RemoveAllChildren();
            return _loadImageHelper.LoadImageAsync(_craftingBoxIconHolder, url, true, CancellationToken.None);
        }

        /// <summary>
        /// Replaces everything in the holder, including a picture loaded earlier, with the given
        /// node.
        /// </summary>
        public void SetBenefitIcon(AbstractNode icon)
        {
            _craftingBoxIconHolder.RemoveAllChildren();
            _craftingBoxIconHolder.AddChild(icon);
        }

        /// <summary>
        /// true puts the button in 'claimed' and false puts it in 'up'.
        /// </summary>
        public void SetButtonState(bool isCollect)
        {
            if (isCollect)
            {
                CraftingInboxBtn_Claimed();
            }
            else
            {
                CraftingInboxBtn_Up();
            }
        }

        public void UnSubscribeButton()
        {
            _craftingInboxBtn.Clicked -= OnOpenBtnClicked;
        }
        /// <summary>
        /// Re-arms the button after the click handler has removed itself; each call adds one
        /// handler, so it pairs with one earlier removal.
        /// </summary>
        public void ReSubscribeButton()
        {
            _craftingInboxBtn.Clicked += OnOpenBtnClicked;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                UnSubscribeButton();
                // Disposal of the Strategy and the helper happens only on the explicit dispose
                // path, not during finalization.
                Strategy.Dispose();
                _loadImageHelper.Dispose();
            }

            base.Dispose(disposing);
        }

        public void CraftingBoxTextContent_Default()
        {
            _craftingBox_text_content.StateMachine.SendEvent(States.Default);
        }
        public void CraftingBoxTextContent_Message()
        {
            _craftingBox_text_content.StateMachine.SendEvent(States.Message);
        }
        public void CraftingInboxBtn_Up()
        {
            _craftingInboxBtn.StateMachine.SendEvent(States.Up);
        }
        public void CraftingInboxBtn_Claimed()
        {
            _craftingInboxBtn.StateMachine.SendEvent(States.Claimed);
        }

        /// <summary>
        /// Each lookup searches inside a node found just before it (root, then content, then the
        /// text content), so the order of these lines matters. The base method runs last, after
        /// every field is set.
        /// </summary>
        protected override void InitializeComponents()
        {
            _root = _sceneObject.FindById<ControlNode>("root");
            _content = _root.FindById<ControlNode>("content");
            _craftingBox_text_content = _content.FindById<ControlNode>("craftingBox_text_content");
            _craftingInboxBtn = _content.FindById<ButtonNode>("craftingInboxBtn");
            _craftingBoxIconHolder = _content.FindById<ContainerNode>("craftingBoxIconHolder");
            _boxName = _craftingBox_text_content.FindById<BitmapTextNode>("boxName");
            _nameText = _craftingBox_text_content.FindById<BitmapTextNode>("nameText");
            _messageBodyTxt = _craftingBox_text_content.FindById<BitmapTextNode>("messageBodyTxt");
            _senderNameTxt = _craftingBox_text_content.FindById<BitmapTextNode>("senderNameTxt");
            base.InitializeComponents();
        }
    }
}
