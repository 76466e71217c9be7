/*
 * Drives one tile of the memory-board game: it binds the nodes of its scene object, passes button
 * clicks on as ItemClicked, and changes the tile's look by sending named events to the state
 * machines of those nodes. OnInitialize reads _item, so the lookups in InitializeComponents must
 * have filled the fields first. SetItemState picks a board variant. SetReward, SetStaticReward and
 * SetCoinsValue fill the prize content. The async methods let a caller await either a 'grow' event
 * from the item or the glow 'effect' transition. The only mutable state shared between calls is
 * the completion source that WaitBenefitAnimByEventAsync replaces and Dispose cancels.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Ext;
using Slots.Common.Utils;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using Slots.Common.Helpers;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.MemoryBoardGame
{
    using static XmasMatchItemUiControl.States;

    /// <summary>
    /// Binds the control to the item scene object at this path, so every id looked up in
    /// InitializeComponents must exist in that object.
    /// </summary>
    [SceneResource("XmasMatch/MemoryBoardGameBoard/item.object")]
    [NotUniquePerMoment(28)]
    public class XmasMatchItemUiControl : UiControl, IMemoryBoardGameItemUiControl
    {
        /// <summary>
        /// These are the names of the state-machine events this control sends. Each literal in the
        /// methods below matches one of these values, so renaming an event in the scene means
        /// changing both places.
        /// </summary>
        public static class States
        {
            public const string Show = "show",
                Show1 = "show1",
                Show2 = "show2",
                Show3 = "show3",
                Show4 = "show4",
                Show5 = "show5",
                Show6 = "show6",
                Default = "default",
                AnimGrow = "anim_grow",
                Up = "up",
                WinSmall = "winSmall",
                WinSmallStatic = "winSmall_static",
                WinWaterTree = "winWaterTree",
                WinWaterTreeStatic = "winWaterTreeStatic",
                WinRewardsTree = "winRewardsTree",
                WinRewardsTreeStatic = "winRewardsTreeStatic",
                WinBoostMode = "winBoostMode",
                WinBoostModeStatic = "winBoostModeStatic",
                WinJackpotTree = "winJackpotTree",
                WinJackpotTreeStatic = "winJackpotTreeStatic",
                WinMoneyTree = "winMoneyTree",
                WinMoneyTreeStatic = "winMoneyTreeStatic",
                WinPickCrown = "winPickCrown",
                WinPickCrownStatic = "winPickCrownStatic",
                BenefitBoostMode = "benefit_boost_mode",
                DoubleXP = "doubleXP",
                TripleXP = "tripleXP",
                BenefitExpressLobbyBonus = "benefit_expressLobbyBonus",
                MegaBonus = "mega_bonus",
                BoardPrize = "board_prize",
                BenefitGiftX2 = "benefit_gift_x2",
                BenefitGiftX3 = "benefit_gift_x3",
                QuadXP = "quadXP",
                CashBack = "cash_back",
                BenefitUltraBoost = "benefit_ultra_boost",
                Effect = "effect";
        }
        
        /// <summary>
        /// Holds the board-variant actions, indexed from zero: entry i sends show{i+1} to
        /// _itemStates, so board id 1 maps to entry 0.
        /// </summary>
        private List<Action> _itemViewStates;

        /// <summary>
        /// Starts as a fresh, never-completed instance, so Dispose can cancel it even if no wait
        /// was ever started.
        /// </summary>
        private TaskCompletionSource _tcs = new TaskCompletionSource();

        /// <summary>
        /// Root of the tile. Its state machine holds the show and show1..show6 board variants, and
        /// _item is its child button.
        /// </summary>
        protected ControlNode _itemStates;
        protected ButtonNode _item;

        /// <summary>
        /// Child controls of _item that accept the same show and show1..show6 events as
        /// _itemStates.
        /// </summary>
        protected ControlNode _up, _boxesDown, _boxesHover;

        /// <summary>
        /// Animated and static versions of the coin and reward displays. Each pair is given the
        /// same content, so either one can be shown.
        /// </summary>
        protected RenderStatesNode _coins;
        protected ContainerNode _coins_static;
        protected RenderStatesNode _reward;
        protected ContainerNode _reward_static;
        protected ControlNode _benefit;
        protected ControlNode _benefit_static;
        protected ControlNode _glow;

        /// <summary>
        /// Holds every gift_box and gift_bow sprite anywhere under _item. They are found with
        /// FindAllById because the id repeats in several subtrees.
        /// </summary>
        protected IReadOnlyCollection<SpriteNode> _itemgift_box, _itemgift_bow;

        /// <summary>
        /// The single gift_box and gift_bow sprite inside each of up, boxesDown and boxesHover,
        /// looked up relative to that parent.
        /// </summary>
        protected SpriteNode _upgift_box, _boxesDowngift_box, _boxesHovergift_box;
        protected SpriteNode _upgift_bow, _boxesDowngift_bow, _boxesHovergift_bow;

        /// <summary>
        /// The text nodes named txt under _coins and _coins_static. SetCoinsValue writes to both.
        /// </summary>
        protected BitmapTextNode _coinstxt;
        protected BitmapTextNode _coins_statictxt;

        /// <summary>
        /// Layout rows named prizeLine that receive reward controls from SetReward and
        /// SetStaticReward.
        /// </summary>
        protected Monosyne.Scene.V3.Layout.LinearLayoutGroupNode _rewardprizeLine;
        protected Monosyne.Scene.V3.Layout.LinearLayoutGroupNode _reward_staticprizeLine;

        /// <summary>
        /// Raised with no arguments on each click of the _item button.
        /// </summary>
        public event Action ItemClicked;
        
        public XmasMatchItemUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Uses _item, so InitializeComponents must already have resolved it; otherwise this
            // subscription throws on a null field.
            _item.Clicked += OnClicked;
            InitializeVisualStates();
        }

        /// <summary>
        /// The order of this list is the mapping SetItemState uses: position 0 sends show1, and so
        /// on up to position 5, which sends show6.
        /// </summary>
        private void InitializeVisualStates()
        {
            _itemViewStates = new List<Action>()
            {
                ItemStates_Show1,
                ItemStates_Show2,
                ItemStates_Show3,
                ItemStates_Show4,
                ItemStates_Show5,
                ItemStates_Show6,
            };
        }

        private void OnClicked()
        {
            // The ?. call means a click does nothing when no handler is attached.
            ItemClicked?.Invoke();
        }

        /// <summary>
        /// Asks the scene state machine for a state with id show{boardId}. If that state exists,
        /// the matching list action sends the event; otherwise the plain 'show' event is sent.
        /// Example: boardId 4 finds show4 and runs entry 3, ItemStates_Show4, while a boardId with
        /// no matching state falls back to 'show'.
        /// </summary>
        public void SetItemState(int boardId)
        {
            if (_itemStates.StateMachine.FindStateById($"show{boardId}") != null)
                _itemViewStates[boardId - 1]();
            else
                ItemStates_Show();
        }

        /// <summary>
        /// Appends the given control to the animated prize row. Each call adds another child, and
        /// nothing is removed here.
        /// </summary>
        public void SetReward(UiControl chestBenefit)
        {
            _rewardprizeLine.AddChild(chestBenefit);
        }

        /// <summary>
        /// Same as SetReward but for the static prize row, so callers that want both looks call
        /// both methods.
        /// </summary>
        public void SetStaticReward(UiControl chestBenefit)
        {
            _reward_staticprizeLine.AddChild(chestBenefit);
        }

        /// <summary>
        /// Both labels get the same shortened, formatted text, so the animated and static coin
        /// displays always read the same.
        /// </summary>
        public void SetCoinsValue(double coins)
        {
            _coinstxt.TextLineRenderer.Text = coins.ToShortenedString(4, "#,0");
            _coins_statictxt.TextLineRenderer.Text = coins.ToShortenedString(4, "#,0");
        }

        /// <summary>
        /// Starts an animation and returns a task that completes when _item reports an event named
        /// 'grow'. The filter is installed before animAction runs, so a 'grow' raised during the
        /// action itself is not missed.
        /// </summary>
        public Task WaitBenefitAnimByEventAsync(Action animAction)
        {
            // Each call replaces the completion source. The filter below reads this field when the
            // event fires, so it completes the newest task.
            _tcs = new TaskCompletionSource();

            // Clearing drops any filter added by an earlier call, so only one 'grow' handler is
            // active; it also removes every other filter on _item.
            _item.EventFilters.Clear();
            _item.EventFilters.Add(new EventFilterByEventName("grow", () =>
            {
                // Uses TrySetResult so that a repeated 'grow' event, or one arriving after Dispose
                // cancelled the task, does not throw.
                _tcs.TrySetResult();
            }));

            animAction();

            return _tcs.Task;
        }

        /// <summary>
        /// Sends 'effect' to the glow node and returns the task for that transition, wrapped with
        /// WithCancellation on the same token.
        /// </summary>
        public Task ShowEffectAsync(CancellationToken token)
        {
            return _glow.PostStateMachineEventAsync("effect", token)
                .WithCancellation(token);
        }
        
        /// <summary>
        /// Sends the same winRewardsTreeStatic event as Item_WinRewardsTreeStatic.
        /// </summary>
        public void Item_RewardsTreeStatic()
        {
            Item_WinRewardsTreeStatic();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Cancels the pending wait, so a caller awaiting WaitBenefitAnimByEventAsync gets a
            // cancelled task instead of waiting forever. It does nothing if that task already
            // completed.
            _tcs.TrySetCanceled();
        }

        /// <summary>
        /// SetItemState reaches show1..show6 through _itemViewStates and reaches this plain 'show'
        /// event through its fallback.
        /// </summary>
        public void ItemStates_Show()
        {
            _itemStates.StateMachine.SendEvent("show");
        }
        
        public  void ItemStates_Show1()
        {
            _itemStates.StateMachine.SendEvent("show1");
        }

        public  void ItemStates_Show2()
        {
            _itemStates.StateMachine.SendEvent("show2");
        }

        public  void ItemStates_Show3()
        {
            _itemStates.StateMachine.SendEvent("show3");
        }

        public  void ItemStates_Show4()
        {
            _itemStates.StateMachine.SendEvent("show4");
        }

        public  void ItemStates_Show5()
        {
            _itemStates.StateMachine.SendEvent("show5");
        }
        
        public  void ItemStates_Show6()
        {
            _itemStates.StateMachine.SendEvent("show6");
        }

        /// <summary>
        /// These methods send events to the _item button's own state machine: default, anim_grow,
        /// up, and the win states, each of which has an animated and a Static variant.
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
        
        public void Item_WinRewardsTreeStatic()
        {
            _item.StateMachine.SendEvent("winRewardsTreeStatic");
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
        /// The show events are repeated for the up, boxesDown and boxesHover children, so each can
        /// be set to the same board variant as _itemStates.
        /// </summary>
        public void Up_Show()
        {
            _up.StateMachine.SendEvent("show");
        }
        
        public  void Up_Show1()
        {
            _up.StateMachine.SendEvent("show1");
        }

        public  void Up_Show2()
        {
            _up.StateMachine.SendEvent("show2");
        }

        public  void Up_Show3()
        {
            _up.StateMachine.SendEvent("show3");
        }

        public  void Up_Show4()
        {
            _up.StateMachine.SendEvent("show4");
        }

        public  void Up_Show6()
        {
            _up.StateMachine.SendEvent("show6");
        }


        public  void Up_Show5()
        {
            _up.StateMachine.SendEvent("show5");
        }

        public void BoxesDown_Show()
        {
            _boxesDown.StateMachine.SendEvent("show");
        }
        
        public  void BoxesDown_Show1()
        {
            _boxesDown.StateMachine.SendEvent("show1");
        }

        public  void BoxesDown_Show2()
        {
            _boxesDown.StateMachine.SendEvent("show2");
        }

        public  void BoxesDown_Show3()
        {
            _boxesDown.StateMachine.SendEvent("show3");
        }

        public  void BoxesDown_Show4()
        {
            _boxesDown.StateMachine.SendEvent("show4");
        }

        public  void BoxesDown_Show6()
        {
            _boxesDown.StateMachine.SendEvent("show6");
        }


        public  void BoxesDown_Show5()
        {
            _boxesDown.StateMachine.SendEvent("show5");
        }

        public void BoxesHover_Show()
        {
            _boxesHover.StateMachine.SendEvent("show");
        }
        
        public  void BoxesHover_Show1()
        {
            _boxesHover.StateMachine.SendEvent("show1");
        }

        public  void BoxesHover_Show2()
        {
            _boxesHover.StateMachine.SendEvent("show2");
        }

        public  void BoxesHover_Show3()
        {
            _boxesHover.StateMachine.SendEvent("show3");
        }

        public  void BoxesHover_Show4()
        {
            _boxesHover.StateMachine.SendEvent("show4");
        }

        public  void BoxesHover_Show6()
        {
            _boxesHover.StateMachine.SendEvent("show6");
        }


        public  void BoxesHover_Show5()
        {
            _boxesHover.StateMachine.SendEvent("show5");
        }

        /// <summary>
        /// Selects which benefit the animated benefit node shows. The BenefitStatic_ methods below
        /// send the same events to benefit_static.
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

        /// <summary>
        /// Glow events sent without waiting. ShowEffectAsync is the awaitable form of Glow_Effect.
        /// </summary>
        public void Glow_Default()
        {
            _glow.StateMachine.SendEvent("default");
        }
        
        public void Glow_Effect()
        {
            _glow.StateMachine.SendEvent("effect");
        }

        /// <summary>
        /// Resolves the node tree top-down. Each lookup searches inside the node found before it,
        /// so the order of these lines must follow the nesting in the scene object.
        /// </summary>
        protected override void InitializeComponents()
        {
            _itemStates = _sceneObject.FindById<ControlNode>("itemStates");
            _item = _itemStates.FindById<ButtonNode>("item");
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
            _itemgift_box = _item.FindAllById<SpriteNode>("gift_box");
            _itemgift_bow = _item.FindAllById<SpriteNode>("gift_bow");
            _upgift_box = _up.FindById<SpriteNode>("gift_box");
            _boxesDowngift_box = _boxesDown.FindById<SpriteNode>("gift_box");
            _boxesHovergift_box = _boxesHover.FindById<SpriteNode>("gift_box");
            _upgift_bow = _up.FindById<SpriteNode>("gift_bow");
            _boxesDowngift_bow = _boxesDown.FindById<SpriteNode>("gift_bow");
            _boxesHovergift_bow = _boxesHover.FindById<SpriteNode>("gift_bow");
            _coinstxt = _coins.FindById<BitmapTextNode>("txt");
            _coins_statictxt = _coins_static.FindById<BitmapTextNode>("txt");
            _rewardprizeLine = _reward.FindById<Monosyne.Scene.V3.Layout.LinearLayoutGroupNode>("prizeLine");
            _reward_staticprizeLine = _reward_static.FindById<Monosyne.Scene.V3.Layout.LinearLayoutGroupNode>("prizeLine");
            // Base initialization runs only after all the fields above are assigned.
            base.InitializeComponents();
        }

        /// <summary>
        /// Forwards to the base control's Active, so callers using IMemoryBoardGameItemUiControl
        /// toggle the same flag.
        /// </summary>
        bool IMemoryBoardGameItemUiControl.Active
        {
            get => base.Active;
            set => base.Active = value;
        }
    }
}
