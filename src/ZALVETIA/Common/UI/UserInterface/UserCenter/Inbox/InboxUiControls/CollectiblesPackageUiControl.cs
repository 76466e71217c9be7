/*
 * Drives one inbox list item for a collectibles package. SetContentType picks a themed layout from
 * an album id, switches the content node into that theme and stores the theme's text nodes and
 * view actions in a CollectiblesControlState. The text setters and SetTemplateView then work
 * through that stored state, so SetContentType must run before them, because _controlState stays
 * null until it does. Clicking the open button detaches the click handler and raises
 * OnOpenPackageButtonClicked with the current Strategy, and ReSubscribeButton attaches it again.
 * The package picture is loaded asynchronously into a placeholder node through the injected image
 * helper.
 */
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Images;
using Slots.Common.Scene;
using Slots.Common.Scene.Resources;
using System;
using System.Threading.Tasks;
using ZALVETIA.Common.UI.Model.Inbox;

namespace ZALVETIA.Common.UI.UserInterface.UserCenter.Inbox.InboxUiControls
{
    [SceneResource(@"UserInbox/TabContentPane/collectibles_package.object")]
    [NotUniquePerMoment(10)]
    public sealed partial class CollectiblesPackageUiControl : ScrollItemUiControl, ICollectiblesPackageUiControl
    {
        #region Private fields

        /// <summary>
        /// Owned by this control: it is labelled in the constructor, used by SetPackagePictureAsync
        /// and disposed in Dispose.
        /// </summary>
        private readonly ILoadImageHelper _loadImageHelper;

        /// <summary>
        /// Replaced as a whole on every SetContentType call, so switching themes also switches
        /// which name node, message node and view actions the other setters touch.
        /// </summary>
        private CollectiblesControlState _controlState;

        #endregion

        #region Public properties

        /// <summary>
        /// Passed unchanged to OnOpenPackageButtonClicked subscribers on click, and disposed
        /// together with the control.
        /// </summary>
        public IInboxItemHandlingStrategy Strategy { get; set; }

        #endregion

        #region Events
        
        /// <summary>
        /// Raised at most once per subscription of the button handler, because ButtonOpenClicked
        /// detaches itself before raising it.
        /// </summary>
        public event Action<IInboxItemHandlingStrategy> OnOpenPackageButtonClicked;

        #endregion

        #region Constructors

        public CollectiblesPackageUiControl(ContainerNode root, ILoadImageHelper loadImageHelper)
            : base(root)
        {
            _loadImageHelper = loadImageHelper;
            // Labels the helper with this class's name, so each control instance sets the tag on
            // the helper it receives.
            _loadImageHelper.Tag = nameof(CollectiblesPackageUiControl);
        }

        #endregion

        #region Protected methods

        protected sealed override void OnInitialize()
        {
            base.OnInitialize();

            // The only automatic subscription; after a click, the handler stays detached until
            // ReSubscribeButton is called.
            _buttonOpen.Clicked += ButtonOpenClicked;
        }

        #endregion

        #region ICollectiblesPackageUiControl implementation
        
        private void ButtonOpenClicked()
        {
            // Detaching first means a quick second click cannot raise the event again while the
            // first is being handled.
            UnSubscribeButton();
            OnOpenPackageButtonClicked?.Invoke(Strategy);
        }

        public void SetTemplateView(bool isMessage)
        {
            // When isMessage is true the stored SetDefaultView action runs, otherwise
            // SetTemplateView runs. With the hercules theme, isMessage true sends "default" and
            // false sends "message" to the hercules text container. The null-conditional guards
            // only an unset action, not an unset _controlState.
            Action messageView = isMessage ? _controlState.SetDefaultView : _controlState.SetTemplateView;

            messageView?.Invoke();
        }

        public void SetPackageName(string packageName)
        {
            // Does nothing when the current state holds no package-name node.
            if (_controlState.PackageNameBitmap != null)
            {
                // The renderer's own Format string is used as a composite format with packageName
                // as argument {0}; a format of "{0}!" and a name of "Gold" give "Gold!".
                _controlState.PackageNameBitmap.TextRenderer.TextLineRenderer.Text = string.Format
                (_controlState.PackageNameBitmap?.TextRenderer.Format, packageName);
            }
        }
        
        /// <summary>
        /// Writes to the same name node as SetUserName, namely the one chosen by the last
        /// SetContentType call.
        /// </summary>
        public void SetPackageSenderName(string name)
        {
            _controlState.UserNameBitmap.TextRenderer.TextLineRenderer.Text = name;
        }

        public void SetPackageMessage(string message)
        {
            // The message node belongs to the current theme, so text set before a later
            // SetContentType call stays on the previous theme's node.
            _controlState.MessageBitmap.TextRenderer.TextLineRenderer.Text = message;
        }

        public void SetUserName(string name)
        {
            _controlState.UserNameBitmap.TextRenderer.TextLineRenderer.Text = name;
        }

        /// <summary>
        /// Each branch sends the theme's event to the content node and then builds a fresh state
        /// from that theme's name node, message node and its Default and Message view methods.
        /// </summary>
        public void SetContentType(int albumId)
        {
            // Several ids share a theme: 4 and 7 both choose the cshow layout, and 9 and 10 both
            // choose the pot layout.
            switch (albumId)
            {
                case 4:
                case 7:
                    Content_CshowBg();
                    _controlState = new CollectiblesControlState
                    {
                        MessageBitmap = _cshow_text_contentMessage,
                        UserNameBitmap = _cshow_text_contentNameText,
                        SetDefaultView = CshowTextContent_Default,
                        SetTemplateView = CshowTextContent_Message
                    };
                    break;
                case 8: //fourKingdoms
                    Content_FourKingdomsBg();
                    _controlState = new CollectiblesControlState
                    {
                        MessageBitmap = _fourKingdoms_text_contentMessage,
                        UserNameBitmap = _fourKingdoms_text_contentNameText,
                        SetDefaultView = FourKingdomsTextContent_Default,
                        SetTemplateView = FourKingdomsTextContent_Message
                    };
                    break;
                case 6: //lantavexJourney
                    Content_LantavexJourneyBg();
                    _controlState = new CollectiblesControlState
                    {
                        MessageBitmap = _lantavexJourney_text_contentMessage,
                        UserNameBitmap = _lantavexJourney_text_contentNameText,
                        SetDefaultView = LantavexJourneyTextContent_Default,
                        SetTemplateView = LantavexJourneyTextContent_Message
                    };
                    break;
                case 9:
                case 10:
                    Content_PotBg();
                    _controlState = new CollectiblesControlState
                    {
                        MessageBitmap = _pot_text_contentMessage,
                        UserNameBitmap = _pot_text_contentNameText,
                        SetDefaultView = PotTextContent_Default,
                        SetTemplateView = PotTextContent_Message
                    };
                    break;
                case 13:
                    Content_RomanRiddleBg();
                    _controlState = new CollectiblesControlState
                    {
                        MessageBitmap = _romanRiddle_text_contentMessage,
                        UserNameBitmap = _romanRiddle_text_contentNameText,
                        SetDefaultView = RomanRiddleTextContent_Default,
                        SetTemplateView = RomanRiddleTextContent_Message
                    };
                    break;
                // Any id not listed above, for example 5 or 0, falls through to the hercules
                // layout, so every call leaves _controlState set.
                default: //hercules
                    Content_HerculesBg();
                    _controlState = new CollectiblesControlState
                    {
                        MessageBitmap = _hercules_text_contentMessage,
                        UserNameBitmap = _hercules_text_contentNameText,
                        SetDefaultView = HerculesTextContent_Default,
                        SetTemplateView = HerculesTextContent_Message
                    };
                    break;
            }
        }
        
        /// <summary>
        /// Returns the helper's loading task so the caller can await the picture; for a null or
        /// empty url, an already completed task is returned.
        /// </summary>
        public Task SetPackagePictureAsync(string url)
        {
            // An empty url leaves the item's icon state and placeholder untouched.
            if (string.IsNullOrEmpty(url))
                return Task.CompletedTask;

            // The item is switched to its default-icon state before the load starts, so that state
            // shows while the image is being fetched.
            CollectiblesItem_DefaultIconBg();
            return _loadImageHelper.LoadImageAsync(_collectibles_ItemPlaceholder, url);
        }

        /// <summary>
        /// true sends "dis" to the open button and false sends "up".
        /// </summary>
        public void SetButtonOpenPackageDisState(bool isCollect)
        {
            (isCollect ? (Action)ButtonOpen_Dis : ButtonOpen_Up)();
        }

        /// <summary>
        /// Also called internally by the click handler; it can be called from outside to block
        /// clicks without raising the event.
        /// </summary>
        public void UnSubscribeButton()
        {
            _buttonOpen.Clicked -= ButtonOpenClicked;
        }

        /// <summary>
        /// Restores the subscription that a click or UnSubscribeButton removed.
        /// </summary>
        public void ReSubscribeButton()
        {
            _buttonOpen.Clicked += ButtonOpenClicked;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Managed members are released only on the disposing path, before the base class releases
        /// its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Strategy.Dispose();
                _loadImageHelper.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Nested types

        /// <summary>
        /// Bundles the theme-specific nodes and view actions chosen in SetContentType, so that the
        /// setters need no switch of their own.
        /// </summary>
        private class CollectiblesControlState
        {
            public BitmapTextNode UserNameBitmap { get; set; }

            public BitmapTextNode PackageNameBitmap { get; set; }

            public BitmapTextNode MessageBitmap { get; set; }

            public Action SetDefaultView { get; set; }

            public Action SetTemplateView { get; set; }
        }

        #endregion
    }
}
