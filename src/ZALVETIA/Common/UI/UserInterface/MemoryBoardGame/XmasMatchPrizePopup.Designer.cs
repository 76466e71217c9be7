using System;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Utils;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Slots.Common;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using Slots.Common.StagesBase;

namespace ZALVETIA.Common.UI.UserInterface.MemoryBoardGame
{
    [SceneResource("XmasMatch/MemoryBoardGamePrizePopup/memoryBoardGamePrizePopup.object",
                   default(SceneAspect))]
    public class XmasMatchPrizePopup : PopupV3Layout<Unit>, IMemoryBoardGamePrizePopup
    {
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
            public const string WinCraftingTreeStatic = "winCraftingTreeStatic";
            public const string BoostMode = "boost_mode";
            public const string DoubleXP = "doubleXP";
            public const string TripleXP = "tripleXP";
            public const string ExpressLobbyBonus = "express_lobby_bonus";
            public const string MegaBonus = "mega_bonus";
            public const string BoardPrize = "board_prize";
            public const string BenefitGiftX2 = "benefit_gift_x2";
            public const string BenefitGiftX3 = "benefit_gift_x3";
            public const string QuadXP = "quadXP";
            public const string CashBack = "cash_back";
            public const string BenefitUltraBoost = "benefit_ultra_boost";
            public const string Reward = "reward";
            public const string Jackpot = "jackpot";
          }

        bool IMemoryBoardGamePrizePopup.IsDisposed
        {
            get { return IsDisposed; }
        }

        protected ControlNode _grandPopup;
        protected ControlNode _itemRight;
        protected ControlNode _itemLeft;
        protected ControlNode _popups;
        protected ContainerNode _flyCoinsHolder;
        protected ControlNode _popups_hide;
        protected ContainerNode _coin1;
        protected LinearLayoutGroupNode _prizeLineRight;
        protected ControlNode _benefit1;
        protected ContainerNode _craftingHolder1;
        protected ContainerNode _box_static;
        protected ContainerNode _coin;
        protected LinearLayoutGroupNode _prizeLineLeft;
        protected ControlNode _benefit;
        protected ContainerNode _cyrcle3;
        protected LinearLayoutGroupNode _prizeLine;
        protected RenderStatesNode _craftingMergedHolder;
        protected RenderStatesNode _benefitHolder;
        protected RenderStatesNode _popupsjackpotAmount;
        protected RenderStatesNode _popups_hidejackpotAmount;
        protected ControlNode _popupsparticlesState;
        protected ControlNode _popups_hideparticlesState;
        protected ContainerNode _jackpotAmountcyrcle3;
        protected MultilineBitmapTextNode _popupsjackpotAmountamount;
        protected MultilineBitmapTextNode _popups_hidejackpotAmountamount;

        public event Action ShowComplete;
        public ContainerNode FlyCoinsHolder { get { return _flyCoinsHolder; } }

        public XmasMatchPrizePopup(ContainerNode node) : base(node)
        {
        }

        public void SetReward(LayoutElementUiControlBase rewardUiControl)
        {
            _prizeLine.AddLayoutElementAsChild(rewardUiControl);
        }

        public void SetRewards(LayoutElementUiControlBase icon1, LayoutElementUiControlBase icon2)
        {
            _prizeLineLeft.AddLayoutElementAsChild(icon1);
            _prizeLineRight.AddLayoutElementAsChild(icon2);
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            _grandPopup.StateMachine.FindStateById("show").EnterAction.Done += () => ShowComplete?.Invoke();
        }

        public void SetJackpotAmount(double amount)
        {
            _popupsjackpotAmountamount.TextRenderer.Text = amount.ToCommaSeparatedString();
        }


        public System.Threading.Tasks.Task GrandPopupHideAsync(System.Threading.CancellationToken token)
        {
            return _grandPopup.PostStateMachineEventAsync(States.Hide, token);
        }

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

        public void ItemRight_WinCraftingTreeStatic()
        {
            _itemRight.StateMachine.SendEvent(States.WinCraftingTreeStatic);
        }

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

        public void Benefit1_QuadXP()
        {
            _benefit1.StateMachine.SendEvent(States.QuadXP);
        }

        public void Benefit1_CashBack()
        {
            _benefit1.StateMachine.SendEvent(States.CashBack);
        }

        public void Benefit1_BenefitUltraBoost()
        {
            _benefit1.StateMachine.SendEvent(States.BenefitUltraBoost);
        }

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

        public void Benefit_QuadXP()
        {
            _benefit.StateMachine.SendEvent(States.QuadXP);
        }

        public void Benefit_CashBack()
        {
            _benefit.StateMachine.SendEvent(States.CashBack);
        }

        public void Benefit_BenefitUltraBoost()
        {
            _benefit.StateMachine.SendEvent(States.BenefitUltraBoost);
        }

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


        protected override void InitializeComponents()
        {
            _grandPopup = _sceneObject.FindById<ControlNode>("grandPopup");
            _itemRight = _grandPopup.FindById<ControlNode>("itemRight");
            _itemLeft = _grandPopup.FindById<ControlNode>("itemLeft");
            _popups = _grandPopup.FindById<ControlNode>("popups");
            _flyCoinsHolder = _grandPopup.FindById<ContainerNode>("flyCoinsHolder");
            _popups_hide = _grandPopup.FindById<ControlNode>("popups_hide");
            _coin1 = _itemRight.FindById<ContainerNode>("coin1");
            _prizeLineRight = _itemRight.FindById<LinearLayoutGroupNode>("prizeLineRight");
            _benefit1 = _itemRight.FindById<ControlNode>("benefit1");
            _craftingHolder1 = _itemRight.FindById<ContainerNode>("craftingHolder1");
            _box_static = _itemRight.FindById<ContainerNode>("box_static");
            _coin = _itemLeft.FindById<ContainerNode>("coin");
            _prizeLineLeft = _itemLeft.FindById<LinearLayoutGroupNode>("prizeLineLeft");
            _benefit = _itemLeft.FindById<ControlNode>("benefit");
            _cyrcle3 = _popups.FindById<ContainerNode>("cyrcle3");
            _prizeLine = _popups.FindById<LinearLayoutGroupNode>("prizeLine");
            _craftingMergedHolder = _popups_hide.FindById<RenderStatesNode>("craftingMergedHolder");
            _benefitHolder = _popups_hide.FindById<RenderStatesNode>("benefitHolder");
            _popupsjackpotAmount = _popups.FindById<RenderStatesNode>("jackpotAmount");
            _popups_hidejackpotAmount = _popups_hide.FindById<RenderStatesNode>("jackpotAmount");
            _popupsparticlesState = _popups.FindById<ControlNode>("particlesState");
            _popups_hideparticlesState = _popups_hide.FindById<ControlNode>("particlesState");
            _jackpotAmountcyrcle3 = _popups_hidejackpotAmount.FindById<ContainerNode>("cyrcle3");
            _popupsjackpotAmountamount = _popupsjackpotAmount.FindById<MultilineBitmapTextNode>("amount");
            _popups_hidejackpotAmountamount = _popups_hidejackpotAmount.FindById<MultilineBitmapTextNode>("amount");
            
            base.InitializeComponents();
        }
    }
}
