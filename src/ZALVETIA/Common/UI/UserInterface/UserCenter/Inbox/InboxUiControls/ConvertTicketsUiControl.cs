/*
 * Shows a coin amount on a single tickets-to-coins button and reports clicks. OnInitialize
 * subscribes the click handler; a click detaches it and raises OnTicketsConvertButtonClicked with
 * the current Strategy, so further clicks raise nothing until SubscribeButton is called again.
 * SetCollectButtonState switches the button between its "dis" and "up" states.
 */
using System;
using ZALVETIA.Common.UI.Model.Inbox;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Images;
using Slots.Common.Scene;
using Slots.Common.Scene.Resources;
using Slots.Common.Utils;

namespace ZALVETIA.Common.UI.UserInterface.UserCenter.Inbox.InboxUiControls
{
    [SceneResource(@"UserInbox/TabContentPane/ticketsToCoins.object")]
    public sealed partial class ConvertTicketsUiControl : ScrollItemUiControl, ICollectCoinsUiControl
    {
        #region Private fields

        private readonly ILoadImageHelper _loadImageHelper;
        
        #endregion

        #region Public properties

        public IInboxItemHandlingStrategy Strategy { get; set; }
        
        #endregion

        #region Events
        
        public event Action<IInboxItemHandlingStrategy> OnTicketsConvertButtonClicked;
        
        #endregion

        #region Constructors

        public ConvertTicketsUiControl(ContainerNode root, ILoadImageHelper loadImageHelper)
            : base(root)
        {
            _loadImageHelper = loadImageHelper;
            // Labels the helper with this class's name; the helper is also disposed with the
            // control.
            _loadImageHelper.Tag = nameof(ConvertTicketsUiControl);
        }

        #endregion

        #region Protected methods

        protected sealed override void OnInitialize()
        {
            base.OnInitialize();
            SubscribeButton();
        }

        #endregion

        #region ICollectCoinsUiControl implementation

        public void SetCoinsValue(double value)
        {
            // The amount is written in short notation with the pattern "0.#", which allows at most
            // one decimal digit.
            _coinsValue.TextRenderer.Text = value.ToShortNotation("0.#");
        }

        /// <summary>
        /// true sends "dis" to the button and false sends "up".
        /// </summary>
        public void SetCollectButtonState(bool isCollect)
        {
            (isCollect ? (Action) ButtonTicketsToCoins_Dis : ButtonTicketsToCoins_Up)();
        }

        #endregion
        
        #region Private methods
        
        /// <summary>
        /// Public so that callers can re-enable the click event after a click has detached the
        /// handler.
        /// </summary>
        public void SubscribeButton()
        {
            _buttonTicketsToCoins.Clicked += ButtonOpenClicked;
        }

        private void UnSubscribeButton()
        {
            _buttonTicketsToCoins.Clicked -= ButtonOpenClicked;
        }

        private void ButtonOpenClicked()
        {
            // Detaching before raising keeps a second click from raising the event again while the
            // first is handled.
            UnSubscribeButton();
            OnTicketsConvertButtonClicked?.Invoke(Strategy);
        }

        /// <summary>
        /// Strategy and the image helper are disposed only on the disposing path, before the base
        /// class cleanup.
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
    }
}
