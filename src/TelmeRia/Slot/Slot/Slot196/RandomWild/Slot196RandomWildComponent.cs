/*
 * Turns whole reels into wilds during free spins. Each reel the helper reports for the random-wild
 * icon yields three icon positions, and each position gets a coin object. A third of the way into
 * its bang animation, the coin substitutes the stopped icon with the configured replacement and
 * later removes the substitute entities. Free-spin start and recovery show the expanded-wild
 * object, the end of free spins resets it, and leaving the request state removes substitutes and
 * makes every entity visible again. The awaiter is held until the sequence finishes, and the
 * provider pauses while the game scene is inactive.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.ReelEngineInfra.Systems;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events.SoundEvents;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.FreeSpins;
using TelmeRia.Slot.Slot.Slot125;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.Slot196;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.Components;
using Slots.Common;
using Slots.Common.Machines;
using ReelsEngine.V2ToV3Migration;
using Monosyne.Events;
using Monosyne.Actions;
using Monosyne.Components;
using Monosyne.Entities;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot196.RandomWild
{
    internal class Slot196RandomWildComponent : ListenerSlotComponent, IListener<StartFreeSpinsClose>, IListener<Recovery>, IRunnerComponent
    {
        private readonly Slot196Config _config;
        /// <summary>
        /// Pool of coin objects reused by index across spins; it grows to the largest icon count
        /// seen.
        /// </summary>
        private readonly List<GameComponent> _wildObjects = new List<GameComponent>();

        private const string RandomWildScenePath = "slot/wildCoins.object";

        private readonly IActivityEngineDetector _detector = new FreeSpinsActivityEngineDetector();
        private Slot125ActionActivatorProvider _actionActivatorProvider;
        private ReelEngine _reelEngine;
        private GameComponent _wildHolder;
        private GameComponent _wildReelObject;
        private Vector2D _symbolSize;
        private Index _drawableIndex;
        private ISoundPlayerWrapper _activateSound;
        private IResourceFactory _resourceFactory;
        
        public Slot196RandomWildComponent(Slot196Config config)
        {
            _config = config;
        }

        public override void Unload(LoadContext context)
        {
            // Stops any running animation before unloading; the null check covers the case where
            // Initialize never ran.
            _actionActivatorProvider?.Stop();
            base.Unload(context);
        }

        public override void Initialize()
        {
            base.Initialize();
            _reelEngine = MachineEnvironment.ReelEngine;
            _wildHolder = MachineEnvironment.SlotScene.FindById("coins_random_wild_icon_holder");
            _wildReelObject = MachineEnvironment.SlotScene.FindById("expanded_wild");
            _actionActivatorProvider = new Slot125ActionActivatorProvider(MachineEnvironment.Game.FramePulse);
            _symbolSize = _reelEngine.ReelConfig.SymbolSize;
            _drawableIndex = _reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
            _activateSound = MachineEnvironment.SoundsScene.FindById("expanding_wild_sound").ToSoundWrapper();
            _resourceFactory = MachineEnvironment.ResourceFactory;
        }

        public override void Subscribe()
        {
            base.Subscribe();
            // GameStateMachine may be null, in which case only the active-change handler is
            // attached.
            if (GameStateMachine != null)
            {
                GameStateMachine.EndFreeSpinToIdle.Triggered += OnFreeSpinsEnded;
                GameStateMachine.MakeRequest.Exited += ShowAllEntities;
            }
            
            MachineEnvironment.GameScene.ActiveChanged += OnActiveChanged;
        }

        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
            {
                GameStateMachine.MakeRequest.Exited -= ShowAllEntities;
                GameStateMachine.EndFreeSpinToIdle.Triggered -= OnFreeSpinsEnded;
            }
            
            MachineEnvironment.GameScene.ActiveChanged -= OnActiveChanged;
            base.Unsubscribe();
        }

        public void Handle(StartFreeSpinsClose e)
        {
            OnFreeSpinsStarted(GameStateMachine.Stop.CurrentResponse.FreeSpins.Count);
        }
        
        public void Handle(Recovery e)
        {
            OnFreeSpinsStarted(GameStateMachine.Stop.CurrentResponse.FreeSpins.Count);
        }
        
        private void OnActiveChanged(GameComponent pulser)
        {
            _actionActivatorProvider?.Pause(!pulser.Active);
        }

        private void OnFreeSpinsStarted(int count)
        {
            // Resets the object to its default state first and then shows it, both on a fresh
            // start and on recovery.
            _wildReelObject.PostStateMachineEvent("default");
            _wildReelObject.PostStateMachineEvent("show");
        }

        private void OnFreeSpinsEnded(Event e)
        {
            _wildReelObject.PostStateMachineEvent("default");
        }

        private void ShowAllEntities()
        {
            // Clears leftover substitutes and sets every entity visible when the request state
            // exits, undoing whatever the previous spin's animation left.
            _reelEngine.EntitiesEngine
                .RemoveEntitiesByFilter(SubstituteSystem.SubstituteMarker);
            var entities = _reelEngine.EntitiesEngine.GetAllEntities().Array;
            foreach (var entity in entities)
            {
                _reelEngine.SetVisible(entity, true);
            }
        }
        
        private void LoadWildObject()
        {
            var wildObject = Shared.Utils.Load(_resourceFactory, RandomWildScenePath);
            _wildHolder.AddChild(wildObject);
            _wildObjects.Add(wildObject);
        }

        private AbstractIntervalAction GetSubstituteAction(IconIndex icon)
        {
            // The drawable index is read when the action is built, before the delay, so it is the
            // icon currently stopped at that cell.
            var drawId = _reelEngine.GetStopedIconIndex(icon.Reel, icon.Line);
            var sustituteIcon = new FuncIntervalAction(() =>
            {
                var replaceIconId = _config.RandomWild.ReplaceToIconId;
                // Swaps the cell to the replacement icon and also writes the replacement into the
                // stopped entity's drawable component.
                _reelEngine.SubstituteEntity(icon.Reel, icon.Line, drawId, replaceIconId);
                _reelEngine.GetStopedEntity(icon.Reel, icon.Line).Set(_drawableIndex, replaceIconId);
            }, true);
            // The substitute entities are removed after SubstituteRemoveDelay, while the entity's
            // drawable index stays set to the replacement.
            return new SequenceInterval(
                sustituteIcon,
                new DelayAction(_config.RandomWild.SubstituteRemoveDelay),
                new FuncIntervalAction(() =>
                {
                    _reelEngine.EntitiesEngine
                        .RemoveEntitiesByFilter(SubstituteSystem.SubstituteMarker);
                }, true));
        }

        private AbstractIntervalAction CreateAnimationActions(List<IconIndex> icons)
        {
            // An empty icon list yields an empty action; Run never reaches this path because it
            // checks the count first.
            if (icons.Count == 0)
            {
                return new EmptyIntervalAction();
            }
            var actions = new List<AbstractIntervalAction>();
            while (icons.Count > _wildObjects.Count)
            {
                LoadWildObject();
            }
            for (int i = 0; i < icons.Count; i++)
            {
                var icon = icons[i];
                var wildObject = _wildObjects[i];
                var animationBang = wildObject.GetAnimation("bang0");
                var animationEmpty = wildObject.GetAnimation("empty");
                var sustituteSequence = new SequenceInterval(
                    new DelayAction(animationBang.DurationInMilliseconds * 1f / 3),
                    GetSubstituteAction(icon));
                var parallel = new ParallelInterval(
                    animationBang,
                    sustituteSequence);

                wildObject.GetTransformModel().Position = new Vector2D(icon.Reel * _symbolSize.X, icon.Line * _symbolSize.Y);

                actions.Add(new SequenceInterval(parallel, animationEmpty));
                // One sound action is added per icon, so a reel of three icons starts the sound
                // three times in parallel.
                actions.Add(Shared.Utils.GetPlaySoundAnimation(_activateSound));
            }

            // All icon sequences wait DelayBeforeReplaceIcons and then run together.
            return new SequenceInterval(
                new DelayAction(_config.RandomWild.DelayBeforeReplaceIcons),
                new ParallelInterval(actions));
        }

        private List<IconIndex> GetWildIcons(SpinResponse response)
        {
            var result = new List<IconIndex>();
            var reels = Slot196Helper.GetRandomWildReels(CurrentResponse, _config.RandomWild.RandomWildIconId);
            if (reels.Count == 0)
            {
                return result;
            }

            for (var column = 0; column < reels.Count; column++)
            {
                for (var line = 0; line < 3; line++)
                {
                    result.Add(new IconIndex(reels[column], line, 0, true));
                }
            }

            return result;
        }

        public void Run(Awaiter<bool> awaiter)
        {
            // Random wilds play only while free spins are active.
            if (!_detector.IsActive(null, CurrentResponse, PreviousResponse))
            {
                return;
            }
            var icons = GetWildIcons(CurrentResponse);

            if (icons.Count > 0)
            {
                // The awaiter is held only when there is work, and the provider's completion
                // callback releases it.
                awaiter.AddRef();
                var anims = CreateAnimationActions(icons);

                _actionActivatorProvider.StartAction(anims, () => awaiter.Release());
            }
        }
    }
}
