/*
 * Drives one star store offer, shown as either a coin reward or a common reward slot, plus a
 * buttons area that switches between a countdown timer and a purchase button. Callers choose the
 * reward kind with an isCoins flag, and each state method sends a named event to the state machine
 * on the matching scene node. The timer text setters and SwitchToHoursMinutesSecondsState
 * implement the timer interfaces, while SetPaid moves the buttons area back to its button state.
 * Clicks on the purchase button surface through PurchaseClicked.
 */
using ZALVETIA.Common.UI.UserInterface.Lobby;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using System;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.StarStore
{
    [DynamicSceneResource("{RomanRiddle}/StarStore/storeItem.object", SceneAspect.None)]
    [NotUniquePerMoment(6)]
    public class StarStoreItemUiControl : LayoutElementUiControl, IHoursMinutesSecondsTimer, IFormatTimer
    {
        protected ControlNode _rewardItemCoins;
        protected ControlNode _rewardCommonItems;
        protected ControlNode _title;
        protected ControlNode _buttons;

        protected ColorCorrectionNode _coins;
        protected ColorCorrectionNode _chestHolder;

        protected BitmapTextNode _txt;
        protected BitmapTextNode _seconds;
        protected BitmapTextNode _minutes;
        protected BitmapTextNode _hours;
        protected ButtonNode _purchaseButton;
        protected BitmapTextNode _prizeTxt;

        /// <summary>
        /// Raised once for each click on the purchase button.
        /// </summary>
        public event Action PurchaseClicked;

        public StarStoreItemUiControl(Monosyne.Scene.V3.Layout.BoundsLayoutElementNode rootNode)
            : base(rootNode)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Forwards the click through a null-conditional invoke, so clicks made while nothing
            // is subscribed are dropped.
            _purchaseButton.Clicked += () => 
            {
                PurchaseClicked?.Invoke(); 
            };
        }

        /// <summary>
        /// Holder for the common reward that should be filled with a prefab.
        /// </summary>
        public ContainerNode CommonRewardHolder { get { return _chestHolder; } }

        public void SetDescription(string description)
        {
            _txt.TextRenderer.Text = description;
        }

        /// <summary>
        /// Sets reward item state. If false sets common chest, if true sets coins.
        /// </summary>
        public void SetRewardState(bool isCoins)
        {
            // Sends an event to the slot that is not chosen: for coins the common-items node gets
            // Empty, otherwise the coins node gets Default.
            if(isCoins)
            {
                RewardCommonItems_Empty();
            }
            else
            {
                RewardItemCoins_Default();
            }
        }

        public void SetFree()
        {
            // Overwrites any price set earlier, because SetPrice writes to the same text node.
            _prizeTxt.TextRenderer.Text = "FREE";
        }

        public void SetPrice(string price)
        {
            // The dollar sign is appended after the value, so "4.99" is shown as "4.99$".
            _prizeTxt.TextRenderer.Text = price + "$";
        }

        public void SetPaid()
        {
            // Switches the buttons area to its Button state, which undoes
            // SwitchToHoursMinutesSecondsState.
            Buttons_Button();
        }

        // States
        public void RewardItemCoins_Default()
        {
            _rewardItemCoins.StateMachine.SendEvent(States.Default);
        }

        public void RewardItemCoins_Active()
        {
            _rewardItemCoins.StateMachine.SendEvent(States.Active);
        }

        public void RewardItemCoins_Inactive()
        {
            _rewardItemCoins.StateMachine.SendEvent(States.Inactive);
        }

        public void RewardCommonItems_Empty()
        {
            _rewardCommonItems.StateMachine.SendEvent(States.Empty);
        }

        public void RewardCommonItems_Active()
        {
            _rewardCommonItems.StateMachine.SendEvent(States.Active);
        }

        public void RewardCommonItems_Inactive()
        {
            _rewardCommonItems.StateMachine.SendEvent(States.Inactive);
        }

        public void Buttons_Timer()
        {
            _buttons.StateMachine.SendEvent(States.Timer);
        }

        public void Buttons_Button()
        {
            _buttons.StateMachine.SendEvent(States.Button);
        }

        public void PurchaseButton_Up()
        {
            _purchaseButton.StateMachine.SendEvent(States.Up);
        }

        public void PurchaseButton_Dimmed()
        {
            _purchaseButton.StateMachine.SendEvent(States.Dimmed);
        }

        /// <summary>
        /// The seconds, minutes and hours setters are write-only and copy the given string into
        /// their text node as is; a timer fills them in before or after the switch to the timer
        /// state.
        /// </summary>
        public string SecondsText
        {
            set
            {
                _seconds.TextRenderer.Text = value;
            }
        }

        public string MinutesText
        {
            set
            {
                _minutes.TextRenderer.Text = value;
            }
        }

        public string HoursText
        {
            set
            {
                _hours.TextRenderer.Text = value;
            }
        }

        /// <summary>
        /// Sends Timer to the buttons node, so the countdown state replaces the button state until
        /// SetPaid is called.
        /// </summary>
        public void SwitchToHoursMinutesSecondsState()
        {
            Buttons_Timer();
        }

        /// <summary>
        /// Sends Active to the reward node chosen by isCoins, then dims the purchase button.
        /// </summary>
        public void DisableReward(bool isCoins)
        {
            if (isCoins)
            {
                RewardItemCoins_Active();
            }
            else
            {
                RewardCommonItems_Active();
            }
            PurchaseButton_Dimmed();
        }

        /// <summary>
        /// Same reward node events as DisableReward; the two methods differ only in the final
        /// button event, Up here and Dimmed there.
        /// </summary>
        public void EnableReward(bool isCoins)
        {
            if (isCoins)
            {
                RewardItemCoins_Active();
            }
            else
            {
                RewardCommonItems_Active();
            }
            PurchaseButton_Up();
        }

        /// <summary>
        /// Sends Inactive to the chosen reward node and dims the purchase button, which is the
        /// state shown while a timer runs.
        /// </summary>
        public void SetTimerState(bool isCoins)
        {
            if (isCoins)
            {
                RewardItemCoins_Inactive();
            }
            else
            {
                RewardCommonItems_Inactive();
            }
            PurchaseButton_Dimmed();
        }

        public static class States
        {
            public const string Default = "default";
            public const string Active = "active";
            public const string Inactive = "inactive";
            public const string Empty = "empty";
            public const string Timer = "timer";
            public const string Button = "button";
            public const string Up = "up";
            public const string Dimmed = "dimmed";
        }

        protected override void InitializeComponents()
        {
            // Lookups are nested, so the parent nodes rewardItemCoins, rewardCommonItems, title
            // and buttons must be found before their children.
            _rewardItemCoins = _sceneObject.FindById<ControlNode>("rewardItemCoins");
            _rewardCommonItems = _sceneObject.FindById<ControlNode>("rewardCommonItems");
            _title = _sceneObject.FindById<ControlNode>("title");
            _buttons = _sceneObject.FindById<ControlNode>("buttons");
            _coins = _rewardItemCoins.FindById<ColorCorrectionNode>("coins");
            _chestHolder = _rewardCommonItems.FindById<ColorCorrectionNode>("chestHolder");
            _txt = _title.FindById<BitmapTextNode>("txt");
            _seconds = _buttons.FindById<BitmapTextNode>("seconds");
            _minutes = _buttons.FindById<BitmapTextNode>("minutes");
            _hours = _buttons.FindById<BitmapTextNode>("hours");
            // The price text is found inside the purchase button, so the button lookup has to come
            // first.
            _purchaseButton = _buttons.FindById<ButtonNode>("purchaseButton");
            _prizeTxt = _purchaseButton.FindById<BitmapTextNode>("prizeTxt");
            base.InitializeComponents();

        }
    }
}
