using System.Linq;
using Monosyne.Events;
using Monosyne.Ext.Utils;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UserInterface.Popups
{
    /// <summary>
    /// The popup of a title, lines of text and up to two buttons that the screen factory fills for each of its preset
    /// messages. The OK button closes it with true, the cancel button (and the close button, through the popup's close behaviour) with false. Lines beyond the scene's
    /// line nodes are not shown; a button that is given no name is hidden. With special support, seven taps on the
    /// title send the logs.
    /// </summary>
    [SceneResource("Popups/sceneGeneric.object")]
    public class GenericPopup : SpecialSupportPopup<bool>, IGenericPopup
    {
        private const int LinesCount = 3;

        private readonly SoundManager _soundManager;

        protected ControlNode _popup;
        protected BitmapTextNode _title;
        protected BitmapTextNode[] _lines;
        protected ButtonNode _okBtn;
        protected ButtonNode _cancelBtn;
        protected ButtonNode _closeBtn;

        public GenericPopup(ContainerNode node, SoundManager soundManager, ILogSenderWithPopup logSender) : base(node, logSender)
        {
            _soundManager = soundManager;
        }

        public bool HasNoChoices => !_okBtn.Visible && !_cancelBtn.Visible && !_closeBtn.Visible;

        public IGenericPopup WithTitle(string title)
        {
            _title.TextRenderer.Text = title;
            return this;
        }

        public IGenericPopup WithText(params string[] lines)
        {
            for (var i = 0; i < _lines.Length; i++)
            {
                _lines[i].TextRenderer.Text = i < lines.Length ? lines[i] : string.Empty;
                _lines[i].Visible = i < lines.Length;
            }
            return this;
        }

        public IGenericPopup WithButtons(params string[] buttons)
        {
            SetButton(_okBtn, buttons.ElementAtOrDefault(0));
            SetButton(_cancelBtn, buttons.ElementAtOrDefault(1));
            return this;
        }

        public IGenericPopup WithoutCloseButton()
        {
            _closeBtn.Hidden = true;
            _closeBtn.Visible = false;
            return this;
        }

        public IGenericPopup WithoutButtons()
        {
            return WithButtons();
        }

        public IGenericPopup WithSpecialSupport()
        {
            AddTouchHook(_title).TouchEvent += (o, e) => e.FilterEvent<TouchEvent>(OnSendLogItemClick);
            return this;
        }

        protected override void InitializeComponents()
        {
            _popup = _sceneObject.FindById<ControlNode>("Popup");
            _title = _popup.FindById<BitmapTextNode>("Title");
            _lines = Enumerable.Range(0, LinesCount).Select(i => _popup.FindById<BitmapTextNode>("line" + i)).ToArray();
            _okBtn = _popup.FindById<ButtonNode>("OkBtn");
            _cancelBtn = _popup.FindById<ButtonNode>("CancelBtn");
            _closeBtn = _popup.FindById<ButtonNode>("CloseBtn");

            base.InitializeComponents();
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _soundManager.Subscribe(_okBtn);
            _soundManager.Subscribe(_cancelBtn);
            _okBtn.Clicked += OkBtnOnClicked;
            _cancelBtn.Clicked += CancelBtnOnClicked;
        }

        /// <summary>
        /// The title is hooked only when WithSpecialSupport asks for it.
        /// </summary>
        protected override void SubscribeOnSendLogItemClick()
        {
        }

        private static void SetButton(ButtonNode button, string name)
        {
            button.Visible = name != null;
            button.Hidden = name == null;
            if (name != null)
                button.FindById<BitmapTextNode>("BtnName").TextRenderer.Text = name;
        }

        private void OkBtnOnClicked()
        {
            Close(true);
        }

        private void CancelBtnOnClicked()
        {
            Close(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _soundManager.Unsubscribe(_okBtn);
                _soundManager.Unsubscribe(_cancelBtn);
            }
            base.Dispose(disposing);
        }
    }
}
