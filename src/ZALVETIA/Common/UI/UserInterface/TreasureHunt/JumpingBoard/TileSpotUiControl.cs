/*
 * Presents one board tile spot: its door states, the reward waiting on it, and the animations and
 * sounds played when that reward is collected, each driven through a child node's state machine.
 * Reward nodes built elsewhere are reparented into an idle holder while pending. The Show methods
 * switch the items to claim, move the amount from the trail text to the main value text and play a
 * collect state on the reward indicator, returning its task where a Task is returned. The upgraded
 * prize flow instead stores a one-shot callback fired when the indicator raises "startParticles",
 * and RemoveReward and Dispose empty the holders so added nodes are detached from this tile.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Components;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using ZALVETIA.Common.UI.ExtraUi.DoorTransitionEffect;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Migration.V3.Components;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using Slots.Common.Utils;
using Monosyne.Events.Filters;

namespace ZALVETIA.Common.UI.UserInterface.TreasureHunt.JumpingBoard
{
    [NotUniquePerMoment(12)]
    [DynamicSceneResource(path: "TreasureHunt/Boards/TileSpot{1}.object")]
    public class TileSpotUiControl : UiControl
    {
        public static class States
        {
            public const string Default = "default";
            public const string FinalDoor = "finalDoor";
            public const string Closed = "closed";
            public const string Open = "open";
            public const string Empty = "empty";
            public const string Idle = "idle";
            public const string Claim = "claim";
            public const string Show = "show";
            public const string Hide = "hide";
            public const string CoinCollect = "coin_collect";
            public const string FlagCollect = "flag_collect";
            public const string BenefitCollect = "benefit_collect";
            public const string BoxCollect = "box_collect";
            public const string ChestCollect = "chest_collect";
            public const string Play = "play";
        }
    
        /// <summary>
        /// One-shot callback for the upgraded prize; ShowUpgradedPrizeAnim sets it, and
        /// OnStartParticles invokes it once, then clears it to null.
        /// </summary>
        private Action<ContainerNode> _startParticlesAction;
        
        protected ControlNode _spot;
        
        protected ControlNode _spotStates;
        
        protected ControlNode _rewardItems;
        
        protected BitmapTextNode _textRewardValueTrail;
        
        protected ControlNode _coinsBlast;
        
        protected ControlNode _doorStates;
        
        protected ControlNode _shaningStates;
        
        protected LinearLayoutGroupNode _rewardHolderIdle;
        
        protected ControlNode _rewardIndicator;
        
        protected ControlNode _benefitSounds;
        
        protected ContainerNode _upgradedPrizeHolderStart;
        
        protected BitmapTextNode _textRewardValue;
        
        protected ContainerNode _holderSmallChestCollect;
        
        protected LinearLayoutGroupNode _rewardHolderClaim;
        
        /// <summary>
        /// Set by callers to identify the tile; nothing in this class reads it.
        /// </summary>
        public int SpotId { get; set; }

        public TileSpotUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            
            // Routes the indicator's "startParticles" event to OnStartParticles; this relies on
            // InitializeComponents having already set _rewardIndicator.
            _rewardIndicator.EventFilters.Add(new Slots.Common.EventFilterByEventName("startParticles", OnStartParticles));
        }

        /// <summary>
        /// Places the reward in the idle holder, switches the items to idle and shows the shortened
        /// amount in the trail text, not in the main value text.
        /// </summary>
        public void AddCoinsReward(AbstractNode rewardNode, double coinsAmount)
        {
            AddRewardToHolder(_rewardHolderIdle, rewardNode);
            _textRewardValueTrail.TextRenderer.Format = coinsAmount.ToShortenedString(4, "#,0");
        }
        
        public void AddUpgradedPrizeReward(AbstractNode rewardNode, double percent)
        {
            AddRewardToHolder(_rewardHolderIdle, rewardNode);
            // Uses default double formatting, so 25 gives "25%" and 12.5 gives "12.5%" under a
            // culture with a dot decimal separator.
            _textRewardValueTrail.TextRenderer.Format = $"{percent}%";
        }
        
        /// <summary>
        /// Leaves both texts unchanged, so any earlier trail amount stays visible.
        /// </summary>
        public void AddCommonReward(AbstractNode rewardNode)
        {
            AddRewardToHolder(_rewardHolderIdle, rewardNode);
        }
        
        /// <summary>
        /// Clears the trail text and empties the idle, claim and small chest holders, but leaves
        /// the main value text and every state machine as they were.
        /// </summary>
        public void RemoveReward()
        {
            _textRewardValueTrail.TextRenderer.Format = string.Empty;
            RemoveRewardFromHolder(_rewardHolderIdle);
            RemoveRewardFromHolder(_rewardHolderClaim);
            _holderSmallChestCollect.RemoveAllChildren(ComponentRemoveMode.ByReparent);
        }
        
        /// <summary>
        /// Moves the amount from the trail text to the main text, then returns the task for posting
        /// "coin_collect" to the indicator, so awaiting it waits on that state change.
        /// </summary>
        public Task ShowCoinsRewardAnimAsync(double coinsAmount, CancellationToken cancellationToken)
        {
            RewardItems_Claim();
            _textRewardValueTrail.TextRenderer.Format = string.Empty;
            _textRewardValue.TextRenderer.Format = coinsAmount.ToShortenedString(4, "#,0");
            
            return _rewardIndicator.PostStateMachineEventAsync("coin_collect", cancellationToken);
        }
        
        /// <summary>
        /// The callback is stored before "flag_collect" is sent, so it is in place when the
        /// indicator later raises "startParticles"; a second call before then replaces the pending
        /// callback.
        /// </summary>
        public void ShowUpgradedPrizeAnim(double percent, Action<ContainerNode> startParticlesAction)
        {
            _startParticlesAction = startParticlesAction;
            
            RewardItems_Claim();
            _textRewardValueTrail.TextRenderer.Format = string.Empty;
            _textRewardValue.TextRenderer.Format = $"{percent}%";
            RewardIndicator_FlagCollect();
        }
        
        /// <summary>
        /// The chest icon sits in the claim holder only while "benefit_collect" plays; the main
        /// text is cleared, but the trail text is left untouched.
        /// </summary>
        public async Task ShowChestRewardAnimAsync(UiControl chestIcon, CancellationToken cancellationToken)
        {
            RewardItems_Claim();
            _textRewardValue.TextRenderer.Format = string.Empty;
            _rewardHolderClaim.AddChild(chestIcon);
            
            await _rewardIndicator.PostStateMachineEventAsync("benefit_collect", cancellationToken);
            
            // Skipped if the awaited task faults or is cancelled, since await rethrows; the icon
            // then stays until RemoveReward or Dispose empties the claim holder.
            _rewardHolderClaim.RemoveChild(chestIcon, ComponentRemoveMode.ByReparent);
        }
        
        /// <summary>
        /// Moves to finalDoor only from default; in any other spot state the call does nothing, so
        /// repeating it sends no further event.
        /// </summary>
        public void SetFinalState()
        {
            if (_spotStates.IsInState(TileSpotUiControl.States.Default))
            {
                SpotStates_FinalDoor();
            }
        }
        
        /// <summary>
        /// Returns the task for posting "open" to the door node, unlike DoorStates_Open, which only
        /// sends the event.
        /// </summary>
        public Task ShowOpenFinalDoorAnimAsync(CancellationToken cancellationToken)
        {
            return _doorStates.PostStateMachineEventAsync("open", cancellationToken);
        }
        
        /// <summary>
        /// Adds rather than replaces, so calling an Add method twice leaves two nodes in the idle
        /// holder.
        /// </summary>
        private void AddRewardToHolder(ContainerNode holder, AbstractNode rewardNode)
        {
            holder.AddChild(rewardNode);
            RewardItems_Idle();
        }
        
        private void RemoveRewardFromHolder(ContainerNode holder)
        {
            holder.RemoveAllChildren(ComponentRemoveMode.ByReparent);
        }
        
        /// <summary>
        /// Hands the particle start holder to the pending callback; clearing it afterwards makes
        /// any later "startParticles" event do nothing until a new callback is stored.
        /// </summary>
        private void OnStartParticles()
        {
            _startParticlesAction?.Invoke(_upgradedPrizeHolderStart);
            _startParticlesAction = null;
        }
        
        /// <summary>
        /// When disposing, empties all three holders first, so nodes placed in them from outside
        /// are reparented out before the base class disposes this tile.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _rewardHolderIdle.RemoveAllChildren(ComponentRemoveMode.ByReparent);
                _rewardHolderClaim.RemoveAllChildren(ComponentRemoveMode.ByReparent);
                _holderSmallChestCollect.RemoveAllChildren(ComponentRemoveMode.ByReparent);
            }
            
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// The remaining wrappers each send one event, named like its States constant, to a node's
        /// state machine and return without waiting.
        /// </summary>
        public void SpotStates_Default()
        {
            _spotStates.StateMachine.SendEvent("default");
        }
        
        public void SpotStates_FinalDoor()
        {
            _spotStates.StateMachine.SendEvent("finalDoor");
        }
        
        public void DoorStates_Closed()
        {
            _doorStates.StateMachine.SendEvent("closed");
        }
        
        public void DoorStates_Open()
        {
            _doorStates.StateMachine.SendEvent("open");
        }
        
        public void RewardItems_Empty()
        {
            _rewardItems.StateMachine.SendEvent("empty");
        }
        
        public void RewardItems_Idle()
        {
            _rewardItems.StateMachine.SendEvent("idle");
        }
        
        public void RewardItems_Claim()
        {
            _rewardItems.StateMachine.SendEvent("claim");
        }
        
        public void ShaningStates_Show()
        {
            _shaningStates.StateMachine.SendEvent("show");
        }
        
        public void ShaningStates_Hide()
        {
            _shaningStates.StateMachine.SendEvent("hide");
        }
        
        public void RewardIndicator_Hide()
        {
            _rewardIndicator.StateMachine.SendEvent("hide");
        }
        
        public void RewardIndicator_CoinCollect()
        {
            _rewardIndicator.StateMachine.SendEvent("coin_collect");
        }
        
        public void RewardIndicator_FlagCollect()
        {
            _rewardIndicator.StateMachine.SendEvent("flag_collect");
        }
        
        public void RewardIndicator_BenefitCollect()
        {
            _rewardIndicator.StateMachine.SendEvent("benefit_collect");
        }
        
        /// <summary>
        /// No BenefitSounds_ method is called inside this class; collect sounds play only when
        /// callers invoke them.
        /// </summary>
        public void BenefitSounds_Hide()
        {
            _benefitSounds.StateMachine.SendEvent("hide");
        }
        
        public void BenefitSounds_CoinCollect()
        {
            _benefitSounds.StateMachine.SendEvent("coin_collect");
        }
        
        public void BenefitSounds_FlagCollect()
        {
            _benefitSounds.StateMachine.SendEvent("flag_collect");
        }
        
        public void BenefitSounds_BoxCollect()
        {
            _benefitSounds.StateMachine.SendEvent("box_collect");
        }
        
        public void BenefitSounds_ChestCollect()
        {
            _benefitSounds.StateMachine.SendEvent("chest_collect");
        }
        
        public void CoinsBlast_Default()
        {
            _coinsBlast.StateMachine.SendEvent("default");
        }
        
        public void CoinsBlast_Play()
        {
            _coinsBlast.StateMachine.SendEvent("play");
        }
        
        /// <summary>
        /// Lookups are nested: each node is searched under a parent found on an earlier line, so a
        /// parent must be resolved before its children.
        /// </summary>
        protected override void InitializeComponents()
        {
            _spot = _sceneObject.FindById<ControlNode>("spot");
            _spotStates = _spot.FindById<ControlNode>("spotStates");
            _rewardItems = _spot.FindById<ControlNode>("rewardItems");
            _textRewardValueTrail = _spot.FindById<BitmapTextNode>("textRewardValueTrail");
            _coinsBlast = _spot.FindById<ControlNode>("coinsBlast");
            _doorStates = _spotStates.FindById<ControlNode>("doorStates");
            _shaningStates = _rewardItems.FindById<ControlNode>("shaningStates");
            _rewardHolderIdle = _rewardItems.FindById<LinearLayoutGroupNode>("rewardHolderIdle");
            _rewardIndicator = _rewardItems.FindById<ControlNode>("rewardIndicator");
            _benefitSounds = _rewardItems.FindById<ControlNode>("benefitSounds");
            _upgradedPrizeHolderStart = _rewardItems.FindById<ContainerNode>("upgradedPrizeHolderStart");
            _textRewardValue = _rewardIndicator.FindById<BitmapTextNode>("textRewardValue");
            _holderSmallChestCollect = _rewardIndicator.FindById<ContainerNode>("holderSmallChestCollect");
            _rewardHolderClaim = _rewardIndicator.FindById<LinearLayoutGroupNode>("rewardHolderClaim");
            
            base.InitializeComponents();
        }
    }
}
