/*
 * Email entry popup that forwards its controls as events and leaves the decisions to its owner.
 * Typing raises EmailTextChanged, save passes the current text, close only raises
 * CloseButtonClicked, and ClosePopup closes with true. The owner switches the error message and
 * its type through the four state methods, and PostInitialize must set the background address
 * before LoadAsync loads it into BackgroundHolder.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Images;
using Slots.Common.Scene.Resources;
using ZALVETIA.Common.UI.UserInterface.Popups;

namespace ZALVETIA.Common.UserInterface.Popups.InApp
{
    /// <summary>
    /// The in-app popup where the player leaves an email address: it reports the typed text on save and each change
    /// of it; the caller checks the address, shows the error of its kind, and closes the popup. The background is
    /// the image at the address given after initialization, which LoadAsync downloads.
    /// </summary>
    [SceneResource("Popups/InApp/sceneEmailRecord.object")]
    public class EmailRecordInAppPopup : PopupV3Layout<bool>, IEmailRecordInAppPopup
    {
        /// <summary>
        /// These are event names sent to the error message and error type state machines, so the
        /// scene must define them.
        /// </summary>
        public static class States
        {
            public const string Show = "Show";
            public const string Hide = "Hide";
            public const string General = "General";
            public const string Empty = "Empty";
        }

        protected ControlNode _emailRecord;
        protected BitmapTextEditNode _emailText;
        protected ButtonNode _saveBtn;
        protected ButtonNode _closeBtn;
        protected ControlNode _errorMsg;
        protected ControlNode _errorType;
        protected ContainerNode _backgroundHolder;

        private readonly ILoadImageHelper _loadImageHelper;
        private string _backgroundImageUrl;

        public EmailRecordInAppPopup(ContainerNode node, ILoadImageHelper loadImageHelper) : base(node)
        {
            _loadImageHelper = loadImageHelper;
        }

        public event Action EmailTextChanged;
        public event Action<string> SaveButtonClicked;
        public event Action CloseButtonClicked;
        public event Action<InAppResult<bool>> Closed;

        /// <summary>
        /// FadeOut is fixed at 0.35, and game sounds are not stopped for this popup.
        /// </summary>
        public float FadeOut => 0.35f;
        public bool StopGameSounds => false;

        /// <summary>
        /// Exposes the base popup's cancellation token.
        /// </summary>
        public CancellationToken CancellationToken => _cancelationToken;

        public void PostInitialize(string backgroundImageUrl)
        {
            _backgroundImageUrl = backgroundImageUrl;
        }

        /// <summary>
        /// Downloads the background; false when it could not be had.
        /// </summary>
        public Task<bool> LoadAsync(CancellationToken cancellation = default(CancellationToken))
        {
            // Uses the address from PostInitialize; without that call the address is null.
            return _loadImageHelper.LoadImageAsync(_backgroundHolder, _backgroundImageUrl, true, cancellation);
        }

        public void ErrorMsg_Show()
        {
            _errorMsg.StateMachine.SendEvent(States.Show);
        }

        public void ErrorMsg_Hide()
        {
            _errorMsg.StateMachine.SendEvent(States.Hide);
        }

        public void ErrorType_General()
        {
            _errorType.StateMachine.SendEvent(States.General);
        }

        public void ErrorType_Empty()
        {
            _errorType.StateMachine.SendEvent(States.Empty);
        }

        /// <summary>
        /// Closes with true: the address was saved.
        /// </summary>
        public void ClosePopup()
        {
            Close(true);
        }

        protected override void InitializeComponents()
        {
            _emailRecord = _sceneObject.FindById<ControlNode>("EmailRecord");
            _emailText = _emailRecord.FindById<BitmapTextEditNode>("EmailText");
            _saveBtn = _emailRecord.FindById<ButtonNode>("SaveBtn");
            _closeBtn = _emailRecord.FindById<ButtonNode>("CloseBtn");
            _errorMsg = _emailRecord.FindById<ControlNode>("ErrorMsg");
            // ErrorType is looked up under ErrorMsg and the other nodes under EmailRecord, and all
            // are found before base.InitializeComponents runs.
            _errorType = _errorMsg.FindById<ControlNode>("ErrorType");
            _backgroundHolder = _emailRecord.FindById<ContainerNode>("BackgroundHolder");

            base.InitializeComponents();
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Every close, from ClosePopup or from the base popup, is reported through Closed,
            // with the popup's result used for both values of InAppResult.
            OnClosed += result => Closed?.Invoke(new InAppResult<bool>(result, result));
            // Only the fact of a change is reported; handlers get no text from this event.
            _emailText.TextLineRenderer.TextChanged += text => EmailTextChanged?.Invoke();
            // The text is read at the moment of the click, so the handler gets what is in the
            // field, empty included.
            _saveBtn.Clicked += () => SaveButtonClicked?.Invoke(_emailText.TextLineRenderer.Text);
            // Clicking close does not close the popup here; a handler of CloseButtonClicked
            // decides.
            _closeBtn.Clicked += () => CloseButtonClicked?.Invoke();
        }
    }
}
