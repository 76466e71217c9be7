/*
 * Shows the final win popup for bonus 281, with the total win and a page that switches between a
 * coins view and jackpot views 0 to 4. InitializeComponents looks up the page, back button and
 * total text before the base setup runs. OnInitialize then subscribes Close to the back button's
 * click, and OnDeinitialize removes it. Every visual change is made by sending a string event from
 * States to the state machine of the page or the back button.
 */
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UI.UserInterface.ExternalBonusGame.Bonus281
{
    /// <summary>
    /// The attribute names the scene object that supplies this popup's node tree.
    /// </summary>
    [DynamicSceneResource("SlotBonuses/Bonus{281}/winPopup.object")]
    public class Bonus281FinalPopup : PopupV3Layout<Unit>
    {
        /// <summary>
        /// These strings must match the state or event names in the scene's state machines, or the
        /// events select nothing.
        /// </summary>
        public static class States
        {
            public const string Jackpot0 = "jackpot_0";
            public const string Jackpot1 = "jackpot_1";
            public const string Jackpot2 = "jackpot_2";
            public const string Jackpot3 = "jackpot_3";
            public const string Jackpot4 = "jackpot_4";
            
            public const string Coins = "coins";
            public const string Up = "up";
        }

        protected ControlNode _page;
        protected ButtonNode _back_button;
        protected BitmapTextNode _totalWin_text;
        
        public Bonus281FinalPopup(ContainerNode node) : base(node) { }
        
        protected override void OnInitialize()
        {
            base.OnInitialize();

            // This pairs with the unsubscribe in OnDeinitialize, so Close is attached once per
            // initialize cycle.
            _back_button.Clicked += Close;
        }

        protected override void OnDeinitialize()
        {
            _back_button.Clicked -= Close;
            
            base.OnDeinitialize();
        }

        public void SetTotalWin(double value)
        {
            _totalWin_text.TextRenderer.Text = value.ToCommaSeparatedString();
        }

        public void SetJackpotPage(int index)
        {
            // A negative index selects the coins page, so -1 gives "coins" and 2 gives
            // "jackpot_2". Any index of zero or more is formatted without a bound check.
            var state = index < 0 ? States.Coins : $"jackpot_{index}";
            _page.PostStateMachineEvent(state);
        }

        public void Page_Jackpot0()
        {
            _page.StateMachine.SendEvent(States.Jackpot0);
        }
        
        public void Page_Jackpot1()
        {
            _page.StateMachine.SendEvent(States.Jackpot1);
        }
        
        public void Page_Jackpot2()
        {
            _page.StateMachine.SendEvent(States.Jackpot2);
        }
        
        public void Page_Jackpot3()
        {
            _page.StateMachine.SendEvent(States.Jackpot3);
        }
        
        public void Page_Jackpot4()
        {
            _page.StateMachine.SendEvent(States.Jackpot4);
        }

        public void Page_Coins()
        {
            _page.StateMachine.SendEvent(States.Coins);
        }
        
        public void BackButton_Up()
        {
            _back_button.StateMachine.SendEvent(States.Up);
        }

        protected override void InitializeComponents()
        {
            // The back button and total text are searched under the page, so the page has to be
            // found first.
            _page = _sceneObject.FindById<ControlNode>("page");
            _back_button = _page.FindById<ButtonNode>("back_button");
            _totalWin_text = _page.FindById<BitmapTextNode>("totalWin_text");
            
            base.InitializeComponents();
        }
        
    }
}
