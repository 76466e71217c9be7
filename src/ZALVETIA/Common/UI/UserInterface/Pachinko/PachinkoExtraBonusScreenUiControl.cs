/*
 * Drives the pachinko extra-bonus table screen, with one row per status tier from Silver to Black
 * Diamond. Each row has a text animation node, a states node holding regular and custom value
 * texts, and a flying value text under the shared animValueStates node. InitializeComponents
 * resolves every node by id, and OnInitialize then packs each tier's nodes into a
 * PachinkoExtraBonusTableItem keyed by TrsStatusType, so resolution must happen first. Async
 * methods post state machine events that callers can await, and the one-line helpers send single
 * events synchronously. A named event from animValueStates is forwarded through
 * OnStartAnimAfterTrs.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Slots.Common;
using Slots.Common.Managers.TotalRewardSocial;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Pachinko
{
    /// <summary>
    /// Every node field below is assigned only in InitializeComponents and stays null until that
    /// runs.
    /// </summary>
    [SceneResource("Pachinko/MiniGame/reDrop.object")]
    public class PachinkoExtraBonusScreenUiControl : UiControl
    {
        protected ControlNode _showStates;
        protected ControlNode _silverTxtAnim;
        protected ControlNode _goldTxtAnim;
        protected ControlNode _platinumTxtAnim;
        protected ControlNode _diamondTxtAnim;
        protected ControlNode _royalDiamondTxtAnim;
        protected ControlNode _blackDiamondTxtAnim;
        protected ControlNode _animValueStates;
        protected ControlNode _statesSilver;
        /// <summary>
        /// Gold has one extra container level: _statesGold is looked up inside this node rather
        /// than directly inside _goldTxtAnim, unlike the other tiers.
        /// </summary>
        protected ContainerNode _anim;
        protected ControlNode _statesPlatinum;
        protected ControlNode _statesDiamond;
        protected ControlNode _statesRoyalDiamond;
        protected ControlNode _statesBlackDiamond;
        protected ControlNode _particlesState;
        protected BitmapTextNode _valueSilverFlight;
        protected BitmapTextNode _valueGoldFlight;
        protected BitmapTextNode _valuePlatinumFlight;
        protected BitmapTextNode _valueDiamondFlight;
        protected BitmapTextNode _valueRoyalDiamondFlight;
        protected BitmapTextNode _valueBlackDiamondFlight;
        protected BitmapTextNode _valueSilverRegular;
        protected BitmapTextNode _valueSilverCustom;
        protected ControlNode _statesGold;
        protected BitmapTextNode _valuePlatinumRegular;
        protected BitmapTextNode _valuePlatinumCustom;
        protected BitmapTextNode _valueDiamondRegular;
        protected BitmapTextNode _valueDiamondCustom;
        protected BitmapTextNode _valueRoyalDiamondRegular;
        protected BitmapTextNode _valueRoyalDiamondCustom;
        protected BitmapTextNode _valueBlackDiamondRegular;
        protected BitmapTextNode _valueBlackDiamondCustom;
        protected BitmapTextNode _valueGoldRegular;
        protected BitmapTextNode _valueGoldCustom;

        /// <summary>
        /// Event names accepted by the state machines on this screen. The methods below pass the
        /// same strings as literals, so renaming an event in the scene means changing both places.
        /// </summary>
        public static class States
        {
            public const string Default = "default";
            public const string Appearance = "appearance";
            public const string Idle = "idle";
            public const string Hide = "hide";
            public const string Anim = "anim";
            public const string Regular = "regular";
            public const string Custom = "custom";
            /// <summary>
            /// Only the Black Diamond states node is sent this event, through
            /// StatesBlackDiamond_Mark.
            /// </summary>
            public const string Mark = "mark";
            public const string Silver = "silver";
            public const string Gold = "gold";
            public const string Platinum = "platinum";
            public const string Diamond = "diamond";
            public const string RoyalDiamond = "royalDiamond";
            public const string BlackDiamond = "blackDiamond";
        }

        /// <summary>
        /// Raised whenever _animValueStates emits the event named startAnimAfterTrs. The filter
        /// that raises it is registered once, in OnInitialize.
        /// </summary>
        public event System.Action OnStartAnimAfterTrs;
        /// <summary>
        /// Filled in OnInitialize with six entries, Silver through BlackDiamond. It is null before
        /// that, so AnimateTableRowAsync called earlier would throw on TryGetValue.
        /// </summary>
        public IDictionary<TrsStatusType, PachinkoExtraBonusTableItem> TableItems { get; private set; }

        public PachinkoExtraBonusScreenUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Each item captures the node fields as they are at this moment, so
            // InitializeComponents must already have assigned them. Each fly action is a delegate
            // bound to this instance that switches _animValueStates to that tier's state.
            TableItems = new Dictionary<TrsStatusType, PachinkoExtraBonusTableItem>
            {
                [TrsStatusType.Silver] = new PachinkoExtraBonusTableItem(
                    animContainer: _silverTxtAnim,
                    regularValueTextNode: _valueSilverRegular,
                    customValueTextNode: _valueSilverCustom,
                    flyAnimationAction: AnimValueStates_Silver,
                    flyValueTextNode: _valueSilverFlight
                ),
                [TrsStatusType.Gold] = new PachinkoExtraBonusTableItem(
                    animContainer: _goldTxtAnim,
                    regularValueTextNode: _valueGoldRegular,
                    customValueTextNode: _valueGoldCustom,
                    flyAnimationAction: AnimValueStates_Gold,
                    flyValueTextNode: _valueGoldFlight
                ),
                [TrsStatusType.Platinum] = new PachinkoExtraBonusTableItem(
                    animContainer: _platinumTxtAnim,
                    regularValueTextNode: _valuePlatinumRegular,
                    customValueTextNode: _valuePlatinumCustom,
                    flyAnimationAction: AnimValueStates_Platinum,
                    flyValueTextNode: _valuePlatinumFlight
                ),
                [TrsStatusType.Diamond] = new PachinkoExtraBonusTableItem(
                    animContainer: _diamondTxtAnim,
                    regularValueTextNode: _valueDiamondRegular,
                    customValueTextNode: _valueDiamondCustom,
                    flyAnimationAction: AnimValueStates_Diamond,
                    flyValueTextNode: _valueDiamondFlight
                ),
                [TrsStatusType.RoyalDiamond] = new PachinkoExtraBonusTableItem(
                    animContainer: _royalDiamondTxtAnim,
                    regularValueTextNode: _valueRoyalDiamondRegular,
                    customValueTextNode: _valueRoyalDiamondCustom,
                    flyAnimationAction: AnimValueStates_RoyalDiamond,
                    flyValueTextNode: _valueRoyalDiamondFlight
                ),
                [TrsStatusType.BlackDiamond] = new PachinkoExtraBonusTableItem(
                    animContainer: _blackDiamondTxtAnim,
                    regularValueTextNode: _valueBlackDiamondRegular,
                    customValueTextNode: _valueBlackDiamondCustom,
                    flyAnimationAction: AnimValueStates_BlackDiamond,
                    flyValueTextNode: _valueBlackDiamondFlight
                )
            };

            // The null-conditional invoke means nothing happens when the scene emits this event
            // and nobody has subscribed.
            _animValueStates.EventFilters.Add(new EventFilterByEventName("startAnimAfterTrs", () => OnStartAnimAfterTrs?.Invoke()));
        }

        /// <summary>
        /// Puts the Black Diamond value area in its regular state. ShowBlackDiamondMark is the
        /// counterpart and shows the mark state on the same node.
        /// </summary>
        public void ShowBlackDiamondPercentage()
        {
            StatesBlackDiamond_Regular();
        }

        public void ShowBlackDiamondMark()
        {
            StatesBlackDiamond_Mark();
        }

        /// <summary>
        /// Posts the same appearance event as ShowStates_Appearance, but returns a task the caller
        /// can await and cancel.
        /// </summary>
        public Task ShowTableWithAppearanceAnimationAsync(CancellationToken cancellationToken)
        {
            return _showStates.PostStateMachineEventAsync("appearance", cancellationToken);
        }

        /// <summary>
        /// For Gold, the item first sends gold to _animValueStates to start the flying value, then
        /// posts anim to _goldTxtAnim, and this method awaits that posted event.
        /// </summary>
        public async Task AnimateTableRowAsync(TrsStatusType statusType, CancellationToken cancellationToken)
        {
            // A status type with no table entry completes without animating anything.
            if (!TableItems.TryGetValue(statusType, out var tableItem))
            {
                return;
            }
            await tableItem.ShowAnimationAsync("anim", cancellationToken);
        }

        /// <summary>
        /// Uses the same _showStates machine as the appearance animation.
        /// </summary>
        public Task HideTableAsync(CancellationToken cancellationToken)
        {
            return _showStates.PostStateMachineEventAsync("hide", cancellationToken);
        }

        /// <summary>
        /// Synchronous helpers from here down: each sends one event to one node's state machine and
        /// returns nothing to await.
        /// </summary>
        public void ShowStates_Default()
        {
            _showStates.StateMachine.SendEvent("default");
        }

        public void ShowStates_Appearance()
        {
            _showStates.StateMachine.SendEvent("appearance");
        }

        public void ShowStates_Idle()
        {
            _showStates.StateMachine.SendEvent("idle");
        }

        public void ShowStates_Hide()
        {
            _showStates.StateMachine.SendEvent("hide");
        }

        /// <summary>
        /// The per-tier text animation nodes take idle and anim. The anim event is also what
        /// AnimateTableRowAsync posts through the table item.
        /// </summary>
        public void SilverTxtAnim_Idle()
        {
            _silverTxtAnim.StateMachine.SendEvent("idle");
        }

        public void SilverTxtAnim_Anim()
        {
            _silverTxtAnim.StateMachine.SendEvent("anim");
        }

        /// <summary>
        /// The per-tier states nodes switch between the regular and custom value texts. Both texts
        /// receive the same string from PachinkoExtraBonusTableItem.SetValue.
        /// </summary>
        public void StatesSilver_Regular()
        {
            _statesSilver.StateMachine.SendEvent("regular");
        }

        public void StatesSilver_Custom()
        {
            _statesSilver.StateMachine.SendEvent("custom");
        }

        public void GoldTxtAnim_Idle()
        {
            _goldTxtAnim.StateMachine.SendEvent("idle");
        }

        public void GoldTxtAnim_Anim()
        {
            _goldTxtAnim.StateMachine.SendEvent("anim");
        }

        public void StatesGold_Regular()
        {
            // The Gold states node sits inside the extra _anim container but takes the same events
            // as the other tiers.
            _statesGold.StateMachine.SendEvent("regular");
        }

        public void StatesGold_Custom()
        {
            _statesGold.StateMachine.SendEvent("custom");
        }

        public void PlatinumTxtAnim_Idle()
        {
            _platinumTxtAnim.StateMachine.SendEvent("idle");
        }

        public void PlatinumTxtAnim_Anim()
        {
            _platinumTxtAnim.StateMachine.SendEvent("anim");
        }

        public void StatesPlatinum_Regular()
        {
            _statesPlatinum.StateMachine.SendEvent("regular");
        }

        public void StatesPlatinum_Custom()
        {
            _statesPlatinum.StateMachine.SendEvent("custom");
        }

        public void DiamondTxtAnim_Idle()
        {
            _diamondTxtAnim.StateMachine.SendEvent("idle");
        }

        public void DiamondTxtAnim_Anim()
        {
            _diamondTxtAnim.StateMachine.SendEvent("anim");
        }

        public void StatesDiamond_Regular()
        {
            _statesDiamond.StateMachine.SendEvent("regular");
        }

        public void StatesDiamond_Custom()
        {
            _statesDiamond.StateMachine.SendEvent("custom");
        }

        public void RoyalDiamondTxtAnim_Idle()
        {
            _royalDiamondTxtAnim.StateMachine.SendEvent("idle");
        }

        public void RoyalDiamondTxtAnim_Anim()
        {
            _royalDiamondTxtAnim.StateMachine.SendEvent("anim");
        }

        public void StatesRoyalDiamond_Regular()
        {
            _statesRoyalDiamond.StateMachine.SendEvent("regular");
        }

        public void StatesRoyalDiamond_Custom()
        {
            _statesRoyalDiamond.StateMachine.SendEvent("custom");
        }

        public void BlackDiamondTxtAnim_Idle()
        {
            _blackDiamondTxtAnim.StateMachine.SendEvent("idle");
        }

        public void BlackDiamondTxtAnim_Anim()
        {
            _blackDiamondTxtAnim.StateMachine.SendEvent("anim");
        }

        /// <summary>
        /// Of all the tiers, only Black Diamond's states node is given a mark state here.
        /// </summary>
        public void StatesBlackDiamond_Mark()
        {
            _statesBlackDiamond.StateMachine.SendEvent("mark");
        }

        public void StatesBlackDiamond_Regular()
        {
            _statesBlackDiamond.StateMachine.SendEvent("regular");
        }

        public void StatesBlackDiamond_Custom()
        {
            _statesBlackDiamond.StateMachine.SendEvent("custom");
        }

        /// <summary>
        /// These methods select which tier's flying value plays on the shared _animValueStates
        /// node. The table items use the six tier methods as their fly actions; default is not
        /// wired to any item.
        /// </summary>
        public void AnimValueStates_Default()
        {
            _animValueStates.StateMachine.SendEvent("default");
        }

        public void AnimValueStates_Silver()
        {
            _animValueStates.StateMachine.SendEvent("silver");
        }

        public void AnimValueStates_Gold()
        {
            _animValueStates.StateMachine.SendEvent("gold");
        }

        public void AnimValueStates_Platinum()
        {
            _animValueStates.StateMachine.SendEvent("platinum");
        }

        public void AnimValueStates_Diamond()
        {
            _animValueStates.StateMachine.SendEvent("diamond");
        }

        public void AnimValueStates_RoyalDiamond()
        {
            _animValueStates.StateMachine.SendEvent("royalDiamond");
        }

        public void AnimValueStates_BlackDiamond()
        {
            _animValueStates.StateMachine.SendEvent("blackDiamond");
        }


        /// <summary>
        /// Order matters here. Every lookup after the first searches inside a node found earlier,
        /// so a parent field must be assigned before its children are looked up.
        /// </summary>
        protected override void InitializeComponents()
        {
            _showStates = _sceneObject.FindById<ControlNode>("showStates");
            _silverTxtAnim = _showStates.FindById<ControlNode>("silverTxtAnim");
            _goldTxtAnim = _showStates.FindById<ControlNode>("goldTxtAnim");
            _platinumTxtAnim = _showStates.FindById<ControlNode>("platinumTxtAnim");
            _diamondTxtAnim = _showStates.FindById<ControlNode>("diamondTxtAnim");
            _royalDiamondTxtAnim = _showStates.FindById<ControlNode>("royalDiamondTxtAnim");
            _blackDiamondTxtAnim = _showStates.FindById<ControlNode>("blackDiamondTxtAnim");
            // The particle and flight text nodes below are children of this shared node, not of
            // the tier nodes.
            _animValueStates = _showStates.FindById<ControlNode>("animValueStates");
            _statesSilver = _silverTxtAnim.FindById<ControlNode>("statesSilver");
            _anim = _goldTxtAnim.FindById<ContainerNode>("anim");
            _statesPlatinum = _platinumTxtAnim.FindById<ControlNode>("statesPlatinum");
            _statesDiamond = _diamondTxtAnim.FindById<ControlNode>("statesDiamond");
            _statesRoyalDiamond = _royalDiamondTxtAnim.FindById<ControlNode>("statesRoyalDiamond");
            _statesBlackDiamond = _blackDiamondTxtAnim.FindById<ControlNode>("statesBlackDiamond");
            _particlesState = _animValueStates.FindById<ControlNode>("particlesState");
            _valueSilverFlight = _animValueStates.FindById<BitmapTextNode>("valueSilverFlight");
            _valueGoldFlight = _animValueStates.FindById<BitmapTextNode>("valueGoldFlight");
            _valuePlatinumFlight = _animValueStates.FindById<BitmapTextNode>("valuePlatinumFlight");
            _valueDiamondFlight = _animValueStates.FindById<BitmapTextNode>("valueDiamondFlight");
            _valueRoyalDiamondFlight = _animValueStates.FindById<BitmapTextNode>("valueRoyalDiamondFlight");
            _valueBlackDiamondFlight = _animValueStates.FindById<BitmapTextNode>("valueBlackDiamondFlight");
            _valueSilverRegular = _statesSilver.FindById<BitmapTextNode>("valueSilverRegular");
            _valueSilverCustom = _statesSilver.FindById<BitmapTextNode>("valueSilverCustom");
            // _statesGold is found through _anim, so this line must stay after the _anim lookup,
            // and the Gold value texts must stay after this line.
            _statesGold = _anim.FindById<ControlNode>("statesGold");
            _valuePlatinumRegular = _statesPlatinum.FindById<BitmapTextNode>("valuePlatinumRegular");
            _valuePlatinumCustom = _statesPlatinum.FindById<BitmapTextNode>("valuePlatinumCustom");
            _valueDiamondRegular = _statesDiamond.FindById<BitmapTextNode>("valueDiamondRegular");
            _valueDiamondCustom = _statesDiamond.FindById<BitmapTextNode>("valueDiamondCustom");
            _valueRoyalDiamondRegular = _statesRoyalDiamond.FindById<BitmapTextNode>("valueRoyalDiamondRegular");
            _valueRoyalDiamondCustom = _statesRoyalDiamond.FindById<BitmapTextNode>("valueRoyalDiamondCustom");
            _valueBlackDiamondRegular = _statesBlackDiamond.FindById<BitmapTextNode>("valueBlackDiamondRegular");
            _valueBlackDiamondCustom = _statesBlackDiamond.FindById<BitmapTextNode>("valueBlackDiamondCustom");
            _valueGoldRegular = _statesGold.FindById<BitmapTextNode>("valueGoldRegular");
            _valueGoldCustom = _statesGold.FindById<BitmapTextNode>("valueGoldCustom");
            base.InitializeComponents();
        }
    }
}
