/*
 * Wraps a jackpot popup scene that shows a total-win figure and turns closing into one OnClosed
 * event. InitializeComponents binds three scene nodes by id, then OnInitialize attaches the same
 * handler to the back button's Clicked event and to OnNavigatedBack. OnDeinitialize removes both
 * in reverse order. The Page_ and BackButton_Up methods push named events into the page and button
 * state machines.
 */
using System;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UI.UserInterface.ExternalBonusGame.Bonus277
{
    [DynamicSceneResource("SlotBonuses/Bonus{277}/jackpotPopup.object")]
    public class Bonus277FinalJackpotPopup : PopupV3Layout<Unit>
    {
        /// <summary>
        /// Raised through OnPopupClosed both for a back-button click and for navigation back; with
        /// no subscriber the null-conditional call does nothing.
        /// </summary>
        public event Action OnClosed;
        /// <summary>
        /// These values are the same strings that Page_MiniTxt through Page_MegaTxt and
        /// BackButton_Up send as literals, so a rename must be made in both places.
        /// </summary>
        public static class States
        {
            public const string MiniTxt = "mini_txt";
            public const string MinorTxt = "minor_txt";
            public const string MajorTxt = "major_txt";
            public const string GrandTxt = "grand_txt";
            public const string MegaTxt = "mega_txt";
            public const string Up = "up";
        }

        /// <summary>
        /// Set by InitializeComponents from the scene by id; they stay null until then, and
        /// OnInitialize would throw on a null _back_button.
        /// </summary>
        protected ControlNode _page;
        protected ButtonNode _back_button;
        protected BitmapTextNode _totalWin_text;

        public Bonus277FinalJackpotPopup(ContainerNode node) : base(node)
        {
        }

        /// <summary>
        /// Base initialization runs first, then the handlers are attached.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();
            _back_button.Clicked += OnPopupClosed;
            OnNavigatedBack += OnPopupClosed;
        }

        /// <summary>
        /// Handlers are detached before the base teardown, in the reverse order of OnInitialize, so
        /// the popup no longer holds them once it is torn down.
        /// </summary>
        protected override void OnDeinitialize()
        {
            OnNavigatedBack -= OnPopupClosed;
            _back_button.Clicked -= OnPopupClosed;
            base.OnDeinitialize();
        }

        /// <summary>
        /// Formats the value with the Monosyne.Ext comma-separated extension and replaces the whole
        /// text.
        /// </summary>
        public void SetTotalWin(double value)
        {
            _totalWin_text.TextRenderer.Text = value.ToCommaSeparatedString();
        }

        private void OnPopupClosed()
        {
            OnClosed?.Invoke();
        }

        /// <summary>
        /// Each Page_ method sends one event to the page state machine. What the scene shows next
        /// depends on that state machine's setup.
        /// </summary>
        public void Page_MiniTxt()
        {
            _page.StateMachine.SendEvent("mini_txt");
        }
        public void Page_MinorTxt()
        {
            _page.StateMachine.SendEvent("minor_txt");
        }
        public void Page_MajorTxt()
        {
            _page.StateMachine.SendEvent("major_txt");
        }
        public void Page_GrandTxt()
        {
            _page.StateMachine.SendEvent("grand_txt");
        }
        public void Page_MegaTxt()
        {
            _page.StateMachine.SendEvent("mega_txt");
        }
        public void BackButton_Up()
        {
            _back_button.StateMachine.SendEvent("up");
        }

        /// <summary>
        /// Fields are looked up before the base call.
        /// </summary>
        protected override void InitializeComponents()
        {
            _page = _sceneObject.FindById<ControlNode>("page");
            _back_button = _sceneObject.FindById<ButtonNode>("back_button");
            _totalWin_text = _sceneObject.FindById<BitmapTextNode>("totalWin_text");
            base.InitializeComponents();
        }
    }
}
