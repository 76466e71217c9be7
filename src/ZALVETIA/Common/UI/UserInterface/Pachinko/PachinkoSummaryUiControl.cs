/*
 * Drives a pachinko mini-game summary screen built from the scene object named in the attribute.
 * InitializeComponents resolves each named node from the scene tree into a field, and OnInitialize
 * then hooks the claim and redrop buttons to the ClaimPressed and ReplayPressed events. Callers
 * fill in the win amount, treat count, reward icon and prices through the setters, and switch
 * visuals by sending named events to each node's state machine. The event names are written as
 * literals in each method, so the States constants and those literals must be kept in step by
 * hand.
 */
#pragma warning disable 1591 // Missing XML comment warnings
using System;
using System.Threading.Tasks;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using Slots.Common.Utils;

namespace ZALVETIA.Common.UI.UserInterface.Pachinko
{
    /// <summary>
    /// Summary screen visual info
    /// </summary>
    [SceneResource("Pachinko/MiniGame/summaryScreen.object")]
    public class PachinkoSummaryUiControl : UiControl
    {
        /// <summary>
        /// Raised with ?.Invoke, so with no subscribers a click only has its local effect; for the
        /// claim button that means it is still disabled.
        /// </summary>
        public event Action ClaimPressed;
        public event Action ReplayPressed;

        /// <summary>
        /// Exposes the container resolved from "coinsAnimationHolder" so outside code can place
        /// coin animations inside the summary screen.
        /// </summary>
        public ContainerNode CoinsAnimationHolder { get { return _coinsAnimationHolder; } }

        protected ControlNode _summaryScreenStates; 
		protected ControlNode _glow; 
		protected SpriteNode _movieClip53; 
		protected ControlNode _titleStates; 
		protected ControlNode _rewardsTooltip; 
		protected ButtonNode _claimButton; 
		protected MultilineBitmapTextNode _winAmount; 
		protected ControlNode _infoText; 
		protected ControlNode _pocketText; 
		protected ContainerNode _coinsAnimationHolder; 
		protected ControlNode _bgSound; 
		protected ControlNode _treatRewrad; 
		protected ButtonNode _btnRedrop; 
		protected ControlNode _shelf; 
		protected SpriteNode _anim; 
		protected ControlNode _saleIndicator; 
		protected ControlNode _flashes; 
		protected ContainerNode _rewardTypeHolder; 
		protected BitmapTextNode _rewardTxt2; 
		protected BitmapTextNode _rewardTxt3; 
		protected MultilineBitmapTextNode _treatFormulaTxt; 
		protected BitmapTextNode _cost; 
		protected BitmapTextNode _was_price; 
		
		
		
		#region Estates Access
		/// <summary>
		/// State machine event names used by this screen. Some, such as "anim", "jackpot" and "up",
		/// are sent to more than one node. The methods below use matching literals instead of these
		/// constants, so renaming a constant does not change what they send.
		/// </summary>
		public static class States 
		{ 
			public const string ShowSummary = "show_summary";
			public const string ShowRedrop = "show_redrop";
			public const string ShowCutPrice = "show_cutPrice";
			public const string Splash = "splash";
			public const string Jackpot = "jackpot";
			public const string WinTitle = "win_title";
			public const string JackpotTitle = "jackpot_title";
			public const string Anim = "anim";
			public const string AnimLoop = "animLoop";
			public const string HideTooltip = "hideTooltip";
			public const string ShowTooltip = "showTooltip";
			public const string Up = "up";
			public const string Info1 = "info_1";
			public const string Info2 = "info_2";
			public const string Pocket = "pocket";
			public const string JpPocket = "jp_pocket";
			public const string NoSound = "noSound";
			public const string Medium = "medium";
			public const string Default = "default";
			public const string Appear = "appear";
			public const string Off = "off";
			public const string On = "on";
			
		} //States
		
		
        #endregion
        
        #region Constructor
        
        public PachinkoSummaryUiControl(AbstractNode rootNode)
            :    base(rootNode)
        {
        }
        
        #endregion Constructor
        
        #region Initialization

        /// <summary>
        /// Subscribes to the button clicks. It needs _claimButton and _btnRedrop to be set by
        /// InitializeComponents first, or the subscriptions dereference null.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();

            _claimButton.Clicked += OnClaimButtonClicked;
            _btnRedrop.Clicked += OnReplayButtonClicked;
        }

        /// <summary>
        /// Adds the icon under the reward tooltip's holder. Nothing here removes icons added
        /// earlier, so each call adds another child.
        /// </summary>
        public void SetRewardIcon(UiControl rewardIcon)
        {
            _rewardTypeHolder.AddChild(rewardIcon);    
        }

        /// <summary>
        /// The total is always written with comma grouping. The jackpot value alone picks the
        /// layout: for example, jackpotCoins 5000 switches to info_2 and jp_pocket and writes the
        /// jackpot and tube texts, while 0 or a negative value selects info_1 and pocket.
        /// </summary>
        public void SetCoinsRewardWithInfo(long totalCoins, long jackpotCoins, long tubeCoins)
        {
            _winAmount.TextRenderer.Text = totalCoins.ToCommaSeparatedString();

            if (jackpotCoins > 0)
            {
                InfoText_Info2();
                PocketText_JpPocket();
                _rewardTxt2.TextRenderer.Text = jackpotCoins.ToShortenedString(precision: 1, format: "#.#");
                // The tube amount is shown only on the jackpot layout; the second and third texts
                // both sit under _infoText.
                _rewardTxt3.TextRenderer.Text = tubeCoins.ToShortenedString(precision: 1, format: "#.#");
            }
            else
            {
                // In this branch tubeCoins is ignored and _rewardTxt2 and _rewardTxt3 keep
                // whatever text they had before.
                InfoText_Info1();
                PocketText_Pocket();
            }
        }

        /// <summary>
        /// Disables the claim button before raising ClaimPressed. No code in this class re-enables
        /// it, so after one claim it stays disabled for the life of this control.
        /// </summary>
        private void OnClaimButtonClicked()
        {
            _claimButton.Disabled = true;
            ClaimPressed?.Invoke();
        }

        /// <summary>
        /// Unlike claim, the redrop button is not disabled here, so each click raises ReplayPressed
        /// again.
        /// </summary>
        private void OnReplayButtonClicked()
        {
            ReplayPressed?.Invoke();
        }

        /// <summary>
        /// Writes the redrop price text as given; the text node lives inside the redrop button.
        /// </summary>
        public void SetCost(string cost)
        {
            _cost.TextRenderer.Text = cost;
        }
		
		/// <summary>
		/// The old price text sits under the sale indicator node, so it is shown or hidden by that
		/// node's on/off states.
		/// </summary>
		public void SetOldPrice(string oldPrice)
        {
            _was_price.TextRenderer.Text = oldPrice;
        }

        /// <summary>
        /// A positive count plays "appear" and shows the number, for example 3 shows "3". Zero or a
        /// negative count returns to "default" and shows "0", never a negative number.
        /// </summary>
        public void SetTreatsCount(int treatPoints)
        {
            if (treatPoints > 0)
            {
                TreatRewrad_Appear();
                _treatFormulaTxt.TextRenderer.Text = treatPoints.ToString();
            }
            else
            {
                TreatRewrad_Default();
                _treatFormulaTxt.TextRenderer.Text = "0";
            }
        }

        /// <summary>
        /// Unlike the SendEvent helpers below, this posts the event asynchronously and returns the
        /// Task, so callers can await the transition to the redrop offer.
        /// </summary>
        public Task ShowRedropOfferAsync()
        {
            return _summaryScreenStates.PostStateMachineEventAsync("show_redrop");
        }
			
		/// <summary>
		/// Asynchronous counterpart of SummaryScreenStates_ShowCutPrice, sending the same
		/// "show_cutPrice" event to the root states node.
		/// </summary>
		public Task ShowCutOffOfferAsync()
        {
            return _summaryScreenStates.PostStateMachineEventAsync("show_cutPrice");
        }
		
        #endregion

        #region State Machine Funcs
        
        /// <summary>
        /// Each helper in this region sends one fixed event to one node's state machine and returns
        /// without waiting.
        /// </summary>
        public void SummaryScreenStates_ShowSummary()
        {
            _summaryScreenStates.StateMachine.SendEvent("show_summary");
        }
        
        public void SummaryScreenStates_ShowRedrop()
        {
            _summaryScreenStates.StateMachine.SendEvent("show_redrop");
        }
        
        public void SummaryScreenStates_ShowCutPrice()
        {
            _summaryScreenStates.StateMachine.SendEvent("show_cutPrice");
        }
        
        public void Glow_Splash()
        {
            _glow.StateMachine.SendEvent("splash");
        }
        
        public void Glow_Jackpot()
        {
            _glow.StateMachine.SendEvent("jackpot");
        }
        
        public void TitleStates_WinTitle()
        {
            _titleStates.StateMachine.SendEvent("win_title");
        }
        
        public void TitleStates_JackpotTitle()
        {
            _titleStates.StateMachine.SendEvent("jackpot_title");
        }
        
        public void Flashes_Anim()
        {
            _flashes.StateMachine.SendEvent("anim");
        }
        
        public void Flashes_AnimLoop()
        {
            _flashes.StateMachine.SendEvent("animLoop");
        }
        
        public void RewardsTooltip_HideTooltip()
        {
            _rewardsTooltip.StateMachine.SendEvent("hideTooltip");
        }
        
        public void RewardsTooltip_ShowTooltip()
        {
            _rewardsTooltip.StateMachine.SendEvent("showTooltip");
        }
        
        /// <summary>
        /// Sends "up" to the claim button's own state machine; it does not change the Disabled flag
        /// set on claim.
        /// </summary>
        public void ClaimButton_Up()
        {
            _claimButton.StateMachine.SendEvent("up");
        }
        
        public void InfoText_Info1()
        {
            _infoText.StateMachine.SendEvent("info_1");
        }
        
        public void InfoText_Info2()
        {
            _infoText.StateMachine.SendEvent("info_2");
        }
        
        public void PocketText_Pocket()
        {
            _pocketText.StateMachine.SendEvent("pocket");
        }
        
        public void PocketText_JpPocket()
        {
            _pocketText.StateMachine.SendEvent("jp_pocket");
        }
        
        public void BgSound_NoSound()
        {
            _bgSound.StateMachine.SendEvent("noSound");
        }
        
        public void BgSound_Medium()
        {
            _bgSound.StateMachine.SendEvent("medium");
        }
        
        /// <summary>
        /// Shares the "jackpot" event name with Glow_Jackpot but targets the background sound node.
        /// </summary>
        public void BgSound_Jackpot()
        {
            _bgSound.StateMachine.SendEvent("jackpot");
        }
        
        /// <summary>
        /// Called by SetTreatsCount for zero or negative counts, alongside setting the formula text
        /// to "0".
        /// </summary>
        public void TreatRewrad_Default()
        {
            _treatRewrad.StateMachine.SendEvent("default");
        }
        
        public void TreatRewrad_Appear()
        {
            _treatRewrad.StateMachine.SendEvent("appear");
        }
        
        public void BtnRedrop_Up()
        {
            _btnRedrop.StateMachine.SendEvent("up");
        }
        
        public void Shelf_Anim()
        {
            _shelf.StateMachine.SendEvent("anim");
        }
        
        public void Shelf_AnimLoop()
        {
            _shelf.StateMachine.SendEvent("animLoop");
        }
        
        /// <summary>
        /// Turns the sale indicator off, which affects the old price text nested inside it.
        /// </summary>
        public void SaleIndicator_Off()
        {
            _saleIndicator.StateMachine.SendEvent("off");
        }
        
        public void SaleIndicator_On()
        {
            _saleIndicator.StateMachine.SendEvent("on");
        }
        
        #endregion

		#region Initialize Components 
		/// <summary>
		/// Lookups run parent first: most nodes are found under summaryScreenStates, and then
		/// flashes, rewardTypeHolder, the reward texts, treatFormulaTxt, cost and was_price are
		/// found inside nodes resolved just above. Reordering them would query a field that is
		/// still null.
		/// </summary>
		protected override void InitializeComponents() 
		{ 
			_summaryScreenStates = _sceneObject.FindById<ControlNode>("summaryScreenStates"); 
			_glow = _summaryScreenStates.FindById<ControlNode>("glow"); 
			_movieClip53 = _summaryScreenStates.FindById<SpriteNode>("MovieClip53"); 
			_titleStates = _summaryScreenStates.FindById<ControlNode>("titleStates"); 
			_rewardsTooltip = _summaryScreenStates.FindById<ControlNode>("rewardsTooltip"); 
			_claimButton = _summaryScreenStates.FindById<ButtonNode>("claimButton"); 
			_winAmount = _summaryScreenStates.FindById<MultilineBitmapTextNode>("winAmount"); 
			_infoText = _summaryScreenStates.FindById<ControlNode>("infoText"); 
			_pocketText = _summaryScreenStates.FindById<ControlNode>("pocketText"); 
			_coinsAnimationHolder = _summaryScreenStates.FindById<ContainerNode>("coinsAnimationHolder"); 
			_bgSound = _summaryScreenStates.FindById<ControlNode>("bgSound"); 
			_treatRewrad = _summaryScreenStates.FindById<ControlNode>("treatRewrad"); 
			_btnRedrop = _summaryScreenStates.FindById<ButtonNode>("btnRedrop"); 
			_shelf = _summaryScreenStates.FindById<ControlNode>("shelf"); 
			_anim = _summaryScreenStates.FindById<SpriteNode>("anim"); 
			_saleIndicator = _summaryScreenStates.FindById<ControlNode>("SaleIndicator"); 
			// From here on, each lookup searches inside a node resolved above, not inside
			// summaryScreenStates.
			_flashes = _titleStates.FindById<ControlNode>("flashes"); 
			_rewardTypeHolder = _rewardsTooltip.FindById<ContainerNode>("rewardTypeHolder"); 
			_rewardTxt2 = _infoText.FindById<BitmapTextNode>("rewardTxt2"); 
			_rewardTxt3 = _infoText.FindById<BitmapTextNode>("rewardTxt3"); 
			_treatFormulaTxt = _treatRewrad.FindById<MultilineBitmapTextNode>("treatFormulaTxt"); 
			_cost = _btnRedrop.FindById<BitmapTextNode>("cost");
			_was_price = _saleIndicator.FindById<BitmapTextNode>("was_price");
			// The base call runs only after every field is assigned.
			base.InitializeComponents(); 
		}
		
	#endregion Initialize Components
    }
}
