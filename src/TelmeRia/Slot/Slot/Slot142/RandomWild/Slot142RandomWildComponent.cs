/*
 * After a winning spin, finds the view-reel icons that the replace rule marks as random wilds and
 * plays a falling-coin animation over each one, swapping the icon for its replacement partway
 * through the impact. Run builds one parallel action from GetWildIcons and CreateAnimationActions,
 * drives it through an ActionActivator on the game frame pulse, and holds the awaiter until the
 * action is done. Coin objects are loaded lazily and reused across spins. Substitute entities are
 * cleared after each swap, and again with every entity made visible when the MakeRequest state
 * exits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.ReelEngineInfra.Systems;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Components;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Entities;
using Index = Monosyne.Entities.Index;
using Monosyne.Ext;
using Monosyne.Ext.Utils;
using ReelsEngine;
using ReelsEngine.Components;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot142.RandomWild
{
    internal class Slot142RandomWildComponent : SlotComponent, IRunnerComponent
    {
        private readonly IIconReplaceRule _iconReplaceRule;
        protected Index _drawableIndex;
        /// <summary>
        /// Pool of loaded coin objects, indexed by position in the icon list; it only grows.
        /// </summary>
        private readonly List<GameComponent> _wildObjects = new List<GameComponent>();
        private readonly Random _random = new Random();
        private ActionActivator _actionActivator;
        private ReelEngine _reelEngine;
        private GameComponent _frogObject;
        private Vector2D _symbolSize;
        private GameComponent _wildHolder;
        private GameComponent _fallingCoinsSound;

        public Slot142RandomWildComponent(IIconReplaceRule replaceRule)
        {
            _iconReplaceRule = replaceRule;
        }

        public override void Initialize()
        {
            base.Initialize();
            var env = (MultiEngineMachineEnvironment) MachineEnvironment;
            _reelEngine = env.MultiReelEngines.ReelEngines[0];
            _wildHolder = MachineEnvironment.SlotScene.FindById("coins_random_wild_icon_holder");
            _symbolSize = _reelEngine.ReelConfig.SymbolSize;
            // The animation runs on the game frame pulse, and OnActiveChanged pauses it while the
            // game scene is inactive.
            _actionActivator = new ActionActivator(MachineEnvironment.Game.FramePulse);
            _drawableIndex = _reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
            _frogObject = MachineEnvironment.SlotScene.FindById("frog");
            _fallingCoinsSound = MachineEnvironment.SoundsScene.FindById("falling_coins_sound");
            // Resets reel visuals each time the MakeRequest state exits, so swapped icons from the
            // previous spin are not left showing.
            GameStateMachine.MakeRequest.Exited += ShowAllEntities;
            MachineEnvironment.GameScene.ActiveChanged += OnActiveChanged;
        }

        public override void Unsubscribe()
        {
            // GameStateMachine may be null at this point, so only the scene handler is removed
            // unconditionally.
            if (GameStateMachine != null)
                GameStateMachine.MakeRequest.Exited -= ShowAllEntities;
            MachineEnvironment.GameScene.ActiveChanged -= OnActiveChanged;
            base.Unsubscribe();
        }

        private void OnActiveChanged(GameComponent pulser)
        {
            _actionActivator.Pause = !pulser.Active;
        }

        private void LoadWildObject()
        {
            var wild = Utils.Load(MachineEnvironment.ResourceFactory, "slot/wildCoins.object");
            _wildHolder.AddChild(wild);
            _wildObjects.Add(wild);
        }

        /// <summary>
        /// Removes every entity with the substitute marker, then makes all remaining entities
        /// visible again.
        /// </summary>
        private void ShowAllEntities()
        {
            _reelEngine.EntitiesEngine.RemoveEntitiesByFilter(SubstituteSystem.SubstituteMarker);
            foreach (var entity in _reelEngine.EntitiesEngine.GetAllEntities().Array)
            {
                _reelEngine.SetVisible(entity, true);
            }
        }

        private AbstractIntervalAction GetSubstituteAction(IconIndex icon)
        {
            // The drawn id is read when the action is built, before any swap, so the rule always
            // sees the original icon.
            var drawId = _reelEngine.GetStopedIconIndex(icon.Reel, icon.Line);
            var substituteAction = new FuncIntervalAction(() =>
            {
                var replaceable = _iconReplaceRule.GetReplacedWildIcon(drawId);
                _reelEngine.SubstituteEntity(icon.Reel, icon.Line, drawId, replaceable);
                // Also writes the new id into the stopped entity's drawable index, so later reads
                // of that entity see the replacement.
                _reelEngine.GetStopedEntity(icon.Reel, icon.Line).Set(_drawableIndex, replaceable);
            });
            // Holds the swap for 100 ms, then clears the substitute-marked entities.
            return new SequenceInterval(
                substituteAction,
                new EmptyIntervalAction(0f) {DurationInMilliseconds = 100f},
                new FuncIntervalAction(() => _reelEngine.EntitiesEngine.RemoveEntitiesByFilter(SubstituteSystem.SubstituteMarker))
            );
        }

        private AbstractIntervalAction CreateAnimationActions(List<IconIndex> icons)
        {
            var actions = new List<AbstractIntervalAction>();
            // Grows the pool until there is one coin object per wild icon; for example, three
            // icons with one loaded object loads two more.
            while (icons.Count > _wildObjects.Count)
                LoadWildObject();
            actions.Add(Utils.GetPlaySoundAnimation(_fallingCoinsSound.ToSoundWrapper()));
            actions.Add(_frogObject.GetAnimation("anim"));
            for (int iconNumber = 0; iconNumber < icons.Count; iconNumber++)
            {
                var icon = icons[iconNumber];
                var wild = _wildObjects[iconNumber];
                // The fall animation is chosen by row plus a random variant from 1 to 3, because
                // the upper bound of Random.Next is exclusive.
                var fallAnimation = wild.GetAnimation($"line{icon.Line}_{_random.Next(1, 4)}");
                var bang = wild.GetAnimation($"bang{icon.Line}");
                var emptyAnimation = wild.GetAnimation("empty");
                // The swap starts a third of the way into the bang animation; for example, 90 ms
                // into a 270 ms bang.
                var delayedSubstitute = new SequenceInterval(
                    new DelayAction(bang.DurationInMilliseconds / 3f),
                    GetSubstituteAction(icon)
                );
                var line = new ParallelInterval(bang, delayedSubstitute);
                // Places the coin over its reel column; the row comes from the animation name, so
                // y stays 0.
                wild.GetTransformModel().Position = new Vector2D(icon.Reel * _symbolSize.X, 0);
                actions.Add(new SequenceInterval(fallAnimation, line, emptyAnimation));
            }

            // The sound, the frog animation and every coin sequence are started together as one
            // parallel action.
            return new ParallelInterval(actions);
        }

        /// <summary>
        /// Collects every view-reel position whose icon the rule marks, with the reel as the outer
        /// index and the row as the inner index.
        /// </summary>
        private List<IconIndex> GetWildIcons(SpinResponse response)
        {
            var result = new List<IconIndex>();
            var viewReels = response.ViewReels;
            for (var i = 0; i < viewReels.Count; i++)
            {
                for (var j = 0; j < viewReels[i].Count; j++)
                {
                    var icon = viewReels[i][j];
                    if (_iconReplaceRule.IsRandomWildIcon(icon))
                    {
                        result.Add(new IconIndex(i, j, icon, true));
                    }
                }
            }
            return result;
        }

        public void Run(Awaiter<bool> awaiter)
        {
            var response = GameStateMachine.Stop.CurrentResponse;
            // With no response or a zero win, nothing plays and the awaiter is left untouched.
            if (response == null || response.WinAmount == 0)
            {
                return;
            }

            var wildIcons = GetWildIcons(response);
            if (wildIcons.Count == 0)
            {
                return;
            }

            var action = CreateAnimationActions(wildIcons);
            // Stops any action still running before the new one is installed.
            _actionActivator.Stop();
            _actionActivator.Action = action;
            _actionActivator.Start();
            // Keeps the awaiter open and releases it once, when the action's Done event fires.
            awaiter.AddRef();
            EventUtils.SubscribeFireOnceEvent(
                a => action.Done += a,
                a => action.Done -= a,
                awaiter.Release
            );
        }
    }
}
