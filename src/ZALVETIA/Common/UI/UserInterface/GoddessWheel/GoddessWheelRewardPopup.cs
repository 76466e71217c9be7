/*
 * Shows a reward popup and reports when its activate button is pressed. InitializeComponents finds
 * the popup's nodes by id. SetPopupReward then picks a visual reward state from a reward type
 * string and writes the amount, either as hours text or as a shortened coin value. Every visual
 * change is a named event, kept in States, sent to one node's state machine. Pressing the activate
 * button raises ActivateClicked and then closes the popup with Unit.Nothing as its result.
 */
using Monosyne.Scene.V3;
using System;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Slots.Common.Scene.Resources;

using Monosyne;
using Monosyne.Fsm;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Utils;

namespace ZALVETIA.Common.UI.UserInterface.GoddessWheel
{
    [SceneResource("GoddessWheel/BenefitRewardPopup/scenePopup.object")]
    public class GoddessWheelRewardPopup : PopupV3Layout<Unit>
    {
        /// <summary>
        /// Custom numeric format with up to two rounded decimals and no trailing zeros, so 2.5
        /// gives "2.5" and 3.456 gives "3.46". The decimal separator follows the current culture,
        /// since ToString is called without a format provider.
        /// </summary>
        private const string HoursFormat = "#.##";
        
        protected ControlNode _benefitPopup;
        
        protected ButtonNode _activateBtn;
        
        protected ControlNode _surpriseWedge;
        
        protected ControlNode _rewardStates;
        
        protected ControlNode _btnStatesTxt;
        
        protected BitmapTextNode _rewardTxtHours;
        
        protected ContainerNode _cashBackIndication;
        
        protected BitmapTextNode _rewardCoinsValue;
        
        protected BitmapTextNode _youValueTxt;
        
        protected BitmapTextNode _cashBackTxt;
        
        public event Action ActivateClicked;
        
        public GoddessWheelRewardPopup(ContainerNode node) : base(node)
        {
        }

        /// <summary>
        /// The type string is matched by case-sensitive equality. Any type not listed, null
        /// included, is treated as coins and also switches the button text to the claim state.
        /// SetRewardAmount then writes the amount, but it accepts only the listed hour types and
        /// "COINS". Any other type has therefore already changed both visual states before the
        /// exception is thrown there.
        /// </summary>
        public void SetPopupReward(string rewardType, double rewardAmount)
        {
            switch (rewardType)
            {
                case "BOOST":
                    RewardStates_BoostMode();
                    break;
                case "ULTRA_BOOST":
                    RewardStates_UltraBoost();
                    break;
                case "DOUBLE_XP":
                    RewardStates_DoubleXp();
                    break;
                case "TRIPLE_XP":
                    RewardStates_TripleXp();
                    break;
                case "QUAD_XP":
                    RewardStates_QuadXp();
                    break;
                case "EXPRESS_LOBBY_BONUS":
                    RewardStates_ExpressLobbyBonus();
                    break;
                case "DOUBLE_FRIENDS_GIFT":
                    RewardStates_DoubleFriendGifts();
                    break;
                case "TRIPLE_FRIENDS_GIFT":
                    RewardStates_TripleFriendGifts();
                    break;
                case "MEGA_LOBBY_BONUS":
                    RewardStates_MegaBonus();
                    break;
                default: // Coins
                    BtnStatesTxt_Claim();
                    RewardStates_Coins();
                    break;
            }

            SetRewardAmount(rewardType, rewardAmount);
        }

        /// <summary>
        /// Chooses which text node gets the amount: the nine hour-based types share
        /// _rewardTxtHours, while "COINS" goes to _rewardCoinsValue through ToShortenedStringEx.
        /// Only the chosen node's text changes; the other node keeps whatever it showed before.
        /// </summary>
        private void SetRewardAmount(string groupType, double rewardAmount)
        {
            switch (groupType)
            {
                case "BOOST":
                case "DOUBLE_XP":
                case "TRIPLE_XP":
                case "QUAD_XP":
                case "EXPRESS_LOBBY_BONUS":
                case "MEGA_LOBBY_BONUS":
                case "DOUBLE_FRIENDS_GIFT":
                case "TRIPLE_FRIENDS_GIFT":
                case "ULTRA_BOOST":
                    _rewardTxtHours.TextRenderer.Text = FormatHours(rewardAmount);
                    break;
                case "COINS":
                    _rewardCoinsValue.TextRenderer.Text = rewardAmount.ToShortenedStringEx();
                    break;
                default:
                    // An unmatched type, such as lowercase "coins", ends here with an
                    // ArgumentOutOfRangeException naming groupType.
                    throw new ArgumentOutOfRangeException(nameof(groupType), $"GoddessWheelRewardPopup can't parse specific {nameof(groupType)}'");
            }
        }

        /// <summary>
        /// Singular or plural is chosen from the truncated integer part: 1 gives "1 HOUR" and 2.5
        /// gives "2.5 HOURS".
        /// </summary>
        private string FormatHours(double hr) => hr.ToString(HoursFormat) + ((int) hr == 1 ? " HOUR" : " HOURS");

        protected override void OnInitialize()
        {
            base.OnInitialize();
                
            // _activateBtn must already have been found by InitializeComponents for this
            // subscription to work.
            _activateBtn.Clicked += ActivateBtnOnClicked;
        }

        private void ActivateBtnOnClicked()
        {
            // ActivateClicked subscribers run before Close is called, and the popup then ends with
            // Unit.Nothing because it carries no result value.
            ActivateClicked?.Invoke();
            Close(Unit.Nothing);
        }

        /// <summary>
        /// Event names sent to the state machines of the popup's nodes. SetPopupReward never
        /// chooses CashBack, CoinsExtraSpin or the three UltraZone events; they are sent only
        /// through their own public methods.
        /// </summary>
        public static class States
        {
            public const string Up="up";
    
            public const string Activate="activate";
    
            public const string Claim="claim";
            
            public const string HideWedge="hideWedge";
            
            public const string ShowWedge="showWedge";
            
            public const string CashBack="cash_back";
            
            public const string BoostMode="boost_mode";
            
            public const string Coins="coins";
            
            public const string CoinsExtraSpin="coins_extra_spin";
            
            public const string DoubleFriendGifts="double_friend_gifts";
            
            public const string DoubleXp="double_xp";
            
            public const string ExpressLobbyBonus="express_lobby_bonus";
            
            public const string QuadXp="quad_xp";
            
            public const string TripleXp="triple_xp";
            
            public const string UltraBoost="ultra_boost";
            
            public const string UltraZoneBlue="ultra_zone_blue";
            
            public const string UltraZoneGold="ultra_zone_gold";
            
            public const string UltraZonePink="ultra_zone_pink";
            
            public const string TripleFriendGifts="triple_friend_gifts";
            
            public const string MegaBonus="mega_bonus";
        }

        /// <summary>
        /// Sends "up" to the activate button's own state machine, not to its text node or the
        /// reward nodes.
        /// </summary>
        public void ActivateBtn_Up()
        {
            _activateBtn.StateMachine.SendEvent(States.Up);
        }

        public void BtnStatesTxt_Activate()
        {
            _btnStatesTxt.StateMachine.SendEvent(States.Activate);
        }

        public void BtnStatesTxt_Claim()
        {
            _btnStatesTxt.StateMachine.SendEvent(States.Claim);
        }

        /// <summary>
        /// Wedge visibility is kept apart from the reward state. SetPopupReward never changes it,
        /// so callers set it with these two methods.
        /// </summary>
        public void SurpriseWedge_HideWedge()
        {
            _surpriseWedge.StateMachine.SendEvent(States.HideWedge);
        }

        public void SurpriseWedge_ShowWedge()
        {
            _surpriseWedge.StateMachine.SendEvent(States.ShowWedge);
        }

        public void RewardStates_CashBack()
        {
            _rewardStates.StateMachine.SendEvent(States.CashBack);
        }

        public void RewardStates_BoostMode()
        {
            _rewardStates.StateMachine.SendEvent(States.BoostMode);
        }

        public void RewardStates_Coins()
        {
            _rewardStates.StateMachine.SendEvent(States.Coins);
        }

        public void RewardStates_CoinsExtraSpin()
        {
            _rewardStates.StateMachine.SendEvent(States.CoinsExtraSpin);
        }

        public void RewardStates_DoubleFriendGifts()
        {
            _rewardStates.StateMachine.SendEvent(States.DoubleFriendGifts);
        }

        public void RewardStates_DoubleXp()
        {
            _rewardStates.StateMachine.SendEvent(States.DoubleXp);
        }

        public void RewardStates_ExpressLobbyBonus()
        {
            _rewardStates.StateMachine.SendEvent(States.ExpressLobbyBonus);
        }

        public void RewardStates_QuadXp()
        {
            _rewardStates.StateMachine.SendEvent(States.QuadXp);
        }

        public void RewardStates_TripleXp()
        {
            _rewardStates.StateMachine.SendEvent(States.TripleXp);
        }

        public void RewardStates_UltraBoost()
        {
            _rewardStates.StateMachine.SendEvent(States.UltraBoost);
        }

        public void RewardStates_UltraZoneBlue()
        {
            _rewardStates.StateMachine.SendEvent(States.UltraZoneBlue);
        }

        public void RewardStates_UltraZoneGold()
        {
            _rewardStates.StateMachine.SendEvent(States.UltraZoneGold);
        }

        public void RewardStates_UltraZonePink()
        {
            _rewardStates.StateMachine.SendEvent(States.UltraZonePink);
        }

        public void RewardStates_TripleFriendGifts()
        {
            _rewardStates.StateMachine.SendEvent(States.TripleFriendGifts);
        }

        public void RewardStates_MegaBonus()
        {
            _rewardStates.StateMachine.SendEvent(States.MegaBonus);
        }

        /// <summary>
        /// Lookups are nested: the reward text nodes sit under rewardStates, btnStatesTxt under
        /// activateBtn and cashBackTxt under cashBackIndication, so each parent must be found
        /// before its children. The fields are all set before base.InitializeComponents is called.
        /// </summary>
        protected override void InitializeComponents()
        {
            _benefitPopup = _sceneObject.FindById<ControlNode>("benefitPopup");
            _activateBtn = _benefitPopup.FindById<ButtonNode>("activateBtn");
            _surpriseWedge = _benefitPopup.FindById<ControlNode>("surpriseWedge");
            _rewardStates = _benefitPopup.FindById<ControlNode>("rewardStates");
            _btnStatesTxt = _activateBtn.FindById<ControlNode>("btnStatesTxt");
            _rewardTxtHours = _rewardStates.FindById<BitmapTextNode>("rewardTxtHours");
            _cashBackIndication = _rewardStates.FindById<ContainerNode>("cashBackIndication");
            _rewardCoinsValue = _rewardStates.FindById<BitmapTextNode>("rewardCoinsValue");
            _youValueTxt = _rewardStates.FindById<BitmapTextNode>("youValueTxt");
            _cashBackTxt = _cashBackIndication.FindById<BitmapTextNode>("cashBackTxt");
            base.InitializeComponents();
        }
    }
}
