/*
 * Adds a random-wild reveal in front of five stop transitions. When the current response has
 * random-wild icons, the lazy animation locks controls and plays the flower and an orb flight
 * toward the middle of the wilds. It then shows a pooled coin on each wild with a sound, unlocks
 * controls and runs the original animation. The wild positions wait in _stickyIcons until the reel
 * engine reports the slots stopped. Each stopped entity then gets its replaced wild index, and the
 * list is cleared.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot142.RandomWild;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events.ReelsEvents;
using TelmeRia.Slot.Slot.Slot125;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Scene.V3;
using ReelsEngine;
using ReelsEngine.Components;
using ReelsEngine.Managers.Stoppers;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Utils.Machines;

namespace TelmeRia.Slot.Slot.Slot179.RandomWild
{
    class Slot179RandomWildComponent : ListenerSlotComponent,
        IListener<Accelerate>
    {
        private const string FlyObjectName = "slot/orb.object";
        private const string WildTargetId = "wild_target_object";
        private const string WildTargetHolderId = "wild_target";
        private const string RandomWildAppearSoundId = "random_wild_appear";

        /// <summary>
        /// Decides which drawable indices are random wilds and which wild index each one becomes.
        /// </summary>
        private readonly IIconReplaceRule _iconReplaceRule;
        private readonly AbstractIntervalAction _disableControlsAction;
        private readonly AbstractIntervalAction _enableControlsAction;

        private ReelEngine _reelEngine;
        private Slot179WildFlyingObjectActivator _flyingObjectActivator;
        private ContainerNode _wildHolder;
        private ControlNode _flower;
        private AbstractNode _target;
        private SoundPlayerNode _activateSound;
        private Vector2D _symbolSize;
        /// <summary>
        /// Filled when the lazy animation is built, and used and cleared in OnSlotStopped.
        /// </summary>
        private List<IconIndex> _stickyIcons;
        /// <summary>
        /// Pool of coin objects that only grows. Entry i shows the i-th wild of the current reveal.
        /// </summary>
        private readonly List<AbstractNode> _wildObjects = new List<AbstractNode>();

        public Slot179RandomWildComponent(IIconReplaceRule iconReplaceRule)
        {
            _iconReplaceRule = iconReplaceRule;
            // These two steps bracket the reveal sequence: PopupIsOpened is sent first and
            // Decelerate after the coins are shown.
            _disableControlsAction =
                new FuncIntervalAction(
                    () => { MachineEnvironment.EventAggregator.SendMessage<SlotEvents.PopupIsOpened>(); },
                    true);
            _enableControlsAction =
                new FuncIntervalAction(() => { MachineEnvironment.EventAggregator.SendMessage<Decelerate>(); }, true);
        }

        public override void Initialize()
        {
            base.Initialize();

            MultiEngineMachineEnvironment multiEngineMachineEnvironment = (MultiEngineMachineEnvironment)MachineEnvironment;
            _reelEngine = multiEngineMachineEnvironment.MultiReelEngines.ReelEngines[0];
            _reelEngine.SlotsStoped += OnSlotStopped;
            _symbolSize = _reelEngine.ReelConfig.SymbolSize;

            _wildHolder = MachineEnvironment.SlotScene.FindById<ContainerNode>("coins_random_wild_icon_holder");
            _flower = MachineEnvironment.SlotScene.FindById<ControlNode>("flower");
            _activateSound = MachineEnvironment.SoundsScene.FindById<AbstractNode>(RandomWildAppearSoundId).GetSound();
            // Created with a fixed id under wild_target so the flying activator can find it by
            // WildTargetId. Each reveal moves it to the middle of the wilds.
            _target = new AbstractNode(MachineEnvironment.Game) { Id = WildTargetId };
            MachineEnvironment.SlotScene.FindById<ContainerNode>(WildTargetHolderId).AddChild(_target);

            _flyingObjectActivator = new Slot179WildFlyingObjectActivator(MachineEnvironment.SlotScene, MachineEnvironment.Game,
                                                                      MachineEnvironment.ResourceFactory, multiEngineMachineEnvironment.MultiReelEngines.ReelEngines,
                                                                      FlyObjectName, "wild_holder", WildTargetId);

            // Each transition's current action is captured once and wrapped, so the reveal runs
            // before it on whichever stop path is taken.
            AddAnimationOnTransition(GameStateMachine.MakeRequestToStopRegularSpin);
            AddAnimationOnTransition(GameStateMachine.MakeRequestToStopBeginFreeSpin);
            AddAnimationOnTransition(GameStateMachine.MakeRequestToStopBonus);
            AddAnimationOnTransition(GameStateMachine.MakeRequestToStopFreeSpin);
            AddAnimationOnTransition(GameStateMachine.MakeRequestToStopScatter);
        }

        public override void Subscribe()
        {
            base.Subscribe();

            MachineEnvironment.GameScene.ActiveChanged += OnActiveChanged;
        }

        public override void Unsubscribe()
        {
            // _reelEngine is only set in Initialize, so this guard covers Unsubscribe being called
            // before Initialize has run.
            if (_reelEngine != null)
            {
                _reelEngine.SlotsStoped -= OnSlotStopped;
            }
            MachineEnvironment.GameScene.ActiveChanged -= OnActiveChanged;

            base.Unsubscribe();
        }

        private void OnActiveChanged(GameComponent pulser)
        {

        }

        public void Handle(Accelerate message)
        {
            // Only hides the coins; they stay in the pool for later spins.
            _wildObjects.ForEach(x => x.Hidden = true);
        }

        private void LoadWildObject()
        {
            var obj = MachineEnvironment.ResourceFactory.Load<AbstractNode>("slot/wildCoins.object");
            // Starts hidden until its placement step in the sequence shows it.
            obj.Hidden = true;
            _wildHolder.AddChild(obj);
            _wildObjects.Add(obj);
        }

        private AbstractIntervalAction CreateAnimationActions(SpinResponse current, AbstractIntervalAction baseAnimation)
        {
            // With no response, or with no wilds in it, the original animation is returned
            // unchanged.
            if (current == null)
            {
                return baseAnimation;
            }
            
            _stickyIcons = GetWildIcons(current);
            if (_stickyIcons.Count == 0)
            {
                return baseAnimation;
            }
            
            // Loads coins until there is one per wild. For example, 3 wilds with 1 pooled coin
            // loads 2 more.
            while (_stickyIcons.Count > _wildObjects.Count)
            {
                LoadWildObject();
            }

            var iconsPositions = _stickyIcons.Select(GetPositionInReel).ToArray();
            var minX = iconsPositions.Min(x => x.X);
            var maxX = iconsPositions.Max(x => x.X);
            var minY = iconsPositions.Min(x => x.Y);
            var maxY = iconsPositions.Max(x => x.Y);
            
            _target.TransformModel.PositionX = (minX + maxX) / 2;
            _target.TransformModel.PositionY = (minY + maxY) / 2;

            var actions = new List<AbstractIntervalAction>();
            for (var i = 0; i < _stickyIcons.Count; i++)
            {
                var icon = _stickyIcons[i];
                var obj = _wildObjects[i];
                // icon and obj are declared inside the loop, so each closure places its own coin
                // when the step runs.
                var action = new FuncIntervalAction(() =>
                {
                    obj.Hidden = false;
                    obj.TransformModel.Position = GetPositionInReel(icon);
                }, true);
                actions.Add(action);
                // All coin placements, their show animations and the sound end up in one parallel
                // group.
                actions.Add(obj.GetAnimation("show"));
            }
            
            actions.Add(_activateSound.GetPlaySoundAnimation());
            
            // The order is: lock controls, flower, orb flight, coin reveal, unlock, and then the
            // transition's original animation.
            return new SequenceInterval(_disableControlsAction,
                                       _flower.GetAnimation("anim"),
                                       _flyingObjectActivator.GetFlyAnimation(),
                                       new ParallelInterval(actions),
                                       _enableControlsAction,
                                       baseAnimation);
        }

        /// <summary>
        /// Gives the cell centre using only the symbol size: reel times width plus half a width,
        /// and line times height plus half a height. No gap between reels is added.
        /// </summary>
        private Vector2D GetPositionInReel(IconIndex icon)
        {
            var offset = new Vector2D(_symbolSize.X / 2, _symbolSize.Y / 2);

            var x = _symbolSize.X * icon.Reel + offset.X;
            var y = _symbolSize.Y * icon.Line + offset.Y;
            
            return new Vector2D(x, y);
        }
        
        private List<IconIndex> GetWildIcons(SpinResponse response)
        {
            var wildIcons = new List<IconIndex>();
            
            for (var reelIndex = 0; reelIndex < response.ViewReels.Count; reelIndex++)
            {
                for (var linerIndex = 0; linerIndex < response.ViewReels[reelIndex].Count; linerIndex++)
                {
                    var drawableIndex = response.ViewReels[reelIndex][linerIndex];
                    if (_iconReplaceRule.IsRandomWildIcon(drawableIndex))
                    {
                        wildIcons.Add(new IconIndex(reelIndex, linerIndex, drawableIndex, true));
                    }
                }
            }

            return wildIcons;
        }

        private void AddAnimationOnTransition(IResponseTransition<SpinResponse> transition)
        {
            var baseAnimation = transition.TransitionAction;
            // Lazy, so the wilds are read from the stop's current response each time the animation
            // is requested, not at setup.
            transition.SetLazyAnimation(() => CreateAnimationActions(GameStateMachine.Stop.CurrentResponse, baseAnimation));
        }
        
        private void OnSlotStopped()
        {
            // This is null before any reveal has been built, and empty after a spin without wilds.
            if (_stickyIcons == null || _stickyIcons.Count == 0)
            {
                return;
            }

            for (var i = 0; i < _stickyIcons.Count; i++)
            {
                var entity = _reelEngine.GetStopedEntity(_stickyIcons[i].Reel, _stickyIcons[i].Line);
                // A missing stopped entity is skipped. Every other one gets the rule's replacement
                // for its original drawable index.
                entity?.AddComponent(ComponentNames.DrawableIndex, _iconReplaceRule.GetReplacedWildIcon(_stickyIcons[i].DrawableIndex));
            }
            
            // Cleared so that a later stop without a new reveal does not apply these wilds again.
            _stickyIcons.Clear();
        }
    }
}
