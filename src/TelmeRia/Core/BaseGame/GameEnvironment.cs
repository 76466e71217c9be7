/*
 * Shared container for one game's parts: the game and response converter are fixed at
 * construction, while the public fields for icons, lines, animation activators, sound models, reel
 * engine, game logic, action plan builder and state machine are filled in by other code
 * afterwards. The two typed getters use as-casts, so each returns null both when its field is
 * unset and when the field holds a different type.
 */
using ReelsEngine;
using ReelsEngine.ReelsSceneObjects;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using Monosyne;
using Monosyne.Fsm;
using Monosyne.Scene;
using System.Collections.Generic;

namespace TelmeRia.Core.BaseGame
{
    using TelmeRia.Core.AnimationActivators;
    using TelmeRia.Core.BaseGame.SlotBehavior;
    using TelmeRia.Core.Lines;
    using TelmeRia.Core.Sounds;

    public class GameEnvironment
    {
        /// <summary>
        /// Only the constructor writes this and Game.
        /// </summary>
        public ResponseConverter ResponseConverter { get; private set; }
        public Game Game { get; private set; }
        public string AnimationName;
        
        public IIconEnumerator IconEnumerator;
        public IReelsConfig ReelConfig;
        public IReelsIconsObject IconRenderObject;
        public IReelsIconsObject AnimIconRenderObject;
        public IIconModel IconModel;

        public IReelsLinesObject LineRenderObject;
        public ILineModel LineModel;

        public IList<IReelAnimationActivator> AnticipatorActivator;
        public IReelAnimationActivator WildActivator;
        public IReelSoundModel RegularSpinSoundModel;
        public IReelSoundModel FreeSpinSoundModel;
        public SlotBehaviorDescriptionProvider BehaviorDescriptionProvider;
        public IReelAnimationActivator FeatureActivator;
        
        public ReelEngine ReelEngine;
        public BaseGameLogic GameLogic;
        /// <summary>
        /// SlotBehaviorFactory reads this through GetActionPlanBuilder&lt;BaseActionPlanBuilder&gt;
        /// in its constructor, so it must be set before the factory is created.
        /// </summary>
        public AbstractActionPlanBuilder AbstractActionPlanBuilder;
        public AbstractGameStateMachine AbstractGameStateMachine;

        public GameEnvironment(Game game, ResponseConverter respConverter)
        {
            Game = game;
            ResponseConverter = respConverter;
        }

        public T GetActionPlanBuilder<T>() where T: AbstractActionPlanBuilder
        {
            return AbstractActionPlanBuilder as T;
        }
        
        public TStateMachine GetGameStateMachine<TStateMachine>() where TStateMachine:class, IGameStateMachine<SpinResponse>
        {
            return AbstractGameStateMachine as TStateMachine;
        }
    }
}
