/*
 * Drives a reward popup loaded from a scene resource by finding its named child nodes and sending
 * string events to their state machines. InitializeComponents resolves the node tree from the top
 * down, and OnInitialize then routes both the collect and the activate button clicks into one
 * CloseAction event. Each Set...State method puts a caller-supplied icon into one holder node,
 * writes the amount text, and switches the first-line, second-line and call-to-action machines so
 * the popup presents one kind of reward. Showing and hiding go through events on the popup node,
 * and one of the hide paths can be awaited.
 */
using ZALVETIA.Common.UI.UserInterface.AnimationActionPopup;
using ZALVETIA.Common.UI.UserInterface.Palace.Walkthrough;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Scene.Resources;
using System.Threading.Tasks;

namespace ZALVETIA.Common.UI.UserInterface.Palace.UiComponents
{
	[SceneResource("Palace/Wheel/rewardPopup.object")]
	public class PalaceMilestixroLixPopupUiControl : PopupV3Layout<Unit>, IRewardPopupWithMultipleBehaviors, IAnimationHolderUI
	{
		/// <summary>
		/// Event names for the scene's state machines. The methods below pass the same strings as
		/// literals, so renaming an event means changing both places. StarsBalanse and StarsBalance
		/// are different strings: the first-line machine receives "starsBalanse" and the
		/// second-line machine receives "starsBalance".
		/// </summary>
		public static class States
		{
			public const string Show = "show";
			public const string Hide = "hide";
			public const string HideWithCoinsAnimation = "hideWithCoinsAnimation";
			public const string Empty = "empty";
			public const string Collect = "collect";
			public const string Activate = "activate";
			public const string Up = "up";
			public const string Coins = "coins";
			public const string JackPot = "jackPot";
			public const string StarsBalanse = "starsBalanse";
			public const string RapidBonus = "rapidBonus";
			public const string DuplexBonus = "duplexBonus";
			public const string Treats = "treats";
			public const string GoldenJockerChest = "goldenJockerChest";
			public const string Chest = "chest";
			public const string Singular = "singular";
			public const string Plural = "plural";
			public const string StarsBalance = "starsBalance";
			public const string Nothing = "nothing";
			public const string Default = "default";
			public const string CommonBenefit = "commonBenefit";
		}

		/// <summary>
		/// These fields stay null until InitializeComponents assigns them, so none of the public
		/// methods can be used before initialization.
		/// </summary>
		protected BoundsLayoutElementNode _rewardPopup;
		protected ControlNode              _popup;
		protected ControlNode              _ctaButton;
		protected ControlNode              _firstLine;
		protected ControlNode              _secondLine;
		protected ControlNode              _benefitHolderCoins;
		protected RenderStatesNode         _chest;
		protected RenderStatesNode         _benefitHolderJokerTreats;
		protected RenderStatesNode         _benefitHolderStarsBalance;
		protected RenderStatesNode         _benefitHolderBonuses;
		/// <summary>
		/// Exposed through AnimationHolder so that other code can attach coin animations inside the
		/// popup.
		/// </summary>
		protected ContainerNode            _coinsAnimationHolder;
		protected ButtonNode               _collect;
		protected ButtonNode               _activate;
		protected ContainerNode            _benefitTxt;
		protected MultilineBitmapTextNode  _benefitAmountTxt;
		protected BitmapTextNode           _hoursAmountTxt;
		protected ContainerNode            _benefitHolder;
		protected ContainerNode            _benefitHolderChest;
		protected ControlNode              _treatsTxt;
		protected MultilineBitmapTextNode  _treatsAmount;

		public override Slots.Common.StagesBase.OrientationInPortrait OrientationInPortrait => Slots.Common.StagesBase.OrientationInPortrait.Top;

		/// <summary>
		/// Raised by both the collect and the activate button, so subscribers cannot tell which of
		/// the two was pressed.
		/// </summary>
		public event System.Action CloseAction;

		public ContainerNode AnimationHolder => _coinsAnimationHolder;

		public PalaceMilestixroLixPopupUiControl(ContainerNode node) 
			: base(node)
		{
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();
			// The ?. operator means a click with no subscribers does nothing instead of throwing.
			_collect.Clicked += () => CloseAction?.Invoke();
			_activate.Clicked += () => CloseAction?.Invoke();
		}

		/// <summary>
		/// Coins and jackpot use the same holder, text node, second line and Collect button. They
		/// differ only in the first-line event, "coins" versus "jackPot".
		/// </summary>
		public void SetCoinsState(string coinsAmount, AbstractNode icon)
		{
			_benefitHolder.SetSingleChild(icon);
			_benefitAmountTxt.TextRenderer.Text = coinsAmount;

			FirstLine_Coins();
			SecondLine_Coins();
			CtaButton_Collect();
		}

		public void SetJackpotState(string coinsAmount, AbstractNode icon)
		{
			_benefitHolder.SetSingleChild(icon);
			_benefitAmountTxt.TextRenderer.Text = coinsAmount;

			FirstLine_JackPot();
			SecondLine_Coins();
			CtaButton_Collect();
		}

		/// <summary>
		/// Stars, rapid and duplex all write hours into _hoursAmountTxt, put the second line into
		/// "starsBalance" and show the Activate button. Stars has its own holder, while rapid and
		/// duplex share _benefitHolderBonuses.
		/// </summary>
		public void SetStarsState(string hours, AbstractNode icon)
		{
			_benefitHolderStarsBalance.SetSingleChild(icon);
			_hoursAmountTxt.TextRenderer.Text = hours;

			FirstLine_StarsBalanse();
			SecondLine_StarsBalance();
			CtaButton_Activate();
		}

		public void SetRapidState(string hours, AbstractNode icon)
		{
			_benefitHolderBonuses.SetSingleChild(icon);
			_hoursAmountTxt.TextRenderer.Text = hours;

			FirstLine_RapidBonus();
			SecondLine_StarsBalance();
			CtaButton_Activate();
		}

		public void SetDuplexState(string hours, AbstractNode icon)
		{
			_benefitHolderBonuses.SetSingleChild(icon);
			_hoursAmountTxt.TextRenderer.Text = hours;

			FirstLine_DuplexBonus();
			SecondLine_StarsBalance();
			CtaButton_Activate();
		}

		/// <summary>
		/// The plural event is sent only when treats &gt; 1. For 1, 0 or a negative count no label
		/// event is sent, so the label keeps whatever state its machine already holds. For example,
		/// 3 sends "plural", while 1 sends nothing. This method, like the two chest methods, sends
		/// no second-line event.
		/// </summary>
		public void SetTreatsState(int treats, AbstractNode icon)
		{
			_benefitHolderJokerTreats.SetSingleChild(icon);

			if (treats > 1)
			{
				TreatsTxt_Plural();
			}

			_treatsAmount.TextRenderer.Text = treats.ToString();

			FirstLine_Treats();
			CtaButton_Collect();
		}

		public void SetJokerChestState(AbstractNode icon)
		{
			_benefitHolderJokerTreats.SetSingleChild(icon);

			FirstLine_GoldenJockerChest();
			CtaButton_Collect();
		}

		public void SetUsualChestState(AbstractNode icon)
		{
			_benefitHolderChest.SetSingleChild(icon);

			FirstLine_Chest();
			CtaButton_Collect();
		}

		/// <summary>
		/// The awaitable counterpart of Popup_Hide. It returns the Task from posting "hide" on the
		/// popup node, so callers can wait on it.
		/// </summary>
		public Task HidePopupAsync()
		{
			return _popup.PostStateMachineEventAsync("hide");
		}

		/// <summary>
		/// Sends "hideWithCoinsAnimation", the same event as Popup_HideWithCoinsAnimation.
		/// </summary>
		public void HidePopupWithoutAnimation()
		{
			Popup_HideWithCoinsAnimation();
		}

		/// <summary>
		/// The Popup_, CtaButton_, FirstLine_, SecondLine_ and similar methods send events without
		/// waiting. The scene's state machine decides which transition, if any, follows.
		/// </summary>
		public void Popup_Show()
		{
			_popup.StateMachine.SendEvent("show");
		}

		public void Popup_Hide()
		{
			_popup.StateMachine.SendEvent("hide");
		}

		public void Popup_HideWithCoinsAnimation()
		{
			_popup.StateMachine.SendEvent("hideWithCoinsAnimation");
		}

		public void Popup_Empty()
		{
			_popup.StateMachine.SendEvent("empty");
		}

		public void CtaButton_Collect()
		{
			_ctaButton.StateMachine.SendEvent("collect");
		}

		public void CtaButton_Activate()
		{
			_ctaButton.StateMachine.SendEvent("activate");
		}

		/// <summary>
		/// These send "up" to the button nodes' own machines, separately from the CTA container
		/// that chooses which button is shown.
		/// </summary>
		public void Collect_Up()
		{
			_collect.StateMachine.SendEvent("up");
		}

		public void Activate_Up()
		{
			_activate.StateMachine.SendEvent("up");
		}

		public void FirstLine_Coins()
		{
			_firstLine.StateMachine.SendEvent("coins");
		}

		public void FirstLine_JackPot()
		{
			_firstLine.StateMachine.SendEvent("jackPot");
		}

		public void FirstLine_StarsBalanse()
		{
			_firstLine.StateMachine.SendEvent("starsBalanse");
		}

		public void FirstLine_RapidBonus()
		{
			_firstLine.StateMachine.SendEvent("rapidBonus");
		}

		public void FirstLine_DuplexBonus()
		{
			_firstLine.StateMachine.SendEvent("duplexBonus");
		}

		public void FirstLine_Treats()
		{
			_firstLine.StateMachine.SendEvent("treats");
		}

		public void FirstLine_GoldenJockerChest()
		{
			_firstLine.StateMachine.SendEvent("goldenJockerChest");
		}

		public void FirstLine_Chest()
		{
			_firstLine.StateMachine.SendEvent("chest");
		}

		/// <summary>
		/// SetTreatsState never sends this event, so callers must send it themselves to return the
		/// label to singular.
		/// </summary>
		public void TreatsTxt_Singular()
		{
			_treatsTxt.StateMachine.SendEvent("singular");
		}

		public void TreatsTxt_Plural()
		{
			_treatsTxt.StateMachine.SendEvent("plural");
		}

		public void SecondLine_Coins()
		{
			_secondLine.StateMachine.SendEvent("coins");
		}

		public void SecondLine_StarsBalance()
		{
			_secondLine.StateMachine.SendEvent("starsBalance");
		}

		public void SecondLine_Nothing()
		{
			_secondLine.StateMachine.SendEvent("nothing");
		}

		/// <summary>
		/// Switches the container that holds _benefitHolder, where SetCoinsState and
		/// SetJackpotState place their icons.
		/// </summary>
		public void BenefitHolderCoins_Default()
		{
			_benefitHolderCoins.StateMachine.SendEvent("default");
		}

		public void BenefitHolderCoins_CommonBenefit()
		{
			_benefitHolderCoins.StateMachine.SendEvent("commonBenefit");
		}

		/// <summary>
		/// Each lookup searches under a node found earlier: the popup under rewardPopup, the
		/// buttons under ctaButton, and the treats nodes under benefitTxt. Reordering these lines
		/// would search under a null parent. base.InitializeComponents runs only after every field
		/// is assigned.
		/// </summary>
		protected override void InitializeComponents()
		{
			_rewardPopup = _sceneObject.FindById<BoundsLayoutElementNode>("rewardPopup");
			_popup = _rewardPopup.FindById<ControlNode>("popup");
			_ctaButton = _popup.FindById<ControlNode>("ctaButton");
			_firstLine = _popup.FindById<ControlNode>("firstLine");
			_secondLine = _popup.FindById<ControlNode>("secondLine");
			_benefitHolderCoins = _popup.FindById<ControlNode>("benefitHolderCoins");
			_chest = _popup.FindById<RenderStatesNode>("chest");
			_benefitHolderJokerTreats = _popup.FindById<RenderStatesNode>("benefitHolderJokerTreats");
			_benefitHolderStarsBalance = _popup.FindById<RenderStatesNode>("benefitHolderStarsBalance");
			_benefitHolderBonuses = _popup.FindById<RenderStatesNode>("benefitHolderBonuses");
			_coinsAnimationHolder = _popup.FindById<ContainerNode>("coinsAnimationHolder");
			_collect = _ctaButton.FindById<ButtonNode>("collect");
			_activate = _ctaButton.FindById<ButtonNode>("activate");
			_benefitTxt = _firstLine.FindById<ContainerNode>("benefitTxt");
			// Both amount texts live under secondLine. Coins and jackpot write to the multiline
			// node, while stars, rapid and duplex write to the hours node.
			_benefitAmountTxt = _secondLine.FindById<MultilineBitmapTextNode>("benefitAmountTxt");
			_hoursAmountTxt = _secondLine.FindById<BitmapTextNode>("hoursAmountTxt");
			_benefitHolder = _benefitHolderCoins.FindById<ContainerNode>("benefitHolder");
			_benefitHolderChest = _chest.FindById<ContainerNode>("benefitHolderChest");
			_treatsTxt = _benefitTxt.FindById<ControlNode>("treatsTxt");
			_treatsAmount = _benefitTxt.FindById<MultilineBitmapTextNode>("treatsAmount");
			base.InitializeComponents();
		}
	}
}
