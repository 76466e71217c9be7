/*
 * Drives a prize popup scene whose nested control nodes each own a state machine; every public
 * method either forwards a string event to one of those nodes or fills a layout slot or text
 * field. InitializeComponents resolves the node tree top-down from "grandPopup", and OnInitialize
 * then hooks the grand popup's show state so ShowComplete is raised whenever that state's enter
 * action finishes. Callers typically place reward controls and the jackpot amount, send the item,
 * benefit and popups events that choose which variant is visible, and then show or hide the grand
 * popup, awaiting GrandPopupHideAsync when they need the hide to complete.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Slots.Common.Navigation;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using Slots.Common.StagesBase;
using Monosyne;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne.Ext;
using Monosyne.Fsm;
 

namespace ZALVETIA.Common.UI.UserInterface.MemoryBoardGame
{
    [SceneResource("GrowingFortunes/MemoryBoardGamePrizePopup/memoryBoardGamePrizePopup.object", SceneAspect.None)]
	public class MemoryBoardGamePrizePopup : PopupV3Layout<Unit>, IMemoryBoardGamePrizePopup
	{
		/// <summary>
		/// Root of the lookup tree; every other field is found beneath this node, directly or
		/// through one of its children.
		/// </summary>
		protected Monosyne.Scene.V3.ControlNode _grandPopup;
		protected Monosyne.Scene.V3.ControlNode _itemRight;
		protected Monosyne.Scene.V3.ControlNode _itemLeft;
		/// <summary>
		/// _popups and _popups_hide contain children with identical ids ("particlesState",
		/// "jackpotAmount", "amount"), so the fields with those prefixes are told apart only by
		/// which parent they were searched under.
		/// </summary>
		protected Monosyne.Scene.V3.ControlNode _popups;
		protected Monosyne.Scene.V3.ContainerNode _flyCoinsHolder;
		protected Monosyne.Scene.V3.ControlNode _popups_hide;
		protected Monosyne.Scene.V3.ContainerNode _coin;
		protected Monosyne.Scene.V3.ControlNode _benefit1;
		protected Monosyne.Scene.V3.ContainerNode _coin1;
		protected Monosyne.Scene.V3.ControlNode _benefit;
		protected Monosyne.Scene.V3.ContainerNode _cyrcle3;
		protected Monosyne.Scene.V3.RenderStatesNode _craftingMergedHolder;
		protected Monosyne.Scene.V3.RenderStatesNode _benefitHolder;
		protected Monosyne.Scene.V3.RenderStatesNode _popupsparticlesState;
		protected Monosyne.Scene.V3.RenderStatesNode _popups_hideparticlesState;
		protected Monosyne.Scene.V3.ContainerNode _popupsjackpotAmount;
		protected Monosyne.Scene.V3.RenderStatesNode _popups_hidejackpotAmount;
		protected Monosyne.Scene.V3.Layout.LinearLayoutGroupNode _prizeLineRight;
		protected Monosyne.Scene.V3.Layout.LinearLayoutGroupNode _prizeLineLeft;
		protected Monosyne.Scene.V3.Layout.LinearLayoutGroupNode _prizeLine;
		protected Monosyne.Scene.V3.ContainerNode _jackpotAmountcyrcle3;
		protected Monosyne.Scene.V3.MultilineBitmapTextNode _popupsjackpotAmountamount;
		protected Monosyne.Scene.V3.MultilineBitmapTextNode _popups_hidejackpotAmountamount;
		
		/// <summary>
		/// Raised from the handler attached in OnInitialize, once for each time the grand popup's
		/// show state completes its enter action, not only for the first show.
		/// </summary>
		public event Action ShowComplete;
		
		public Monosyne.Scene.V3.ContainerNode FlyCoinsHolder
		{
		    get { return _flyCoinsHolder; }
		}
		public MemoryBoardGamePrizePopup(ContainerNode node) : base(node) { }

		protected override void OnInitialize()
		{
			base.OnInitialize();

			// Requires _grandPopup and its "show" state to exist at this point. The lambda reads
			// ShowComplete when it fires, so handlers subscribed after initialization are still
			// invoked, and the null check makes a show with no subscribers harmless.
			_grandPopup.StateMachine.FindStateById(States.Show).EnterAction.Done += () => ShowComplete?.Invoke();
		}

		/// <summary>
		/// Adds the control under the prize line inside the _popups jackpot amount container, the
		/// same branch whose amount text SetJackpotAmount writes.
		/// </summary>
		public void SetReward(LayoutElementUiControlBase rewardUiControl)
		{
			_prizeLine.AddLayoutElementAsChild(rewardUiControl);
		}

		/// <summary>
		/// Argument order matters: icon1 goes to the left line under itemLeft's coin container and
		/// icon2 to the right line under itemRight's.
		/// </summary>
		public void SetRewards(LayoutElementUiControlBase icon1, LayoutElementUiControlBase icon2)
		{
			_prizeLineLeft.AddLayoutElementAsChild(icon1);
			_prizeLineRight.AddLayoutElementAsChild(icon2);
		}
		
		/// <summary>
		/// Only the amount text under _popups is written; the same-named text node under
		/// _popups_hide is left unchanged.
		/// </summary>
		public void SetJackpotAmount(double amount)
		{
			_popupsjackpotAmountamount.TextRenderer.Text = amount.ToCommaSeparatedString();
		}
		
		/// <summary>
		/// Unlike GrandPopup_Hide, this returns the task from posting the event and passes the
		/// token on, so a caller can wait for the hide before continuing.
		/// </summary>
		public Task GrandPopupHideAsync(CancellationToken token)
		{
			return _grandPopup.PostStateMachineEventAsync(States.Hide, token);
		}

		/// <summary>
		/// Event names must match the state ids defined in the scene's state machines. The same
		/// string can be sent to different nodes, such as "default" to the grand popup and both
		/// popups nodes, so its effect depends on the node that receives it.
		/// </summary>
		public static class States
		{
			public const string Show = "show";
			public const string Hide = "hide";
			public const string Default = "default";
			public const string WinSmall = "winSmall";
			public const string WinWaterTree = "winWaterTree";
			public const string WinRewardsTree = "winRewardsTree";
			public const string WinBenefitTree = "winBenefitTree";
			public const string WinJackpotTree = "winJackpotTree";
			public const string WinMoneyTree = "winMoneyTree";
			public const string WinPickCrown = "winPickCrown";
			public const string BoostMode = "boost_mode";
			public const string DoubleXP = "doubleXP";
			public const string TripleXP = "tripleXP";
			public const string QuadXP = "quadXP";
			public const string ExpressLobbyBonus = "express_lobby_bonus";
			public const string MegaBonus = "mega_bonus";
			public const string BoardPrize = "board_prize";
			public const string BenefitGiftX2 = "benefit_gift_x2";
			public const string BenefitGiftX3 = "benefit_gift_x3";
			public const string CashBack = "cash_back";
			public const string BenefitUltraBoost = "benefit_ultra_boost";
			public const string Reward = "reward";
			public const string Jackpot = "jackpot";
		}

		/// <summary>
		/// Entering this state is what eventually raises ShowComplete through the handler attached
		/// in OnInitialize.
		/// </summary>
		public void GrandPopup_Show()
		{
			_grandPopup.StateMachine.SendEvent(States.Show);
		}

		public void GrandPopup_Hide()
		{
			_grandPopup.StateMachine.SendEvent(States.Hide);
		}

		public void GrandPopup_Default()
		{
			_grandPopup.StateMachine.SendEvent(States.Default);
		}

		/// <summary>
		/// The seven ItemRight_ methods and the seven ItemLeft_ methods send the same win event
		/// names, each to its own side's node.
		/// </summary>
		public void ItemRight_WinSmall()
		{
			_itemRight.StateMachine.SendEvent(States.WinSmall);
		}

		public void ItemRight_WinWaterTree()
		{
			_itemRight.StateMachine.SendEvent(States.WinWaterTree);
		}

		public void ItemRight_WinRewardsTree()
		{
			_itemRight.StateMachine.SendEvent(States.WinRewardsTree);
		}

		public void ItemRight_WinBenefitTree()
		{
			_itemRight.StateMachine.SendEvent(States.WinBenefitTree);
		}

		public void ItemRight_WinJackpotTree()
		{
			_itemRight.StateMachine.SendEvent(States.WinJackpotTree);
		}

		public void ItemRight_WinMoneyTree()
		{
			_itemRight.StateMachine.SendEvent(States.WinMoneyTree);
		}

		public void ItemRight_WinPickCrown()
		{
			_itemRight.StateMachine.SendEvent(States.WinPickCrown);
		}

		/// <summary>
		/// _benefit1 sits under itemRight; the eleven Benefit1_ methods mirror the eleven Benefit_
		/// methods, which target the node under itemLeft.
		/// </summary>
		public void Benefit1_BoostMode()
		{
			_benefit1.StateMachine.SendEvent(States.BoostMode);
		}

		public void Benefit1_DoubleXP()
		{
			_benefit1.StateMachine.SendEvent(States.DoubleXP);
		}

		public void Benefit1_TripleXP()
		{
			_benefit1.StateMachine.SendEvent(States.TripleXP);
		}

		public void Benefit1_QuadXP()
		{
			_benefit1.StateMachine.SendEvent(States.QuadXP);
		}

		public void Benefit1_ExpressLobbyBonus()
		{
			_benefit1.StateMachine.SendEvent(States.ExpressLobbyBonus);
		}

		public void Benefit1_MegaBonus()
		{
			_benefit1.StateMachine.SendEvent(States.MegaBonus);
		}

		public void Benefit1_BoardPrize()
		{
			_benefit1.StateMachine.SendEvent(States.BoardPrize);
		}

		public void Benefit1_BenefitGiftX2()
		{
			_benefit1.StateMachine.SendEvent(States.BenefitGiftX2);
		}

		public void Benefit1_BenefitGiftX3()
		{
			_benefit1.StateMachine.SendEvent(States.BenefitGiftX3);
		}

		public void Benefit1_CashBack()
		{
			_benefit1.StateMachine.SendEvent(States.CashBack);
		}

		public void Benefit1_BenefitUltraBoost()
		{
			_benefit1.StateMachine.SendEvent(States.BenefitUltraBoost);
		}

		/// <summary>
		/// Left-side counterpart of the ItemRight_ methods, with the same seven event names.
		/// </summary>
		public void ItemLeft_WinSmall()
		{
			_itemLeft.StateMachine.SendEvent(States.WinSmall);
		}

		public void ItemLeft_WinWaterTree()
		{
			_itemLeft.StateMachine.SendEvent(States.WinWaterTree);
		}

		public void ItemLeft_WinRewardsTree()
		{
			_itemLeft.StateMachine.SendEvent(States.WinRewardsTree);
		}

		public void ItemLeft_WinBenefitTree()
		{
			_itemLeft.StateMachine.SendEvent(States.WinBenefitTree);
		}

		public void ItemLeft_WinJackpotTree()
		{
			_itemLeft.StateMachine.SendEvent(States.WinJackpotTree);
		}

		public void ItemLeft_WinMoneyTree()
		{
			_itemLeft.StateMachine.SendEvent(States.WinMoneyTree);
		}

		public void ItemLeft_WinPickCrown()
		{
			_itemLeft.StateMachine.SendEvent(States.WinPickCrown);
		}

		/// <summary>
		/// Benefit node of the left item, found under itemLeft during initialization.
		/// </summary>
		public void Benefit_BoostMode()
		{
			_benefit.StateMachine.SendEvent(States.BoostMode);
		}

		public void Benefit_DoubleXP()
		{
			_benefit.StateMachine.SendEvent(States.DoubleXP);
		}

		public void Benefit_TripleXP()
		{
			_benefit.StateMachine.SendEvent(States.TripleXP);
		}

		public void Benefit_QuadXP()
		{
			_benefit.StateMachine.SendEvent(States.QuadXP);
		}

		public void Benefit_ExpressLobbyBonus()
		{
			_benefit.StateMachine.SendEvent(States.ExpressLobbyBonus);
		}

		public void Benefit_MegaBonus()
		{
			_benefit.StateMachine.SendEvent(States.MegaBonus);
		}

		public void Benefit_BoardPrize()
		{
			_benefit.StateMachine.SendEvent(States.BoardPrize);
		}

		public void Benefit_BenefitGiftX2()
		{
			_benefit.StateMachine.SendEvent(States.BenefitGiftX2);
		}

		public void Benefit_BenefitGiftX3()
		{
			_benefit.StateMachine.SendEvent(States.BenefitGiftX3);
		}

		public void Benefit_CashBack()
		{
			_benefit.StateMachine.SendEvent(States.CashBack);
		}

		public void Benefit_BenefitUltraBoost()
		{
			_benefit.StateMachine.SendEvent(States.BenefitUltraBoost);
		}

		/// <summary>
		/// Popups_ and PopupsHide_ send the same three event names to two sibling nodes, so callers
		/// choose the branch by the method prefix.
		/// </summary>
		public void Popups_Reward()
		{
			_popups.StateMachine.SendEvent(States.Reward);
		}

		public void Popups_Jackpot()
		{
			_popups.StateMachine.SendEvent(States.Jackpot);
		}

		public void Popups_Default()
		{
			_popups.StateMachine.SendEvent(States.Default);
		}

		public void PopupsHide_Reward()
		{
			_popups_hide.StateMachine.SendEvent(States.Reward);
		}

		public void PopupsHide_Jackpot()
		{
			_popups_hide.StateMachine.SendEvent(States.Jackpot);
		}

		public void PopupsHide_Default()
		{
			_popups_hide.StateMachine.SendEvent(States.Default);
		}

		/// <summary>
		/// Nodes are resolved parent-first: each FindById runs on a field assigned on an earlier
		/// line, so reordering these assignments would search under a null field. The duplicate ids
		/// are resolved correctly only because each search is scoped to a different parent.
		/// </summary>
		protected override void InitializeComponents()
		{
			_grandPopup = _sceneObject.FindById<Monosyne.Scene.V3.ControlNode>("grandPopup");
			_itemRight = _grandPopup.FindById<Monosyne.Scene.V3.ControlNode>("itemRight");
			_itemLeft = _grandPopup.FindById<Monosyne.Scene.V3.ControlNode>("itemLeft");
			_popups = _grandPopup.FindById<Monosyne.Scene.V3.ControlNode>("popups");
			_flyCoinsHolder = _grandPopup.FindById<Monosyne.Scene.V3.ContainerNode>("flyCoinsHolder");
			_popups_hide = _grandPopup.FindById<Monosyne.Scene.V3.ControlNode>("popups_hide");
			_coin = _itemRight.FindById<Monosyne.Scene.V3.ContainerNode>("coin");
			_benefit1 = _itemRight.FindById<Monosyne.Scene.V3.ControlNode>("benefit1");
			_coin1 = _itemLeft.FindById<Monosyne.Scene.V3.ContainerNode>("coin1");
			_benefit = _itemLeft.FindById<Monosyne.Scene.V3.ControlNode>("benefit");
			_cyrcle3 = _popups.FindById<Monosyne.Scene.V3.ContainerNode>("cyrcle3");
			_craftingMergedHolder = _popups_hide.FindById<Monosyne.Scene.V3.RenderStatesNode>("craftingMergedHolder");
			_benefitHolder = _popups_hide.FindById<Monosyne.Scene.V3.RenderStatesNode>("benefitHolder");
			_popupsparticlesState = _popups.FindById<Monosyne.Scene.V3.RenderStatesNode>("particlesState");
			_popups_hideparticlesState = _popups_hide.FindById<Monosyne.Scene.V3.RenderStatesNode>("particlesState");
			_popupsjackpotAmount = _popups.FindById<Monosyne.Scene.V3.ContainerNode>("jackpotAmount");
			_popups_hidejackpotAmount = _popups_hide.FindById<Monosyne.Scene.V3.RenderStatesNode>("jackpotAmount");
			_prizeLineRight = _coin.FindById<Monosyne.Scene.V3.Layout.LinearLayoutGroupNode>("prizeLineRight");
			_prizeLineLeft = _coin1.FindById<Monosyne.Scene.V3.Layout.LinearLayoutGroupNode>("prizeLineLeft");
			_prizeLine = _popupsjackpotAmount.FindById<Monosyne.Scene.V3.Layout.LinearLayoutGroupNode>("prizeLine");
			_jackpotAmountcyrcle3 = _popups_hidejackpotAmount.FindById<Monosyne.Scene.V3.ContainerNode>("cyrcle3");
			_popupsjackpotAmountamount = _popupsjackpotAmount.FindById<Monosyne.Scene.V3.MultilineBitmapTextNode>("amount");
			_popups_hidejackpotAmountamount = _popups_hidejackpotAmount.FindById<Monosyne.Scene.V3.MultilineBitmapTextNode>("amount");

			base.InitializeComponents();
		}

		/// <summary>
		/// Explicit implementation that passes through the base class's disposed flag, so code
		/// holding only the interface can check it.
		/// </summary>
		bool IMemoryBoardGamePrizePopup.IsDisposed => IsDisposed;
	}
}
