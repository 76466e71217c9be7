/*
 * Fills a gifts tooltip with benefit items. Each Add...Async call creates a TooltipItem, awaits a
 * benefit icon control from the icon factory, sets the item's content state through a lambda, and
 * places the item in one of five content holders chosen by position. Layout is controlled
 * separately by sending named events from States to the state machines of the tooltip node, its
 * switch node and the close button. InitializeComponents resolves the scene nodes that every other
 * method uses. PostInitialize supplies the cancellation token used when items are created.
 * ClearHolders empties all five holders at once.
 */
using Autofac;
using ZALVETIA.Common.UI.UserInterface.BenefitIcons.Factory;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Crafting.Models;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ZALVETIA.Common.UI.Model.Collectibles.Models;
using ZALVETIA.Common.UI.Model.PromotionWheel;
using ZALVETIA.Common.UI.UserInterface.BenefitIcons.Icons;
using ZALVETIA.Common.UserInterface.Popups.Buy.Coins;
using ZALVETIA.Common.UI.UserInterface.Popups.StampCard;
using Slots.Common.API.Model.Palace;
using XLog;

namespace ZALVETIA.Common.UI.UserInterface.Popups.Buy.Coins
{
    /// <summary>
    /// The scene loaded from this resource must contain every node id that InitializeComponents
    /// looks up, or the lookups there fail.
    /// </summary>
    [SceneResource("Popups/PaymentPage/giftsTooltip.object")]
    public class GiftsTooltipControl : UiControl
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("GiftsTooltipControl");
        /// <summary>
        /// Matches the number of content holders, so valid positions are 0 through 4. The warning
        /// in SetTooltipItemOnLine quotes this bound.
        /// </summary>
        public const int MaximumIconsInTooltip = 5;

        /// <summary>
        /// Event names sent to the state machines. Default, Line and Up/Down go to _giftsTooltip,
        /// the icon-count Top/Bottom events go to _giftsTooltipSwitch, and Up is also sent to the
        /// close button.
        /// </summary>
        public static class States
        {
            public const string Default = "default";

            public const string Line0 = "Line0";

            public const string Line1 = "Line1";

            public const string Line2 = "Line2";

            public const string Line3 = "Line3";

            public const string Line4 = "Line4";

            public const string Line5 = "Line5";

            public const string Up = "up";

            public const string Down = "down";

            public const string N1IconsTooltipTop = "1IconsTooltipTop";

            public const string N1IconsTooltipBottom = "1IconsTooltipBottom";

            public const string N2IconsTooltipBottom = "2IconsTooltipBottom";

            public const string N2IconsTooltipTop = "2IconsTooltipTop";

            public const string N3IconsTooltipTop = "3IconsTooltipTop";

            public const string N3IconsTooltipBottom = "3IconsTooltipBottom";

            public const string N4IconsTooltipTop = "4IconsTooltipTop";

            public const string N4IconsTooltipBottom = "4IconsTooltipBottom";

            public const string N5IconsTooltipBottom = "5IconsTooltipBottom";

            public const string N5IconsTooltipTop = "5IconsTooltipTop";
        }

        /// <summary>
        /// Set only by PostInitialize and read each time a TooltipItem is created. Until
        /// PostInitialize runs it is the default token, which can never be cancelled.
        /// </summary>
        private CancellationToken _cancellationToken;
        private readonly IUiControlFactory _uiControlFactory;
        private readonly IBenefitIconsUiControlFactory _benefitIconsUiControlFactory;

        /// <summary>
        /// Root tooltip node; its state machine receives the Default, Line and Up/Down events.
        /// </summary>
        protected ControlNode _giftsTooltip;

        /// <summary>
        /// Found inside _giftsTooltip; its state machine receives the Top/Bottom icon-count events.
        /// </summary>
        protected ControlNode _giftsTooltipSwitch;

        protected ContainerNode _ikNode_1;

        protected ButtonNode _closeTooltipBtn;

        /// <summary>
        /// Holders 0 to 4 receive items by position in SetTooltipItemOnLine, and ClearHolders
        /// removes their children.
        /// </summary>
        protected ContainerNode _contentHolder0;

        protected ContainerNode _contentHolder1;

        protected ContainerNode _contentHolder2;

        protected ContainerNode _contentHolder3;

        protected ContainerNode _contentHolder4;


        public GiftsTooltipControl(AbstractNode rootNode, IUiControlFactory uiControlFactory, IBenefitIconsUiControlFactory benefitIconsUiControlFactory)
            : base(rootNode)
        {
            _uiControlFactory = uiControlFactory;
            _benefitIconsUiControlFactory = benefitIconsUiControlFactory;
        }


        /// <summary>
        /// Must be called before any Add...Async call if items are to be created with the caller's
        /// token. Calling it again affects only items created afterwards.
        /// </summary>
        public void PostInitialize(CancellationToken cancellationToken)
        {
            _cancellationToken = cancellationToken;
        }
        #region Control Handlers


        /// <summary>
        /// After this subscription, a click on the close button sends the Default event to the
        /// tooltip's state machine. The button must already have been resolved by
        /// InitializeComponents, or subscribing fails.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();
            _closeTooltipBtn.Clicked += GiftsTooltip_Default;
        }

        /// <summary>
        /// The icon task is started here, before GetTooltipItemAsync runs, and always with id 0.
        /// For Mgap, LantavexMax content is chosen when secretStoreEnabled is true and Mgap content
        /// otherwise. HyperPower also sets its extra state. Any type outside these five cases, such
        /// as Chest, still gets its icon but no content state.
        /// </summary>
        public Task AddTooltipItemAsync(BenefitIconType benefitIconType, int position, bool secretStoreEnabled = false)
        {
            return GetTooltipItemAsync(position, (TooltipItem item) =>
            {
                switch (benefitIconType)
                {
                    case BenefitIconType.Mgap:
                        if (secretStoreEnabled)
                        {
                            item.TooltipContentStates_LantavexMax();
                        }
                        else
                        {
                            item.TooltipContentStates_Mgap();
                        }
                        break;
                    case BenefitIconType.LuckyScratch:
                        item.TooltipContentStates_LuckyScratch();
                        break;
                    case BenefitIconType.HyperPower:
                        item.TooltipContentStates_HyperPower();
                        item.SetHyperPowerState();
                        break;
                    case BenefitIconType.MegaBonus:
                        item.TooltipContentStates_MegaBonus();
                        break;
                    case BenefitIconType.DoubleCoinsGift:
                        item.TooltipContentStates_DoubleFriendsGift();
                        break;
                }
            }, _benefitIconsUiControlFactory.GetBenefitIconUiControl(benefitIconType, 0, BenefitIconUiControlSize.Default));
        }


        /// <summary>
        /// The chest type id chooses the icon, and all five chest fields go to the item.
        /// </summary>
        public Task AddChestTooltipItemAsync(int position, ChestBenefitInfo chestInfo)
        {
            return GetTooltipItemAsync(position, (TooltipItem item) =>
            {
                item.SetChestInfo(chestInfo.ChestTypeId, chestInfo.Count, chestInfo.TotalCount, chestInfo.Rareness, chestInfo.ChestName);
            }, _benefitIconsUiControlFactory.GetBenefitIconUiControl(BenefitIconType.Chest, chestInfo.ChestTypeId, BenefitIconUiControlSize.Default));
        }


        /// <summary>
        /// The box Type serves as the icon id for the CraftingBox icon as well as being passed to
        /// the item.
        /// </summary>
        public Task AddBoxTooltipItemAsync(int position, BoxBenefitInfo craftInfo)
        {
            return GetTooltipItemAsync(position, (TooltipItem item) =>
            {
                item.SetBoxInfo(craftInfo.Type, craftInfo.Count, craftInfo.TotalCount, craftInfo.Rareness, craftInfo.Name);
            }, _benefitIconsUiControlFactory.GetBenefitIconUiControl(BenefitIconType.CraftingBox, craftInfo.Type, BenefitIconUiControlSize.Default));
        }

        /// <summary>
        /// Only MinValue reaches the item, while Type selects the PalaceScapesBox icon.
        /// </summary>
        public Task AddScapesBoxTooltipItemAsync(int position, ScapesBoxBenefitInfo scapesBoxInfo)
        {
            return GetTooltipItemAsync(position, (TooltipItem item) =>
            {
                item.SetScapesBoxState(scapesBoxInfo.MinValue);
            }, _benefitIconsUiControlFactory.GetBenefitIconUiControl(BenefitIconType.PalaceScapesBox, scapesBoxInfo.Type, BenefitIconUiControlSize.Default));
        }

        /// <summary>
        /// The quantity goes only to the item; the icon is always requested with id 0.
        /// </summary>
        public Task AddCraftingJokerBoxTooltipItemAsync(int position, int quantity)
        {
            return GetTooltipItemAsync(position, (TooltipItem item) =>
            {
                item.SetCraftingJokerBoxState(quantity);
            }, _benefitIconsUiControlFactory.GetBenefitIconUiControl(BenefitIconType.CraftingJokerBox, 0, BenefitIconUiControlSize.Default));
        }
        /// <summary>
        /// Reuses the chest display with zero count, total count and rareness and no name, so only
        /// chestType varies between items.
        /// </summary>
        public Task AddJokerChestTooltipItemAsync(int position, int chestType)
        {
            return GetTooltipItemAsync(position, (TooltipItem item) =>
            {
                item.SetChestInfo(chestType, 0, 0, 0, string.Empty);
            }, _benefitIconsUiControlFactory.GetBenefitIconUiControl(BenefitIconType.Chest, chestType, BenefitIconUiControlSize.Default));
        }


        /// <summary>
        /// The content state is switched to StatusPoints before the point value is written.
        /// </summary>
        public Task AddStatusPointsTooltipItemAsync(int position, int statusPoints)
        {
            return GetTooltipItemAsync(position, (TooltipItem item) =>
            {
                item.TooltipContentStates_StatusPoints();
                item.SetStatusPointState(statusPoints);
            }, _benefitIconsUiControlFactory.GetBenefitIconUiControl(BenefitIconType.StatusPoints, 0, BenefitIconUiControlSize.Default));
        }

        /// <summary>
        /// The Vault content state is set first, then the coupon duration and multiplier are passed
        /// to it.
        /// </summary>
        public Task AddVaultTooltipItemAsync(int position, long couponDuration, double multiplier)
        {
            return GetTooltipItemAsync(position, (TooltipItem item) =>
            {
                item.TooltipContentStates_Vault();
                item.SetVaultState(couponDuration, multiplier);
            }, _benefitIconsUiControlFactory.GetBenefitIconUiControl(BenefitIconType.Vault, 0, BenefitIconUiControlSize.Default));
        }

        /// <summary>
        /// The multiplier is both the icon id and the content selector. For example, 3 gives
        /// TripleXp, 4 gives QuadXp, and 2 leaves the content state unset while the icon for id 2
        /// is still shown.
        /// </summary>
        public Task AddXpMultiplierTooltipItemAsync(int position, int multiplier)
        {
            return GetTooltipItemAsync(position, (TooltipItem item) =>
            {
                switch (multiplier)
                {
                    case 3:
                        item.TooltipContentStates_TripleXp();
                        break;
                    case 4:
                        item.TooltipContentStates_QuadXp();
                        break;
                }
            }, _benefitIconsUiControlFactory.GetBenefitIconUiControl(BenefitIconType.XpMultiplier, multiplier, BenefitIconUiControlSize.Default));
        }

        /// <summary>
        /// Unlike AddTooltipItemAsync with LuckyScratch, this sets only the multiplier and no
        /// content state.
        /// </summary>
        public Task AddLuckyScratchItemAsync(int position, double multiplier)
        {
            return GetTooltipItemAsync(
                    position,
                    item =>
                    {
                        item.SetLuckyScratchMultiplier(multiplier);
                    },
                    _benefitIconsUiControlFactory.GetBenefitIconUiControl(BenefitIconType.LuckyScratch, 0, BenefitIconUiControlSize.Default)
                );
        }

        /// <summary>
        /// The picks amount goes to the item, and the ExtraPicks icon is requested with id 0.
        /// </summary>
        public Task AddExtraPicksTooltipItemAsync(int position, int picksAmount)
        {
            return GetTooltipItemAsync(position, (TooltipItem item) =>
            {
                item.SetExtraPicksState(picksAmount);
            }, _benefitIconsUiControlFactory.GetBenefitIconUiControl(BenefitIconType.ExtraPicks, 0, BenefitIconUiControlSize.Default));
        }
        /// <summary>
        /// Same pattern as extra picks, but with the ExtraKeys state and icon.
        /// </summary>
        public Task AddExtraKeysTooltipItemAsync(int position, int picksAmount)
        {
            return GetTooltipItemAsync(position, (TooltipItem item) =>
            {
                item.SetExtraKeysState(picksAmount);
            }, _benefitIconsUiControlFactory.GetBenefitIconUiControl(BenefitIconType.ExtraKeys, 0, BenefitIconUiControlSize.Default));
        }
        /// <summary>
        /// The amount goes to the item, and the SkipMissionCard icon is requested with id 0.
        /// </summary>
        public Task AddSkipMissionCardTooltipItemAsync(int position, int skipMissionCardAmount)
        {
            return GetTooltipItemAsync(position, (TooltipItem item) =>
            {
                item.SetSkipMissionCardState(skipMissionCardAmount);
            }, _benefitIconsUiControlFactory.GetBenefitIconUiControl(BenefitIconType.SkipMissionCard, 0, BenefitIconUiControlSize.Default));
        }
        public Task AddStampCardTooltipItemAsync(int position, StampCardBenefitStatus status)
        {
            return GetTooltipItemAsync(position, (TooltipItem item) =>
            {
                item.TooltipContentStates_StampCard();
            }, _benefitIconsUiControlFactory.GetBenefitIconUiControl(BenefitIconType.SkipMissionCard, 0, BenefitIconUiControlSize.Default));
        }
        /// <summary>
        /// The local function is invoked while the arguments are evaluated, so icon loading starts
        /// before the tooltip item is created. The label goes to the item, and the full info goes
        /// to the icon.
        /// </summary>
        public Task AddPromotionWheelTooltipItemAsync(int position, IPromotionWheelBenefitInfo info)
        {
            return GetTooltipItemAsync(
                position,
                item =>
                {
                    item.SetPromotionWheelState(info.Label);
                },
                GetTask());
            async Task<UiControl> GetTask()
            {
                UiControl uiControl = await _benefitIconsUiControlFactory.GetBenefitIconUiControl(BenefitIconType.PromotionWheel, 0, BenefitIconUiControlSize.Default);
                // Init runs only when the factory returns a PromotionWheelBenefitIconUiControl;
                // any other control is returned unchanged.
                if (uiControl is PromotionWheelBenefitIconUiControl promotionWheelBenefitIconUiControl)
                {
                    promotionWheelBenefitIconUiControl.Init(info);
                }

                return uiControl;
            }
        }

        /// <summary>
        /// No value is passed; the item only switches to its treat points state.
        /// </summary>
        public Task AddTreatPointsTooltipItemAsync(int position)
        {
            return GetTooltipItemAsync(position, (TooltipItem item) => 
            {
                item.SetTreatPointsState();
            }, _benefitIconsUiControlFactory.GetBenefitIconUiControl(BenefitIconType.TreatPoints, 0, BenefitIconUiControlSize.Default));
        }
        
        /// <summary>
        /// The duration is handed to the item to display; the icon uses id 0.
        /// </summary>
        public Task AddExpressSuperBonusTooltipItemAsync(int position, TimeSpan duration)
        {
            return GetTooltipItemAsync(position, (TooltipItem item) => 
            {
                item.SetExpressSuperBonusState(duration);
            }, _benefitIconsUiControlFactory.GetBenefitIconUiControl(BenefitIconType.ExpressSuperBonus, 0, BenefitIconUiControlSize.Default));
        }

        /// <summary>
        /// No value is passed; the item only switches to its golden wheel state.
        /// </summary>
        public Task AddGoldenWheelTooltipItemAsync(int position)
        {
            return GetTooltipItemAsync(position, (TooltipItem item) => 
            {
                item.SetGoldenWheelState();
            }, _benefitIconsUiControlFactory.GetBenefitIconUiControl(BenefitIconType.GoldenWheel, 0, BenefitIconUiControlSize.Default));
        }

        /// <summary>
        /// The caller supplies both the icon task and the text task. The text is applied from
        /// inside the initialize action without being awaited, so the item is placed as soon as its
        /// icon is ready, and the text appears whenever textTask completes.
        /// </summary>
        public Task AddExternalBonusGameTooltipItemAsync(int position, Task<UiControl> itemTask, Task<IList<string>> textTask)
        {
            return GetTooltipItemAsync(
                    position,
                    item =>
                    {
                        item.TooltipContentStates_ExternalBonusGame();
                        SetTextAsync(item, textTask);
                    },
                    itemTask
                );
        }

        /// <summary>
        /// If textTask is cancelled, the method ends quietly and the item keeps no text. Other
        /// exceptions propagate into the task this method returns.
        /// </summary>
        private async Task SetTextAsync(TooltipItem item, Task<IList<string>> textTask)
        {
            try
            {
                IList<string> strings = await textTask;
                item.SetExternalBonusGameText(strings);
            }
            catch (OperationCanceledException)
            {
                //Means when cancel this operation
                //no need to handle error
            }
        }

        /// <summary>
        /// The duration is handed to the item, and the PetWashMe icon is requested with id 0.
        /// </summary>
        public Task AddPetWashMeTooltipItemAsync(int position, TimeSpan duration)
        {
            return GetTooltipItemAsync(position, (TooltipItem item) => 
            {
                item.SetPetWashMeState(duration);
            }, _benefitIconsUiControlFactory.GetBenefitIconUiControl(BenefitIconType.PetWashMe, 0, BenefitIconUiControlSize.Default));
        }

        #region Task
        /// <summary>
        /// Removes the items from all five holders. A later call for the same position then does
        /// not add a second child next to an earlier one.
        /// </summary>
        public void ClearHolders()
        {
            _contentHolder0.RemoveAllChildren();
            _contentHolder1.RemoveAllChildren();
            _contentHolder2.RemoveAllChildren();
            _contentHolder3.RemoveAllChildren();
            _contentHolder4.RemoveAllChildren();
        }

        /// <summary>
        /// Maps positions 0 to 4 to their holders. For example, position 5 or -1 logs a warning,
        /// returns false and adds nothing.
        /// </summary>
        private bool SetTooltipItemOnLine(TooltipItem tooltipItem, int position)
        {
            switch (position)
            {
                case 0:
                    _contentHolder0.AddChild(tooltipItem);
                    return true;

                case 1:
                    _contentHolder1.AddChild(tooltipItem);
                    return true;

                case 2:
                    _contentHolder2.AddChild(tooltipItem);
                    return true;

                case 3:
                    _contentHolder3.AddChild(tooltipItem);
                    return true;

                case 4:
                    _contentHolder4.AddChild(tooltipItem);
                    return true;

                default:
                    Log.Warn($"Position should be positive and less than {MaximumIconsInTooltip}, actual value: {position}");
                    return false;
            }
        }

        /// <summary>
        /// The steps run in this order: the TooltipItem is created with the stored token, the icon
        /// task (already running) is awaited, the type-specific initialize runs, the icon is set as
        /// content, and only then is the item placed. If the position is out of range, the item is
        /// disposed instead of shown. A cancelled creation or a failed icon task ends the method
        /// before anything is added.
        /// </summary>
        private async Task GetTooltipItemAsync(int position, Action<TooltipItem> initialize, Task<UiControl> getUiControlTask)
        {
            TooltipItem tooltipItem = await _uiControlFactory.CreateAndInitializeAsync<TooltipItem>(_cancellationToken);
            UiControl uiControl = await getUiControlTask;
            initialize(tooltipItem);
            tooltipItem.SetTooltipContent(uiControl);
            if (!SetTooltipItemOnLine(tooltipItem, position))
            {
                tooltipItem.Dispose();
            }
        }
        #endregion
        /// <summary>
        /// Also runs as the close button's click handler, subscribed in OnInitialize.
        /// </summary>
        public void GiftsTooltip_Default()
        {
            _giftsTooltip.StateMachine.SendEvent(States.Default);
        }
        /// <summary>
        /// Each of these methods forwards one Line event from States to _giftsTooltip's state
        /// machine.
        /// </summary>
        public void GiftsTooltip_Line0()
        {
            _giftsTooltip.StateMachine.SendEvent(States.Line0);
        }
        public void GiftsTooltip_Line1()
        {
            _giftsTooltip.StateMachine.SendEvent(States.Line1);
        }
        public void GiftsTooltip_Line2()
        {
            _giftsTooltip.StateMachine.SendEvent(States.Line2);
        }
        public void GiftsTooltip_Line3()
        {
            _giftsTooltip.StateMachine.SendEvent(States.Line3);
        }
        public void GiftsTooltip_Line4()
        {
            _giftsTooltip.StateMachine.SendEvent(States.Line4);
        }
        public void GiftsTooltip_Line5()
        {
            _giftsTooltip.StateMachine.SendEvent(States.Line5);
        }
        /// <summary>
        /// Up and Down are also sent to _giftsTooltip's state machine.
        /// </summary>
        public void GiftsTooltip_Up()
        {
            _giftsTooltip.StateMachine.SendEvent(States.Up);
        }
        public void GiftsTooltip_Down()
        {
            _giftsTooltip.StateMachine.SendEvent(States.Down);
        }
        /// <summary>
        /// Each of these methods forwards one icon-count Top or Bottom event to
        /// _giftsTooltipSwitch's state machine rather than to the tooltip's.
        /// </summary>
        public void GiftsTooltipSwitch_1IconsTooltipTop()
        {
            _giftsTooltipSwitch.StateMachine.SendEvent(States.N1IconsTooltipTop);
        }
        public void GiftsTooltipSwitch_1IconsTooltipBottom()
        {
            _giftsTooltipSwitch.StateMachine.SendEvent(States.N1IconsTooltipBottom);
        }
        public void GiftsTooltipSwitch_2IconsTooltipBottom()
        {
            _giftsTooltipSwitch.StateMachine.SendEvent(States.N2IconsTooltipBottom);
        }
        public void GiftsTooltipSwitch_2IconsTooltipTop()
        {
            _giftsTooltipSwitch.StateMachine.SendEvent(States.N2IconsTooltipTop);
        }
        public void GiftsTooltipSwitch_3IconsTooltipTop()
        {
            _giftsTooltipSwitch.StateMachine.SendEvent(States.N3IconsTooltipTop);
        }
        public void GiftsTooltipSwitch_3IconsTooltipBottom()
        {
            _giftsTooltipSwitch.StateMachine.SendEvent(States.N3IconsTooltipBottom);
        }
        public void GiftsTooltipSwitch_4IconsTooltipTop()
        {
            _giftsTooltipSwitch.StateMachine.SendEvent(States.N4IconsTooltipTop);
        }
        public void GiftsTooltipSwitch_4IconsTooltipBottom()
        {
            _giftsTooltipSwitch.StateMachine.SendEvent(States.N4IconsTooltipBottom);
        }
        public void GiftsTooltipSwitch_5IconsTooltipBottom()
        {
            _giftsTooltipSwitch.StateMachine.SendEvent(States.N5IconsTooltipBottom);
        }
        public void GiftsTooltipSwitch_5IconsTooltipTop()
        {
            _giftsTooltipSwitch.StateMachine.SendEvent(States.N5IconsTooltipTop);
        }
        /// <summary>
        /// Sends Up to the button's own state machine, not the tooltip's.
        /// </summary>
        public void CloseTooltipBtn_Up()
        {
            _closeTooltipBtn.StateMachine.SendEvent(States.Up);
        }
        /// <summary>
        /// Each lookup searches inside the node found just before it, so the order matters: the
        /// tooltip first, then the switch, then _ikNode_1, which holds the close button and all
        /// five holders.
        /// </summary>
        protected override void InitializeComponents()
        {
            _giftsTooltip = _sceneObject.FindById<ControlNode>("giftsTooltip");
            _giftsTooltipSwitch = _giftsTooltip.FindById<ControlNode>("giftsTooltipSwitch");
            _ikNode_1 = _giftsTooltipSwitch.FindById<ContainerNode>("ikNode_1");
            _closeTooltipBtn = _ikNode_1.FindById<ButtonNode>("closeTooltipBtn");
            _contentHolder0 = _ikNode_1.FindById<ContainerNode>("contentHolder0");
            _contentHolder1 = _ikNode_1.FindById<ContainerNode>("contentHolder1");
            _contentHolder2 = _ikNode_1.FindById<ContainerNode>("contentHolder2");
            _contentHolder3 = _ikNode_1.FindById<ContainerNode>("contentHolder3");
            _contentHolder4 = _ikNode_1.FindById<ContainerNode>("contentHolder4");
            base.InitializeComponents();
        }
        #endregion
    }
}
