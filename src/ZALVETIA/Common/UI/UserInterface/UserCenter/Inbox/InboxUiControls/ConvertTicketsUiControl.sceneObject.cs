/*
 * Resolves the tickets-to-coins button and its coin text from the scene object, and sends the
 * button's "up" and "dis" state events.
 */
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;

namespace ZALVETIA.Common.UI.UserInterface.UserCenter.Inbox.InboxUiControls
{
    public partial class ConvertTicketsUiControl
    {
        #region Sub-classes

        /// <summary>
        /// Event names matching the two literal strings that the button state methods send.
        /// </summary>
        public static class States
        {
            public const string Up = "up";

            public const string Dis = "dis";
        }

        #endregion

        #region Protected fields

        protected ControlNode _root;
        protected ButtonNode _buttonTicketsToCoins;
        protected BitmapTextNode _coinsValue;

        #endregion
        
        #region State switching methods

        public void ButtonTicketsToCoins_Up()
        {
            _buttonTicketsToCoins.StateMachine.SendEvent("up");
        }

        public void ButtonTicketsToCoins_Dis()
        {
            _buttonTicketsToCoins.StateMachine.SendEvent("dis");
        }

        #endregion

        protected override void InitializeComponents()
        {
            _root = _sceneObject.FindById<ControlNode>("root");
            _buttonTicketsToCoins = _root.FindById<ButtonNode>("ButtonTicketsToCoins");
            // The coin text is a child of the button, so it is looked up under the button and not
            // under root.
            _coinsValue = _buttonTicketsToCoins.FindById<BitmapTextNode>("CoinsValue");

            // Runs after the fields are assigned, so base initialization sees the resolved nodes.
            base.InitializeComponents();
        }
    }
}
