/*
 * Wraps a single memory-board tile. The tile is a button node whose child nodes hold the hover and
 * down boxes, coin labels, reward prize lines, benefit icons and a glow. Each child comes in an
 * animated and a static form. InitializeComponents resolves every child beneath the item button,
 * and the remaining members depend on it having run. Most methods send a fixed event name to one
 * child's state machine. WaitBenefitAnimByEventAsync, ShowEffectAsync and Dispose share the
 * completion source _tcs: the first replaces it, Dispose cancels it, and ShowEffectAsync awaits
 * the glow node's "effect" event instead. Clicks on the item button are forwarded as ItemClicked.
 */
using Monosyne.Ext;
using Slots.Common.Utils;
using System;
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using Slots.Common.Helpers;
using Slots.Common.Screen;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UI.UserInterface.MemoryBoardGame
{
    /// <summary>
    /// Ties this control to the item scene object at the given resource path.
    /// </summary>
    [SceneResource("GrowingFortunes/MemoryBoardGameBoard/item.object")]
    [NotUniquePerMoment(28)]
    public class MemoryBoardGameItemUiControl : UiControl, IMemoryBoardGameItemUiControl
    {
        /// <summary>
        /// Event names used by the methods below; each method passes its name as a literal string,
        /// not through these constants.
        /// </summary>
        public static class States
        {
            public const string Default = "default";
            public const string AnimGrow = "anim_grow";
            public const string Up = "up";
            public const string WinSmall = "winSmall";
            public const string WinSmallStatic = "winSmall_static";
            public const string WinWaterTree = "winWaterTree";
            public const string WinWaterTreeStatic = "winWaterTreeStatic";
            public const string WinRewardsTree = "winRewardsTree";
            public const string RewardsTreeStatic = "rewardsTreeStatic";
            public const string WinBoostMode = "winBoostMode";
            public const string WinBoostModeStatic = "winBoostModeStatic";
            public const string WinJackpotTree = "winJackpotTree";
            public const string WinJackpotTreeStatic = "winJackpotTreeStatic";
            public const string WinMoneyTree = "winMoneyTree";
            public const string WinMoneyTreeStatic = "winMoneyTreeStatic";
            public const string WinPickCrown = "winPickCrown";
            public const string WinPickCrownStatic = "winPickCrownStatic";
            public const string Loop = "loop";
            public const string Loop1 = "loop1";
            public const string Loop2 = "loop2";
            public const string Loop3 = "loop3";
            public const string Loop4 = "loop4";
            public const string Loop5 = "loop5";
            public const string Loop6 = "loop6";
            public const string Loop7 = "loop7";
            public const string BenefitBoostMode = "benefit_boost_mode";
            public const string DoubleXP = "doubleXP";
            public const string TripleXP = "tripleXP";
            public const string BenefitExpressLobbyBonus = "benefit_expressLobbyBonus";
            public const string MegaBonus = "mega_bonus";
            public const string BoardPrize = "board_prize";
            public const string BenefitGiftX2 = "benefit_gift_x2";
            public const string BenefitGiftX3 = "benefit_gift_x3";
            public const string QuadXP = "quadXP";
            public const string CashBack = "cash_back";
            public const string BenefitUltraBoost = "benefit_ultra_boost";
            public const string Effect = "effect";
        }

        /// <summary>
        /// Root button of the tile. It supplies the click event, the state machine for the Item_*
        /// methods, and the event filters that WaitBenefitAnimByEventAsync uses.
        /// </summary>
        protected ButtonNode _item;

        protected ControlNode _up;

        protected ControlNode _boxesDown;

        protected ControlNode _boxesHover;

        /// <summary>
        /// Animated coin display; its "txt" child is the label SetCoinsValue writes to.
        /// </summary>
        protected RenderStatesNode _coins;

        /// <summary>
        /// Static coin display, with its own "txt" label.
        /// </summary>
        protected ContainerNode _coins_static;

        /// <summary>
        /// Animated reward display; its prizeLine child receives the controls passed to SetReward.
        /// </summary>
        protected RenderStatesNode _reward;

        protected ContainerNode _reward_static;

        protected ControlNode _benefit;

        protected ControlNode _benefit_static;

        protected ControlNode _glow;

        protected BitmapTextNode _coinstxt;

        protected BitmapTextNode _coins_statictxt;

        /// <summary>
        /// Both prize lines are found by the same id, "prizeLine", so each one is searched under
        /// its own parent.
        /// </summary>
        protected LinearLayoutGroupNode _rewardprizeLine;

        protected LinearLayoutGroupNode _reward_staticprizeLine;

        /// <summary>
        /// Replaced by each call to WaitBenefitAnimByEventAsync; Dispose cancels whichever instance
        /// is current. The field initializer makes the first Dispose valid even if no wait was ever
        /// started.
        /// </summary>
        private TaskCompletionSource _tcs = new TaskCompletionSource();

        /// <summary>
        /// Raised on each click of the item button; nothing happens when it has no subscribers.
        /// </summary>
        public event Action ItemClicked;

        public MemoryBoardGameItemUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            _item.Clicked += OnClicked;
        }

        private void OnClicked()
        {
            this.ItemClicked?.Invoke();
        }

        /// <summary>
        /// Appends the given control under the animated reward's prize line. Nothing is removed
        /// here, so calling it twice leaves two children.
        /// </summary>
        public void SetReward(UiControl chestBenefit)
        {
            _rewardprizeLine.AddChild(chestBenefit);
        }

        /// <summary>
        /// Same as SetReward, but targets the static reward's prize line.
        /// </summary>
        public void SetStaticReward(UiControl chestBenefit)
        {
            _reward_staticprizeLine.AddChild(chestBenefit);
        }

        /// <summary>
        /// Formats the same value with the same arguments for both labels, so the animated and
        /// static coin texts always match.
        /// </summary>
        public void SetCoinsValue(double coins)
        {
            _coinstxt.TextLineRenderer.Text = coins.ToShortenedString(4, "#,0");
            _coins_statictxt.TextLineRenderer.Text = coins.ToShortenedString(4, "#,0");
        }

        /// <summary>
        /// Installs a filter for the "grow" event before running animAction, so a grow raised while
        /// the action runs still completes the task. Clearing EventFilters drops every filter
        /// already on the item, including one left by an earlier call. That earlier task is
        /// orphaned and stays pending unless Dispose is called before this replaces it.
        /// TrySetResult lets later grow events pass without throwing. The returned task ends on the
        /// first grow, or is cancelled by Dispose.
        /// </summary>
        public Task WaitBenefitAnimByEventAsync(Action animAction)
        {
            _tcs = new TaskCompletionSource();
            _item.EventFilters.Clear();
            _item.EventFilters.Add(new EventFilterByEventName("grow", delegate
            {
                _tcs.TrySetResult();
            }));
            animAction();
            return _tcs.Task;
        }

        /// <summary>
        /// Posts "effect" to the glow node with the token. WithCancellation also wraps the returned
        /// task, so an awaiting caller stops waiting once the token is cancelled.
        /// </summary>
        public Task ShowEffectAsync(CancellationToken token)
        {
            return _glow.PostStateMachineEventAsync("effect", token).WithCancellation(token);
        }

        /// <summary>
        /// Cancels the pending wait, so a caller still awaiting WaitBenefitAnimByEventAsync gets a
        /// cancellation instead of hanging; TrySetCanceled has no effect on a task that has already
        /// finished.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            _tcs.TrySetCanceled();
        }

        /// <summary>
        /// The Item_* methods drive the tile button's own state machine; each win kind has an
        /// animated event and a matching static one.
        /// </summary>
        public void Item_Default()
        {
            _item.StateMachine.SendEvent("default");
        }

        public void Item_AnimGrow()
        {
            _item.StateMachine.SendEvent("anim_grow");
        }

        public void Item_Up()
        {
            _item.StateMachine.SendEvent("up");
        }

        public void Item_WinSmall()
        {
            _item.StateMachine.SendEvent("winSmall");
        }

        public void Item_WinSmallStatic()
        {
            _item.StateMachine.SendEvent("winSmall_static");
        }

        public void Item_WinWaterTree()
        {
            _item.StateMachine.SendEvent("winWaterTree");
        }

        public void Item_WinWaterTreeStatic()
        {
            _item.StateMachine.SendEvent("winWaterTreeStatic");
        }

        public void Item_WinRewardsTree()
        {
            _item.StateMachine.SendEvent("winRewardsTree");
        }

        public void Item_RewardsTreeStatic()
        {
            _item.StateMachine.SendEvent("rewardsTreeStatic");
        }

        public void Item_WinBoostMode()
        {
            _item.StateMachine.SendEvent("winBoostMode");
        }

        public void Item_WinBoostModeStatic()
        {
            _item.StateMachine.SendEvent("winBoostModeStatic");
        }

        public void Item_WinJackpotTree()
        {
            _item.StateMachine.SendEvent("winJackpotTree");
        }

        public void Item_WinJackpotTreeStatic()
        {
            _item.StateMachine.SendEvent("winJackpotTreeStatic");
        }

        public void Item_WinMoneyTree()
        {
            _item.StateMachine.SendEvent("winMoneyTree");
        }

        public void Item_WinMoneyTreeStatic()
        {
            _item.StateMachine.SendEvent("winMoneyTreeStatic");
        }

        public void Item_WinPickCrown()
        {
            _item.StateMachine.SendEvent("winPickCrown");
        }

        public void Item_WinPickCrownStatic()
        {
            _item.StateMachine.SendEvent("winPickCrownStatic");
        }

        /// <summary>
        /// The Up_* methods send the loop events, loop through loop7, to the "up" child.
        /// </summary>
        public void Up_Loop()
        {
            _up.StateMachine.SendEvent("loop");
        }

        public void Up_Loop1()
        {
            _up.StateMachine.SendEvent("loop1");
        }

        public void Up_Loop2()
        {
            _up.StateMachine.SendEvent("loop2");
        }

        public void Up_Loop3()
        {
            _up.StateMachine.SendEvent("loop3");
        }

        public void Up_Loop4()
        {
            _up.StateMachine.SendEvent("loop4");
        }

        public void Up_Loop5()
        {
            _up.StateMachine.SendEvent("loop5");
        }

        public void Up_Loop6()
        {
            _up.StateMachine.SendEvent("loop6");
        }

        public void Up_Loop7()
        {
            _up.StateMachine.SendEvent("loop7");
        }

        /// <summary>
        /// Only the plain "loop" event is offered for the boxesDown node.
        /// </summary>
        public void BoxesDown_Loop()
        {
            _boxesDown.StateMachine.SendEvent("loop");
        }

        /// <summary>
        /// The BoxesHover_* methods send the same loop events as the Up_* group, but to the hover
        /// boxes node.
        /// </summary>
        public void BoxesHover_Loop()
        {
            _boxesHover.StateMachine.SendEvent("loop");
        }

        public void BoxesHover_Loop1()
        {
            _boxesHover.StateMachine.SendEvent("loop1");
        }

        public void BoxesHover_Loop2()
        {
            _boxesHover.StateMachine.SendEvent("loop2");
        }

        public void BoxesHover_Loop3()
        {
            _boxesHover.StateMachine.SendEvent("loop3");
        }

        public void BoxesHover_Loop4()
        {
            _boxesHover.StateMachine.SendEvent("loop4");
        }

        public void BoxesHover_Loop5()
        {
            _boxesHover.StateMachine.SendEvent("loop5");
        }

        public void BoxesHover_Loop6()
        {
            _boxesHover.StateMachine.SendEvent("loop6");
        }

        public void BoxesHover_Loop7()
        {
            _boxesHover.StateMachine.SendEvent("loop7");
        }

        /// <summary>
        /// The Benefit_* methods choose which benefit icon the animated benefit node shows.
        /// </summary>
        public void Benefit_BenefitBoostMode()
        {
            _benefit.StateMachine.SendEvent("benefit_boost_mode");
        }

        public void Benefit_DoubleXP()
        {
            _benefit.StateMachine.SendEvent("doubleXP");
        }

        public void Benefit_TripleXP()
        {
            _benefit.StateMachine.SendEvent("tripleXP");
        }

        public void Benefit_BenefitExpressLobbyBonus()
        {
            _benefit.StateMachine.SendEvent("benefit_expressLobbyBonus");
        }

        public void Benefit_MegaBonus()
        {
            _benefit.StateMachine.SendEvent("mega_bonus");
        }

        public void Benefit_BoardPrize()
        {
            _benefit.StateMachine.SendEvent("board_prize");
        }

        public void Benefit_BenefitGiftX2()
        {
            _benefit.StateMachine.SendEvent("benefit_gift_x2");
        }

        public void Benefit_BenefitGiftX3()
        {
            _benefit.StateMachine.SendEvent("benefit_gift_x3");
        }

        public void Benefit_QuadXP()
        {
            _benefit.StateMachine.SendEvent("quadXP");
        }

        public void Benefit_CashBack()
        {
            _benefit.StateMachine.SendEvent("cash_back");
        }

        public void Benefit_BenefitUltraBoost()
        {
            _benefit.StateMachine.SendEvent("benefit_ultra_boost");
        }

        /// <summary>
        /// The BenefitStatic_* methods send the same benefit names as Benefit_*, but to the static
        /// node.
        /// </summary>
        public void BenefitStatic_BenefitBoostMode()
        {
            _benefit_static.StateMachine.SendEvent("benefit_boost_mode");
        }

        public void BenefitStatic_DoubleXP()
        {
            _benefit_static.StateMachine.SendEvent("doubleXP");
        }

        public void BenefitStatic_TripleXP()
        {
            _benefit_static.StateMachine.SendEvent("tripleXP");
        }

        public void BenefitStatic_BenefitExpressLobbyBonus()
        {
            _benefit_static.StateMachine.SendEvent("benefit_expressLobbyBonus");
        }

        public void BenefitStatic_MegaBonus()
        {
            _benefit_static.StateMachine.SendEvent("mega_bonus");
        }

        public void BenefitStatic_BoardPrize()
        {
            _benefit_static.StateMachine.SendEvent("board_prize");
        }

        public void BenefitStatic_BenefitGiftX2()
        {
            _benefit_static.StateMachine.SendEvent("benefit_gift_x2");
        }

        public void BenefitStatic_BenefitGiftX3()
        {
            _benefit_static.StateMachine.SendEvent("benefit_gift_x3");
        }

        public void BenefitStatic_QuadXP()
        {
            _benefit_static.StateMachine.SendEvent("quadXP");
        }

        public void BenefitStatic_CashBack()
        {
            _benefit_static.StateMachine.SendEvent("cash_back");
        }

        public void BenefitStatic_BenefitUltraBoost()
        {
            _benefit_static.StateMachine.SendEvent("benefit_ultra_boost");
        }

        public void Glow_Default()
        {
            _glow.StateMachine.SendEvent("default");
        }

        /// <summary>
        /// Sends without waiting; ShowEffectAsync posts the same event and returns an awaitable
        /// task.
        /// </summary>
        public void Glow_Effect()
        {
            _glow.StateMachine.SendEvent("effect");
        }

        /// <summary>
        /// The coin "txt" labels and the "prizeLine" nodes share ids between their animated and
        /// static parents, so every search is scoped to its parent. That is why _coins,
        /// _coins_static, _reward and _reward_static must be assigned first.
        /// </summary>
        protected override void InitializeComponents()
        {
            _item = _sceneObject.FindById<ButtonNode>("item");
            _up = _item.FindById<ControlNode>("up");
            _boxesDown = _item.FindById<ControlNode>("boxesDown");
            _boxesHover = _item.FindById<ControlNode>("boxesHover");
            _coins = _item.FindById<RenderStatesNode>("coins");
            _coins_static = _item.FindById<ContainerNode>("coins_static");
            _reward = _item.FindById<RenderStatesNode>("reward");
            _reward_static = _item.FindById<ContainerNode>("reward_static");
            _benefit = _item.FindById<ControlNode>("benefit");
            _benefit_static = _item.FindById<ControlNode>("benefit_static");
            _glow = _item.FindById<ControlNode>("glow");
            _coinstxt = _coins.FindById<BitmapTextNode>("txt");
            _coins_statictxt = _coins_static.FindById<BitmapTextNode>("txt");
            _rewardprizeLine = _reward.FindById<LinearLayoutGroupNode>("prizeLine");
            _reward_staticprizeLine = _reward_static.FindById<LinearLayoutGroupNode>("prizeLine");
            base.InitializeComponents();
        }

        /// <summary>
        /// Explicit interface implementation that reads and writes base.Active directly.
        /// </summary>
        bool IMemoryBoardGameItemUiControl.Active
        {
            get
            {
                return base.Active;
            }
            set
            {
                base.Active = value;
            }
        }
    }
}
